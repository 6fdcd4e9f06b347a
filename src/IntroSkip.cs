/*
 * Drives the title intro: key presses advance the Animator, a set StageSelect flag opens the
 * difficulty panel, and a set SceneLoop flag reloads Title. Nomal and Cheat are button targets
 * that load StageMenyu, and Cheat first raises the CharacterState values.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class IntroSkip : MonoBehaviour
{
    private Animator anim;

    //ミッションセレクト画面に遷移するbool
    public bool StageSelect;
    //ループ防止用のbool
    public bool SceneLoop;
    private GameObject State;
    private Button button;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();

        State = GameObject.FindGameObjectWithTag("State");

    }

    // Update is called once per frame
    void Update()
    {
        //スキップ処理
        if (anim.GetBool("Skip") == false && Input.anyKeyDown)
        {
            anim.SetBool("Skip", true);
        }
        else if (anim.GetBool("Skip") == true && Input.anyKeyDown)
        {
            // The else keeps one press from setting both flags: the first press sets Skip, and
            // only a later one sets JumpGo.
            anim.SetBool("JumpGo", true);

        }
        //ミッションセレクト画面に遷移（オープニングアニメーションの最後に実行される処理）
        if (StageSelect == true)
        {
            // Checking activeSelf means the panel, sound and button focus run only while the panel
            // is inactive, not every frame that StageSelect stays true.
            if (transform.Find("DifficultSet").gameObject.activeSelf
                == false)
            {
                transform.Find("DifficultSet").gameObject.SetActive(true);

                GetComponent<TitleSoundsPlay>().Difficult();

                button = GameObject.Find("Nomal").GetComponent<Button>();

                button.Select();
            }


        }
        if (SceneLoop == true)
        {
            SceneManager.LoadScene("Title");
        }

    }

    #region ミッションセレクト画面でSerctボタンが押されたときの処理

    //ふつーでミッションセレクトに遷移
    public void Nomal()
    {
        SceneManager.LoadScene("StageMenyu");
    }
    //チートでミッションセレクトに遷移
    public void Cheat()
    {
        State.GetComponent<CharacterState>().life = 99;

        // Scales the current values, e.g. nomalhp 28 becomes 280.
        State.GetComponent<CharacterState>().nomalhp *= 10;

        State.GetComponent<CharacterState>().m_hptaihi *= 10;
        
        SceneManager.LoadScene("StageMenyu");

    }

    #endregion



}
