/*
 * Door animation hooks. The player entering the trigger starts the Open animation. Opened resets
 * it and advances CameraMove through Door. CameraMove calls Close when a transition ends, and
 * Closed resets that bool.
 */
using UnityEngine;

public class DoorMove : MonoBehaviour
{

    GameObject Camera;
    Animator m_anim;
    void Start()
    {
        Camera = GameObject.Find("Main Camera");
        m_anim = GetComponent<Animator>();
    }

    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Player" && m_anim.GetBool("Open") == false)
        {
            m_anim.SetBool("Open", true);
        }
    }

    public void Opened()
    {
        Camera.GetComponent<CameraMove>().Door();
        m_anim.SetBool("Open", false);
    }

    public void Close()
    {
        m_anim.SetBool("Close", true);
    }
    public void Closed()
    {
        m_anim.SetBool("Close", false);
    }
}
