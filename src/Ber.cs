/*
 * Each frame, sizes this UI bar 8 wide and twice the current nomalhp high; for example, nomalhp 14
 * gives 8 by 28.
 */
using UnityEngine;

public class Ber : MonoBehaviour
{
    GameObject State;
    int hpber;

    void Start()
    {
        State = GameObject.FindGameObjectWithTag("State");
    }

    void Update()
    {
        hpber = State.GetComponent<CharacterState>().nomalhp;

        GetComponent<RectTransform>().sizeDelta = new Vector2(8, hpber * 2);
    }
}
