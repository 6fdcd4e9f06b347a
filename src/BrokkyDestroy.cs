/*
 * A block that hurts the player on contact unless ghostInterval is set, taking m_damagepoint from
 * the shared nomalhp. It removes itself half a second after its first collision.
 */
using UnityEngine;

public class BrokkyDestroy : MonoBehaviour
{   GameObject m_Player;
    GameObject m_State;
    public int m_damagepoint;



    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");
    }

    
    void Update()
    {
        
    }

    private void OnCollisionEnter(Collision collision)
    {
        if(collision.gameObject == m_Player)
        {
            if(m_Player.GetComponent<PlayerAction>().ghostInterval == false)
            {
                m_Player.GetComponent<PlayerAction>().Damage(gameObject);
                m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;
            }
               
        }
        // This runs for every collision, not only the player's, so hitting the floor also ends the
        // block.
        Destroy(gameObject , 0.5f);
    }
}
