using UnityEngine;

public class SpringerReturn : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

    }

    /// <summary>
    /// Calls Return on the touched object, so that object must carry a SpringerMove or the call
    /// throws.
    /// </summary>
    void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "ReturnPoint")
        {
            other.gameObject.GetComponent<SpringerMove>().Return();
        }
    }
}
