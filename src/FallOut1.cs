using UnityEngine;

/// <summary>
/// Trigger volume that kills the player outright on contact, through CharacterState.Death on the
/// "State" object.
/// </summary>
public class FallOut1 : MonoBehaviour
{
    //プレイヤーが当たった時に発動する変数

    private GameObject State;

    // Start is called before the first frame update
    void Start()
    {
        State = GameObject.FindGameObjectWithTag("State");
    }

    // Update is called once per frame
    void Update()
    {

    }

    //当たり判定☆

    private void OnTriggerEnter(Collider other)
    {

        if (other.gameObject.tag == "Player")

        {
            // Requires an object tagged "State" to exist at Start, otherwise State is null here.
            State.GetComponent<CharacterState>().Death();

        }



    }
}
