using UnityEngine;

/// <summary>
/// Looks up the object tagged "State" at start; entering the trigger with the Player tag currently
/// changes nothing.
/// </summary>
public class DropOut : MonoBehaviour
{
    [SerializeField] private AudioClip DropAudioClip;
    public GameObject State;

    // Start is called before the first frame update
    void Start()
    {
        State = GameObject.FindGameObjectWithTag("State");
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player")
        {


        }


    }
    
}
