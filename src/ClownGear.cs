/*
 * A two-part enemy: a Clown child riding a Gear child. It walks toward the side where the player
 * stood at Start, but only after it has touched something other than the player. Solid Baster hits
 * wear down the gear. At zero, the gear and the capsule collider are removed, the body hops up
 * with x frozen, and after half a second its collisions stop counting shots or hurting the player.
 * Trigger hits lower the clown's hp; at zero, the clown and the box collider are removed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ClownGear : MonoBehaviour
{
    public int m_clownhp;
    public int m_gearhp;
    bool m_movingreturn;
    public float m_movePower;
    bool m_floorContact;
    bool m_clownTrigger;
    bool m_coroutinePlaying;

    GameObject m_cameraright;
    GameObject m_cameraleft;
    GameObject m_Clown;
    GameObject m_Gear;
    GameObject m_Player;
    GameObject m_State;

    public int m_damagepoint;

    void Start()
    {
        m_Clown = transform.Find("Clown").gameObject;
        m_cameraright = GameObject.FindGameObjectWithTag("cameraright");
        m_cameraleft = GameObject.FindGameObjectWithTag("cameraleft");
        m_Gear = transform.Find("Gear").gameObject;
        m_Player = GameObject.FindGameObjectWithTag("Player");
        m_State = GameObject.FindGameObjectWithTag("State");

        // Direction is fixed once: true walks right, for a player at or right of the enemy, and
        // false walks left.
        if (m_Player.transform.position.x >= transform.position.x)
        {
            m_movingreturn = true;
        }
        else if (m_Player.transform.position.x <= transform.position.x)
        {
            m_movingreturn = false;
        }
    }

    void Update()
    {
        // Walking needs m_floorContact, which any non-player collision sets and nothing clears.
        // Walking stops for good once the gear break begins.
        if (m_movingreturn == true && m_floorContact && m_coroutinePlaying == false)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(m_movePower, GetComponent<Rigidbody>().velocity.y);
        }
        else if (m_movingreturn == false && m_floorContact && m_coroutinePlaying == false)
        {
            GetComponent<Rigidbody>().velocity = new Vector3(-m_movePower, GetComponent<Rigidbody>().velocity.y);
        }
        if (m_cameraright.transform.position.x < transform.position.x || m_cameraleft.transform.position.x > transform.position.x)
        {
            Destroy(gameObject);
        }
        // This runs only once, because m_coroutinePlaying stays true afterwards.
        if (m_gearhp <= 0 && !m_clownTrigger && !m_coroutinePlaying)
        {
            Destroy(m_Gear);
            Destroy(GetComponent<CapsuleCollider>());
            GetComponent<Rigidbody>().AddForce(Vector3.up * 200);
            m_coroutinePlaying = true;
            // Assigning only FreezePositionX replaces any earlier constraints and keeps the hop
            // purely vertical.
            GetComponent<Rigidbody>().constraints = RigidbodyConstraints.FreezePositionX;
            StartCoroutine("Clowncollision");

        }
        if (m_clownhp <= 0)
        {
            Destroy(m_Clown);
            Destroy(GetComponent<BoxCollider>());
        }
    }

    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject != m_Player)
        {
            m_floorContact = true;
        }
        // Until m_clownTrigger is set, each solid Baster hit costs the gear one hp and gives back
        // one unit of shotInterval.
        if (collision.gameObject.tag == "Baster" && !m_clownTrigger)
        {
            m_Player.GetComponent<PlayerAction>().shotInterval -= 1;
            Destroy(collision.gameObject);
            m_gearhp -= 1;
        }
        if (collision.gameObject == m_Player)
        {
            if (m_Player.GetComponent<PlayerAction>().ghostInterval == false && !m_clownTrigger)
            {
                m_Player.GetComponent<PlayerAction>().Damage(gameObject);
                m_State.GetComponent<CharacterState>().nomalhp -= m_damagepoint;
            }
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Baster")
        {
            m_Player.GetComponent<PlayerAction>().shotInterval -= 1;
            Destroy(other.gameObject);
            m_clownhp -= 1;
        }
        // Once the gear break has started, any Baster trigger removes the clown outright, whatever
        // m_clownhp remains.
        if(other.gameObject.tag == "Baster"&& m_coroutinePlaying)
        {
            Destroy(m_Clown);
        }
    }

    /// <summary>
    /// Started once from Update. After half a second it sets m_clownTrigger, which makes later
    /// collisions ignore shots and the player.
    /// </summary>
    IEnumerator Clowncollision()
    {
        yield return new WaitForSeconds(0.5f);
        m_clownTrigger = true;
    }
}
