using UnityEngine;

public class SpringerReturn1 : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Same as SpringerReturn: the ReturnPoint object must itself have a SpringerMove.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ReturnPoint")
        {
            other.gameObject.GetComponent<SpringerMove>().Return();
        }
    }
}
