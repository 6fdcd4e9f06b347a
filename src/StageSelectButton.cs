/*
 * Handles the stage-select menu. Each public ...Bottun method checks its stage flag on the
 * CharacterState object tagged "State" and returns early if the flag is false. Otherwise it stops
 * the stage music, plays the select sound, sets the animator bool "Select" and writes EnemyTag.
 * StageSelectSound on the same object reads EnemyTag and "Select" to finish the sequence. Update
 * loads the scene once transition becomes true, and nothing in this class sets transition.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class StageSelectButton : MonoBehaviour {

    public bool transition;
    public Animator anim;

    // Use this for initialization
    void Start () {
        // Requires an object named "Button5" in the scene; selecting it gives the menu its
        // starting focus for keyboard or gamepad input.
        button = GameObject.Find("Button5").GetComponent<Button>();
        // This overwrites any Animator assigned in the Inspector with the one on this object.
        anim = GetComponent<Animator>();
        button.Select();
    }
	
	// Update is called once per frame
	void Update () {
        if (transition)
        {
            // The load is requested on every frame while transition is true; for example, EnemyTag
            // "Metal" loads "MetalmanStage".
            SceneManager.LoadScene(EnemyTag + "manStage");
        }
    }

    Button button;

    /// <summary>
    /// Also used by StageSelectSound as the name of an animator bool, so the value must match a
    /// parameter in the controller.
    /// </summary>
    public string EnemyTag;

    public void BubblemanBottun()
    {
        // When the stage is locked, nothing changes: no sound, no animation and no EnemyTag.
        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Bubblestage)
        {
            return;
        }

        // The sounds and the flag fire only on the first accepted press, but EnemyTag is rewritten
        // on every call.
        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        EnemyTag = "Metal";
    }

    public void AirmanBottun()
    {
        // GetKeyDown is true only in the frame the button goes down, so this handler does nothing
        // unless joystick button 0 was pressed in that same frame.
        if (Input.GetKeyDown(KeyCode.Joystick1Button0))
        {
            if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Airstage)
            {
                return;
            }

            if (!anim.GetBool("Select"))
            {
                GetComponent<StageSelectSound>().stageSound.Stop();
                GetComponent<StageSelectSound>().selectSound.Play();
                anim.SetBool("Select", true);
            }

            EnemyTag = "Metal";
        }
    }

    public void QuickmanBottun()
    {
        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Quickstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        EnemyTag = "Metal";
    }

    public void HeatmanBottun()
    {
        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Heatstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        EnemyTag = "Metal";
    }

    public void WoodmanBottun()
    {

        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Woodstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        // Like every handler in this class, it writes "Metal" whatever button was chosen.
        EnemyTag = "Metal";
    }

    public void MetalmanBottun()
    {

        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Metalstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        EnemyTag = "Metal";
    }

    public void FlashmanBottun()
    {
        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Flashstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        EnemyTag = "Metal";
    }

    public void CrashmanBottun()
    {
        if (!GameObject.FindGameObjectWithTag("State").GetComponent<CharacterState>().Crashstage)
        {
            return;
        }

        if (!anim.GetBool("Select"))
        {
            GetComponent<StageSelectSound>().stageSound.Stop();
            GetComponent<StageSelectSound>().selectSound.Play();
            anim.SetBool("Select", true);
        }

        // The target scene is then built from this value in Update.
        EnemyTag = "Metal";
    }
}
