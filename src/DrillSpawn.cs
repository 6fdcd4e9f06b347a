/*
 * A spawner that runs while the player is between the two marker objects on x. It tracks the
 * player's x and drops a Drill every 1.2 seconds at a random offset to the right. Leaving the span
 * stops spawning until the player enters it again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DrillSpawn : MonoBehaviour
{
    public GameObject Drill;
    public GameObject Player;
    public GameObject Startposition;
    public GameObject Destroyposition;

    private bool moving;
    // Use this for initialization
    void Start()
    {
        moving = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (moving == false)
        {
            if (Startposition.transform.position.x <= Player.transform.position.x)
            {
                if (Destroyposition.transform.position.x >= Player.transform.position.x)
                {
                    moving = true;
                    StartCoroutine("Shot");
                }
            }
        }
        if (moving == true)
        {
            // Only x follows the player; the spawner keeps its own height and depth.
            transform.position = new Vector3(Player.transform.position.x, transform.position.y, transform.position.z);
        }
        if (Startposition.transform.position.x >= Player.transform.position.x || Destroyposition.transform.position.x <= Player.transform.position.x)
        {
            moving = false;
            StopCoroutine("Shot");
        }
    }

    IEnumerator Shot()
    {
        // Random.Range with int arguments excludes the upper bound, so the offset is a whole
        // number from 1 to 9.
        Instantiate(Drill, new Vector3(transform.position.x + Random.Range(1, 10), transform.position.y, transform.position.z), Quaternion.identity);
        yield return new WaitForSeconds(1.2f);
        // Each run starts the next before it ends, so the StopCoroutine call by name in Update is
        // what breaks the chain.
        StartCoroutine("Shot");
    }
}
