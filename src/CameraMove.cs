/*
 * Drives the camera through a stage as numbered phases held in m_cameraPointCount. A phase
 * advances either when the player crosses a marker or when DoorMove calls Door. Scroll phases 0
 * and 5 follow the player's x within marker bounds. Transition phases 2, 4, 6 and 8 work in three
 * steps: freeze the player's physics and hold for a counted number of frames, then slide the
 * camera and player together until a marker is reached, then count back down, release the player
 * and advance. m_fleeseCount is shared by every transition and reset to zero at each end. A stored
 * BossPoint makes Start jump straight to phase 7.
 */
using UnityEngine;

public class CameraMove : MonoBehaviour
{
    GameObject m_player;
    GameObject m_Block1;
    GameObject m_Block2;
   
    public GameObject cameraPoint0;
    public GameObject cameraPoint1;
    public GameObject cameraPoint2;
    public GameObject cameraPoint3;
    public GameObject cameraPoint4;
    public GameObject cameraPoint5;
    public GameObject cameraPoint6;
    public GameObject cameraPoint7;
    public GameObject cameraPoint8;
    
    public int m_cameraPointCount;

    public int m_fleeseCount;
    public int m_fleeseLimit = 50;
    GameObject State;

    void Start()
    {
        m_player = GameObject.FindGameObjectWithTag("Player");
        State = GameObject.FindGameObjectWithTag("State");

        // These are found by name and must each carry a DoorMove, since the ends of phases 6 and 8
        // call Close on them.
        m_Block1 = GameObject.Find("CameraPoint7");
        m_Block2 = GameObject.Find("CameraPoint8");

        // A BossPoint other than Vector3.zero starts the camera at phase 7, placed on
        // cameraPoint7's x and y while keeping its own z.
        if (State.GetComponent<CharacterState>().BossPoint != Vector3.zero)
        {
            m_cameraPointCount = 7;
            this.transform.position = new Vector3(cameraPoint7.transform.position.x,
                cameraPoint7.transform.position.y,this.transform.position.z);
        }
    }

    void Update()
    {
        // These checks run before the switch, so a phase they advance into is acted on in the same
        // frame.
        if (m_cameraPointCount == 0)
        {
            if (cameraPoint1.transform.position.x <= m_player.transform.position.x)
            {
                m_cameraPointCount += 1;
            }
        }
        if (m_cameraPointCount == 1)
        {
            // Phases 1 and 3 wait for the player to drop to or below a marker's y; the switch has
            // no case for them.
            if (cameraPoint2.transform.position.y >= m_player.transform.position.y)
            {
                m_cameraPointCount += 1;
            }
        }
        if (m_cameraPointCount == 3)
        {
            if (cameraPoint4.transform.position.y >= m_player.transform.position.y)
            {
                m_cameraPointCount += 1;
            }
        }
        switch (m_cameraPointCount)
        {
            case 0:

                // The camera follows the player's x only once the player is right of cameraPoint0,
                // so it never scrolls left of that marker.
                if (cameraPoint0.transform.position.x < m_player.transform.position.x)
                {
                    transform.position = new Vector3(m_player.transform.position.x, 
                        transform.position.y, transform.position.z);
                }
                break;
            case 2:
                // The player is made kinematic without gravity for the whole transition, so the
                // scripted Translate calls below move them.
                m_player.GetComponent<Rigidbody>().isKinematic = true;
                m_player.GetComponent<Rigidbody>().useGravity = false;
                if (cameraPoint3.transform.position.y < GetComponent<Rigidbody>().transform.position.y)
                {
                    // First step: the count rises once per frame, and the zero Translate leaves
                    // the camera still. With the default limit of 50, the frame that reaches 50
                    // also passes the next check, so the slide starts that frame. The count then
                    // settles at 51.
                    if (m_fleeseCount <= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(0, 0, 0);
                        m_fleeseCount += 1;
                    }
                    if (m_fleeseCount >= m_fleeseLimit)
                    {
                        // The camera moves down 12 units per second and the player 0.8, both
                        // scaled by frame time.
                        GetComponent<Rigidbody>().transform.Translate(0, -12.0f * Time.deltaTime, 0);
                        m_player.GetComponent<Rigidbody>().transform.Translate(0, -0.8f * Time.deltaTime, 0);
                    }
                }
                // Last step: once the camera is at or below the marker, the count runs back down
                // one per frame, 51 frames from the default. At zero the player is released, the
                // count is cleared and the phase advances.
                if (cameraPoint3.transform.position.y >= GetComponent<Rigidbody>().transform.position.y)
                {
                    m_fleeseCount -= 1;
                    if (m_fleeseCount <= 0)
                    {
                        m_player.GetComponent<Rigidbody>().isKinematic = false;
                        m_player.GetComponent<Rigidbody>().useGravity = true;
                        m_cameraPointCount += 1;
                        m_fleeseCount = 0;
                    }
                }
                break;
            case 4:
                m_player.GetComponent<Rigidbody>().isKinematic = true;
                m_player.GetComponent<Rigidbody>().useGravity = false;
                // Same steps as phase 2, with cameraPoint5 as the target height.
                if (cameraPoint5.transform.position.y < GetComponent<Rigidbody>().transform.position.y)
                {
                    if (m_fleeseCount <= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(0, 0, 0);
                        m_fleeseCount += 1;
                    }
                    if (m_fleeseCount >= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(0, -12.0f * Time.deltaTime, 0);
                        m_player.GetComponent<Rigidbody>().transform.Translate(0, -0.8f * Time.deltaTime, 0);
                    }
                }
                if (cameraPoint5.transform.position.y >= GetComponent<Rigidbody>().transform.position.y)
                {
                    m_fleeseCount -= 1;
                    if (m_fleeseCount <= 0)
                    {
                        m_player.GetComponent<Rigidbody>().isKinematic = false;
                        m_player.GetComponent<Rigidbody>().useGravity = true;
                        m_cameraPointCount += 1;
                        m_fleeseCount = 0;
                    }
                }
                break;
            case 5:
                // The camera follows the player's x only while the player is strictly between
                // cameraPoint5 and cameraPoint6.
                if (cameraPoint5.transform.position.x < m_player.transform.position.x)
                {
                    if (cameraPoint6.transform.position.x > m_player.transform.position.x)
                    {
                        transform.position = new Vector3(m_player.transform.position.x, transform.position.y, transform.position.z);
                    }
                }
                break;
            case 6:
                m_player.GetComponent<Rigidbody>().isKinematic = true;
                m_player.GetComponent<Rigidbody>().useGravity = false;
                // Horizontal version of the transition: the camera moves right at 12 units per
                // second and the player at 3.2, until the camera reaches cameraPoint7's x.
                if (cameraPoint7.transform.position.x > GetComponent<Rigidbody>().transform.position.x)
                {
                    if (m_fleeseCount <= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(0, 0, 0);
                        m_fleeseCount += 1;
                    }
                    if (m_fleeseCount >= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(12.0f * Time.deltaTime, 0, 0);
                        m_player.GetComponent<Rigidbody>().transform.Translate(3.2f * Time.deltaTime, 0, 0);
                    }
                }
                if (cameraPoint7.transform.position.x <= GetComponent<Rigidbody>().transform.position.x)
                {
                    m_fleeseCount -= 1;
                    if (m_fleeseCount <= 0)
                    {
                        m_player.GetComponent<Rigidbody>().isKinematic = false;
                        m_player.GetComponent<Rigidbody>().useGravity = true;
                        m_cameraPointCount += 1;
                        m_fleeseCount = 0;
                        // After the player is released, the object named CameraPoint7 is told to
                        // close.
                        m_Block1.GetComponent<DoorMove>().Close();
                    }
                }
                break;
            case 8:
                m_player.GetComponent<Rigidbody>().isKinematic = true;
                m_player.GetComponent<Rigidbody>().useGravity = false;
                // Same as phase 6 but toward cameraPoint8, closing m_Block2 at the end. Phase 9
                // has no case, so the camera then stays put.
                if (cameraPoint8.transform.position.x > GetComponent<Rigidbody>().transform.position.x)
                {
                    if (m_fleeseCount <= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(0, 0, 0);
                        m_fleeseCount += 1;
                    }
                    if (m_fleeseCount >= m_fleeseLimit)
                    {
                        GetComponent<Rigidbody>().transform.Translate(12.0f * Time.deltaTime, 0, 0);
                        m_player.GetComponent<Rigidbody>().transform.Translate(3.2f * Time.deltaTime, 0, 0);
                    }
                }
                if (cameraPoint8.transform.position.x <= GetComponent<Rigidbody>().transform.position.x)
                {
                    m_fleeseCount -= 1;
                    if (m_fleeseCount <= 0)
                    {
                        m_player.GetComponent<Rigidbody>().isKinematic = false;
                        m_player.GetComponent<Rigidbody>().useGravity = true;
                        m_cameraPointCount += 1;
                        m_fleeseCount = 0;
                        m_Block2.GetComponent<DoorMove>().Close();
                    }
                }
                break;
        }
    }

    /// <summary>
    /// Phases 5 and 7 have no other exit in this class, so they advance only through this call.
    /// </summary>
    public void Door()
    {
        m_cameraPointCount += 1;
    }
}
