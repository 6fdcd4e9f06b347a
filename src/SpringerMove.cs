/*
 * Moves an enemy sideways with its Rigidbody and destroys it once it passes either of the two
 * camera-edge objects tagged "cameraright" and "cameraleft". It moves faster while the player's
 * height is within one unit of its own. Return flips its direction together with the animator's
 * "Return" flag. Touching the player freezes it, damages the player and lowers
 * CharacterState.nomalhp until FleezeRelease clears the freeze. Start must find the tagged Player,
 * State and camera objects before Update or a collision uses them.
 */
using UnityEngine;

public class SpringerMove : MonoBehaviour {

    public int m_hp;
    public float m_movePower;
    public int m_damagepoint;
    GameObject m_Player;
    GameObject m_State;
    GameObject m_cameraright;
    GameObject m_cameraleft;
    bool m_moveReturn;
    bool m_fleeze;
    Animator m_anim;

    // Use this for initialization
    void Start () {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");
        m_cameraright = GameObject.FindGameObjectWithTag("cameraright");
        m_cameraleft = GameObject.FindGameObjectWithTag("cameraleft");
        m_anim = GetComponent<Animator>();
    }
	
	// Update is called once per frame
	void Update () {

        // Destroy takes effect at the end of the frame, so the movement code below still runs once
        // in this frame.
        if (m_cameraright.transform.position.x < this.transform.position.x || m_cameraleft.transform.position.x > this.transform.position.x)
        {
            Destroy(this.gameObject);
        }

        // While frozen no velocity is written, so the Rigidbody keeps whatever velocity it already
        // had.
        if (!m_fleeze) {
            // The player is "level" only when its y is strictly inside (y - 1, y + 1); then the
            // speed is m_movePower + 2, for example 3 becomes 5.
            if (m_Player.transform.position.y < this.transform.position.y + 1f)
            {
                if (m_Player.transform.position.y > this.transform.position.y - 1f)
                {
                    if (!m_moveReturn)
                    {
                        // The current y velocity is passed through so gravity and falls are kept;
                        // z is set to 0.
                        GetComponent<Rigidbody>().velocity = new Vector3(-(m_movePower + 2f), GetComponent<Rigidbody>().velocity.y);
                    }
                    else if(m_moveReturn)
                    {
                        GetComponent<Rigidbody>().velocity = new Vector3(m_movePower + 2f, GetComponent<Rigidbody>().velocity.y);
                    }
                    // Returning here skips the normal-speed branch below, which covers exactly the
                    // remaining heights.
                    return;
                }
            }
            if (m_Player.transform.position.y >= this.transform.position.y + 1f || m_Player.transform.position.y <= this.transform.position.y - 1f)
            {
                if (!m_moveReturn)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(-m_movePower, GetComponent<Rigidbody>().velocity.y);
                }
                else if (m_moveReturn)
                {
                    GetComponent<Rigidbody>().velocity = new Vector3(m_movePower, GetComponent<Rigidbody>().velocity.y);
                }
            }
        }
    }

    void OnCollisionEnter(Collision collision)
    {
        // ghostInterval and m_fleeze both block repeated hits while the player is invulnerable or
        // this enemy is already frozen.
        if (collision.gameObject == m_Player && !m_Player.GetComponent<PlayerAction>().ghostInterval && !m_fleeze)
        {
            m_fleeze = true;
            m_anim.SetBool("Fleeze", true);
            m_Player.GetComponent<PlayerAction>().Damage(this.gameObject);
            m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;
        }
        // This runs even when frozen, so a "Baster"-tagged object is always told to reflect on
        // contact.
        if (collision.gameObject.tag == "Baster")
        {
            collision.gameObject.GetComponent<bastershot>().reflect = true;
        }
    }

    /// <summary>
    /// Nothing shown here calls this; it is the only place the freeze is cleared.
    /// </summary>
    void FleezeRelease()
    {
        m_anim.SetBool("Fleeze", false);
        m_fleeze = false;
    }

    public void Return()
    {
        m_anim.SetBool("Return", !m_anim.GetBool("Return"));
        // The animator flag and m_moveReturn are toggled together and stay in step only if nothing
        // else writes "Return".
        m_moveReturn =! m_moveReturn;
    }
}
