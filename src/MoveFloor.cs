using UnityEngine;

/// <summary>
/// Keeps a floor's animation in step with the first MoveFloor1 Militite by toggling FloorReturn
/// whenever its floorchange flips.
/// </summary>
public class MoveFloor : MonoBehaviour
{
    private Animator animator;

    private GameObject change;

    public bool interval;


    // Start is called before the first frame update
    void Start()
    {
        animator = GetComponent<Animator>();

        change = GameObject.FindGameObjectWithTag("MoveFloor1");

        // Needs an object tagged MoveFloor1 with a Militite component.
        interval = change.GetComponent<Militite>().floorchange;
    }

    // Update is called once per frame
    void Update()
    {
        if (interval != change.GetComponent<Militite>().floorchange)
        {
            interval = change.GetComponent<Militite>().floorchange;

            animator.SetBool("FloorReturn", !animator.GetBool("FloorReturn"));
        }


    }
}
