/*
 * Drives a falling hazard. It waits until the player's x is within 3 units, then falls at
 * movePower until it reaches StopPoint's height. Next it rises at one sixth of that speed back to
 * StartPoint's height and becomes idle, ready to trigger again. Contact with the player, unless
 * ghostInterval is set, plays a sound, calls PlayerAction.Damage and subtracts damegepoint from
 * CharacterState.nomalhp.
 */
using UnityEngine;

public class TogeFall : MonoBehaviour {

    GameObject player;
    GameObject state;
    public int damegepoint;
    bool falling;
    bool back;
    public float movePower;
    public GameObject StartPoint;
    public GameObject StopPoint;

    // Use this for initialization
    void Start () {
        player = GameObject.FindGameObjectWithTag ("Player");
        state = GameObject.FindGameObjectWithTag("State");
        falling = false;
        back = false;
	}

    // Update is called once per frame
    void Update()
    {
        if (!falling && !back)
        {
            // The window is inclusive: at x = 10, any player x from 7 to 13 starts a fall.
            if (transform.position.x - 3f <= player.transform.position.x)
            {
                if (transform.position.x + 3f >= player.transform.position.x)
                {
                    falling = true;
                }
            }
        }
        if (falling)
        {
            // Velocity is rewritten every frame, so x and z motion is always zeroed; with
            // movePower 6, it falls at 6 and rises at 1.
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, -movePower);
        }
        if (back)
        {
            gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, movePower/6);
        }


        if (falling)
        {
            // Using >= stops the fall even if one frame overshoots below StopPoint.
            if (StopPoint.transform.position.y >= transform.position.y)
            {
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0);
                falling = false;
                back = true;
            }
        }

        if (back)
        {
            if (StartPoint.transform.position.y <= transform.position.y)
            {
                gameObject.GetComponent<Rigidbody>().velocity = new Vector3(0, 0);
                back = false;
            }
        }
    }

    /// <summary>
    /// OnTriggerStay fires on every physics step of contact, so ghostInterval alone stops damage
    /// from repeating.
    /// </summary>
    void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject == player && !player.GetComponent<PlayerAction>().ghostInterval)
        {
            player.GetComponent<ActionAudio>().Toge();
            player.GetComponent<PlayerAction>().Damage(gameObject);
            state.GetComponent<CharacterState>().nomalhp -= damegepoint;
        }
    }
}
