/*
 * A hazard that moves straight up or down, at double speed while overlapping any trigger. It
 * removes itself after 8 seconds or when its hp reaches zero. On trigger contact it damages the
 * player unless ghostInterval is set, taking m_damagepoint from the shared nomalhp.
 */
using UnityEngine;

public class Drill : MonoBehaviour
{

    [SerializeField]
    private int m_hp;
    [SerializeField]
    private float m_movePower;
    [SerializeField]
    bool m_fallDown;
    GameObject m_Player;
    GameObject m_State;
    [SerializeField]
    private bool m_inCollision;
    [SerializeField]
    private int m_damagepoint;

    void Start()
    {
        Destroy(gameObject, 8);
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");
    }

    void Update()
    {
        // m_fallDown picks the direction, and x and z velocity are zeroed every frame. For
        // example, m_movePower 3 gives -3 on y, or -6 during an overlap.
        if (m_fallDown == true)
        {
            if (m_inCollision == true)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, -m_movePower * 2);
            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, -m_movePower);
            }
        }
        else if (m_fallDown == false)
        {
            if (m_inCollision == true)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, m_movePower * 2);
            }
            else
            {
                GetComponent<Rigidbody>().velocity = new Vector3(0, m_movePower);
            }
        }
        if (m_hp <= 0)
        {
            Destroy(gameObject);
        }
    }
    private void OnTriggerEnter(Collider collider)
    {
        // Any other entry sets m_inCollision, including the player entering while ghostInterval is
        // true.
        if (collider.gameObject == m_Player && m_Player.GetComponent<PlayerAction>().ghostInterval == false)
        {
            m_Player.GetComponent<PlayerAction>().Damage(gameObject);
            m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;
        }
        else
        {
            m_inCollision = true;
        }
        // Only objects tagged Baster hurt the drill; each one is destroyed and returns one unit of
        // shotInterval.
        if (collider.gameObject.tag == "Baster")
        {
            m_Player.GetComponent<PlayerAction>().shotInterval -= 1;
            Destroy(collider.gameObject);
            m_hp -= 1;
        }
    }

    private void OnTriggerExit(Collider other)
    {
        // Leaving any one trigger clears the flag, even if another overlap still remains.
        m_inCollision = false;
    }

}
