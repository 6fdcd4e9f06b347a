/*
 * Enemy logic tied to a player and a CharacterState found by tag, and to three child spawn points.
 * m_blockShot splits the fight into two phases. While it is true, the enemy walks left when it is
 * far enough right of the player, and a Baster trigger makes it throw blocks and clears the flag.
 * Once it is false, each Baster trigger costs one hp. The enemy is removed when hp reaches zero or
 * when it leaves the span between the two camera-edge markers.
 */
using UnityEngine;

/// <summary>
/// An enemy that charges left until it is first shot, then throws three blocks, and takes shot damage
/// only after that throw.
/// </summary>
public class BrokkyMove : MonoBehaviour
{

    /// <summary>
    /// Lowered only by Baster triggers after the throw; Update destroys the enemy at 0 or below.
    /// </summary>
    public int m_hp;
    public float m_movePower;
    public GameObject m_Block;
    GameObject m_BlockSpawn1;
    GameObject m_BlockSpawn2;
    GameObject m_BlockSpawn3;
    GameObject m_cameraright;
    GameObject m_cameraleft;
    GameObject m_Player;
    GameObject m_State;
    Animator m_anim;
    public int m_damagepoint;
    public bool m_blockShot;
    bool m_damegeCollision;

    void Start()
    {
        m_BlockSpawn1 = transform.Find("BlockSpawn1").gameObject;
        m_BlockSpawn2 = transform.Find("BlockSpawn2").gameObject;
        m_BlockSpawn3 = transform.Find("BlockSpawn3").gameObject;
        m_cameraright = GameObject.FindGameObjectWithTag("cameraright");
        m_cameraleft = GameObject.FindGameObjectWithTag("cameraleft");
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");
        m_anim = GetComponent<Animator>();
    }

   
    void Update()
    {
        // With the player at x 10, an enemy at 13 satisfies 13 >= 13 and is driven left. At 12.9
        // it keeps whatever velocity it already has.
        if (m_Player.transform.position.x + 3 <= transform.position.x && m_blockShot == true)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(-m_movePower, GetComponent<Rigidbody>().velocity.y);
        }
        
        // Anything beyond either camera-edge marker on x is removed at once.
        if(m_cameraright.transform.position.x < transform.position.x ||m_cameraleft.transform.position.x > transform.position.x)
        {
            Destroy(gameObject);
        }
        if(m_hp <= 0)
        {
            Destroy(gameObject);
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject == m_Player)
        {
            if (m_Player.GetComponent<PlayerAction>().ghostInterval == false)
            {
                m_Player.GetComponent<PlayerAction>().Damage(gameObject);
                m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;
            }


        }
        // After the throw, the first collision with something that is neither a Baster nor the
        // player switches the animator from Shot to Sleep.
        if (m_anim.GetBool("Shot") && collision.gameObject.tag != "Baster" && collision.gameObject != m_Player)
        {
            m_anim.SetBool("Shot", false);
            m_anim.SetBool("Sleep", true);
        }
        if (collision.gameObject.tag == "Baster")
        {
            // Baster shots that strike the solid body are flagged to bounce away instead of being
            // absorbed.
            collision.gameObject.GetComponent<bastershot>().reflect = true;
        }
    }

        private void OnTriggerEnter(Collider other)
    {
        if(m_blockShot == false)
        {
            if (other.gameObject.tag == "Baster")
            {
                // Absorbing a shot gives back one unit of the player's shotInterval before the
                // shot is destroyed.
                m_Player.GetComponent<PlayerAction>().shotInterval -= 1;

                Destroy(other.gameObject);
                m_hp -= 1;
            }
        }
       // Exactly one of the two branches can run per trigger: hp loss when the flag is false, the
       // throw when it is true. The Baster that causes the throw is neither destroyed nor counted
       // here.
       if(other.gameObject.tag == "Baster" && m_blockShot == true)
        {
            
            BlockShot();
            m_anim.SetBool("Shot" , true);
            m_blockShot = false;
        }
           
        
    }

    /// <summary>
    /// Spawns three blocks at the three spawn points and pushes them left with forces 300, 200 and
    /// 100, so they land at different distances.
    /// </summary>
    void BlockShot()
    {
        GameObject Block =
            Instantiate(m_Block, m_BlockSpawn1.transform.position, Quaternion.identity);
        Block.GetComponent<Rigidbody>().AddForce(Vector3.left * 300);
        GameObject Block2 =
           Instantiate(m_Block, m_BlockSpawn2.transform.position, Quaternion.identity);
        Block2.GetComponent<Rigidbody>().AddForce(Vector3.left * 200);
        GameObject Block3 =
           Instantiate(m_Block, m_BlockSpawn3.transform.position, Quaternion.identity);
        Block3.GetComponent<Rigidbody>().AddForce(Vector3.left * 100);
    }

    /// <summary>
    /// Raises the enemy 1.6 units on y, keeping x and z unchanged.
    /// </summary>
    void PositionUP()
    {
        transform.position = new Vector3(transform.position.x, 
            transform.position.y + 1.6f , transform.position.z);
    }
}
