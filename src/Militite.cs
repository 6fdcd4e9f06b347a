/*
 * Conveyor floor: every 400 Update frames it flips its direction sign and the public floorchange
 * flag, which MoveFloor reads to toggle its animation. While the player touches it and
 * damegeInterval is false, an idle player is carried at 4 to 5 units per second. A moving player
 * instead gets a slow or fast speed band written into PlayerAction, depending on whether it moves
 * with or against the belt. The MoveFloor2 tag runs the belt the other way.
 */
using UnityEngine;

public class Militite : MonoBehaviour
{
    public int changeInterval;

    public bool floorchange;

    private int limit = 400;

    /// <summary>
    /// Carry direction sign, 1 or -1, flipped together with floorchange.
    /// </summary>
    private int hanten = 1;

    //元速度の予測
    private float gensokumin = 4;
    private float gensokumax = 5;
    //通常速度
    private float defaultspeedmin = 8;

    private float defaultspeedmax = 10;
    //加速速度の予測
    private float kasokumin = 10;
    private float kasokumax = 12;

    private void Update()
    {
        changeInterval++;

        if (changeInterval >= limit)
        {
            hanten *= -1;
            floorchange = !floorchange;

            changeInterval = 0;
        }
    }

    private void OnCollisionStay(Collision collision)
    {
        float x = collision.gameObject.GetComponent<Rigidbody>().velocity.x;

        float y = collision.gameObject.GetComponent<Rigidbody>().velocity.y;


        if (collision.gameObject.tag == "Player" )
        {
            if(gameObject.tag == "MoveFloor1" && !collision.gameObject.GetComponent<PlayerAction>().damegeInterval)
            {
                if (!collision.gameObject.GetComponent<Animator>().GetBool("MoveRight") && !collision.gameObject.GetComponent<Animator>().GetBool("MoveLeft")&&
                    !collision.gameObject.GetComponent<PlayerAction>().sliding)
                {

                    // Keeps the player's speed but clamps it into 4 to 5 and points it along the
                    // belt: x 7 with hanten -1 gives -5.
                    collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(hanten * Mathf.Clamp(Mathf.Abs(x), gensokumin, gensokumax), y);

                    collision.gameObject.GetComponent<PlayerAction>().speedMin = defaultspeedmin;

                    collision.gameObject.GetComponent<PlayerAction>().speedMax = defaultspeedmax;
                }
                else if(collision.gameObject.GetComponent<Animator>().GetBool("MoveRight") == floorchange)
                {
                    // With floorchange false the belt runs right, so moving left leaves MoveRight
                    // false, equal to floorchange, and the slow band applies; moving right falls
                    // through to the fast band below.
                    collision.gameObject.GetComponent<PlayerAction>().speedMin = gensokumin;
                    collision.gameObject.GetComponent<PlayerAction>().speedMax = gensokumax;

                }
                else if (collision.gameObject.GetComponent<Animator>().GetBool("MoveLeft")== floorchange)
                {
                    collision.gameObject.GetComponent<PlayerAction>().speedMin = kasokumin;
                    collision.gameObject.GetComponent<PlayerAction>().speedMax = kasokumax;

                }

            }

            else if(gameObject.tag == "MoveFloor2" && !collision.gameObject.GetComponent<PlayerAction>().damegeInterval)
            {
                if (!collision.gameObject.GetComponent<Animator>().GetBool("MoveRight") && !collision.gameObject.GetComponent<Animator>().GetBool("MoveLeft")
                    )
                {

                    // Negated, so for the same hanten this belt runs opposite to MoveFloor1.
                    collision.gameObject.GetComponent<Rigidbody>().velocity = new Vector3(hanten * -Mathf.Clamp(Mathf.Abs(x), gensokumin, gensokumax), y);

                    collision.gameObject.GetComponent<PlayerAction>().speedMin = defaultspeedmin;

                    collision.gameObject.GetComponent<PlayerAction>().speedMax = defaultspeedmax;
                }
                else if (collision.gameObject.GetComponent<Animator>().GetBool("MoveRight") != floorchange)
                {
                    // Mirror of the tests above: with floorchange false, moving right gives true
                    // != false and so the slow band.
                    collision.gameObject.GetComponent<PlayerAction>().speedMin = gensokumin;
                    collision.gameObject.GetComponent<PlayerAction>().speedMax = gensokumax;

                }
                else if (collision.gameObject.GetComponent<Animator>().GetBool("MoveLeft") != floorchange)
                {
                    collision.gameObject.GetComponent<PlayerAction>().speedMin = kasokumin;
                    collision.gameObject.GetComponent<PlayerAction>().speedMax = kasokumax;

                }
            }

        }
    }
}
