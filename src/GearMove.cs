/*
 * A projectile that destroys itself five seconds after Start; if it touches the player while
 * ghostInterval is false, it starts the player's knockback through Damage and subtracts
 * m_damagepoint from the shared CharacterState hp.
 */
using UnityEngine;

public class GearMove : MonoBehaviour
{
    //プレイヤーとステートを読み込む変数
    private GameObject m_Player;

    private GameObject m_State;
    [SerializeField] private int m_damagepoint;

    // Start is called before the first frame update
    void Start()
    {
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");
        Destroy(gameObject, 5);
    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject == m_Player && !m_Player.GetComponent<PlayerAction>().ghostInterval)
        {

            m_Player.GetComponent<PlayerAction>().Damage(gameObject);
            m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;

        }
    }

}
