/*
 * A player shot that expires after 4 seconds, or when it passes the DelRight or DelLeft marker on
 * x. Either way it gives one unit of the player's shotInterval back. Setting reflect moves it to
 * the BusterDelete layer and sends it diagonally upward, away on x from the player's side.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class bastershot : MonoBehaviour
{   [SerializeField]
    private ReflectState reflectState;
    
    private GameObject player;
    private GameObject deleteRight;
    private GameObject deleteLeft;

    public bool reflect;

    void Start()
    {
        player = GameObject.FindGameObjectWithTag("Player");
        deleteRight = GameObject.Find("DelRight");
        deleteLeft = GameObject.Find("DelLeft");

        StartCoroutine("Dest");
    }

    void Update()
    {
        if (deleteRight.transform.position.x <= gameObject.transform.position.x ||
           deleteLeft.transform.position.x >= gameObject.transform.position.x)
        {
            // Reaching either marker counts back one unit of shotInterval before the shot is
            // destroyed.
            player.GetComponent<PlayerAction>().shotInterval--;
            Destroy(gameObject);
        }

        if (reflect)
        {
            gameObject.layer = LayerMask.NameToLayer("BusterDelete");

            // The direction is fixed once, on the first reflected frame, towards the player's
            // side; after that it stays the same.
            if (reflectState == ReflectState.Midle)
            {
                if (player.transform.position.x <= transform.position.x)
                    reflectState = ReflectState.Left;
                else if (player.transform.position.x > transform.position.x)
                    reflectState = ReflectState.Right;

            }
            if (reflectState == ReflectState.Left)
            {
                // The velocity is rescaled by frame time every frame, so its size varies with
                // frame rate. At 60 frames per second it is about 33 units per second on each
                // axis.
                GetComponent<Rigidbody>().velocity = new Vector3(-2000,2000) * Time.deltaTime;
            }
            else if (reflectState == ReflectState.Right)
            {
                GetComponent<Rigidbody>().velocity = new Vector3(2000, 2000) * Time.deltaTime;
            }
        }
    }

    IEnumerator Dest()
    {
        // Like the screen edge, the timer gives back one unit of shotInterval before the shot is
        // destroyed.
        yield return new WaitForSeconds(4.0f);
        player.GetComponent<PlayerAction>().shotInterval--;
        Destroy(this.gameObject);
    }

    public enum ReflectState
    {
        Midle,
        Right,
        Left,
    }
}
