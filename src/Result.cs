/*
 * Shows the clear or game-over result once and is the target of the restart buttons. Both result
 * calls, Continue and StageSelect set CharacterState.BossPoint back to zero, so PlayerAction's
 * Start spawns at the normal start rather than the checkpoint.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Result : MonoBehaviour
{
    private Animator anim;

    [SerializeField] private Button button1;

    private bool m_playing;

    private GameObject m_State;

    // Start is called before the first frame update
    void Start()
    {
        anim = GetComponent<Animator>();
        m_State = GameObject.FindGameObjectWithTag("State");


    }

    // Update is called once per frame
    void Update()
    {

    }

    //Clear時のアニメーション表示
    public void ClearResult()
    {
        //二回目以上の表示阻止
        if (!m_playing)
        {
            // m_playing is never cleared in this class, so whichever result is shown first blocks
            // the other.
            m_State.GetComponent<CharacterState>().BossPoint = Vector3.zero;



            anim.SetBool("Clear", true);

            m_playing = true;


        }

    }
    //Gameover時のアニメーション表示
    public void OverResult()
    {
        //二回目以上の表示阻止
        if (!m_playing)
        {
            m_State.GetComponent<CharacterState>().BossPoint = Vector3.zero;



            anim.SetBool("Over", true);

            m_playing = true;


        }

    }

    //各アニメーションのbool値をfalseにするアニメーションイベント用の関数

    private void Off()
    {
        anim.SetBool("Clear", false);
        anim.SetBool("Over", false);

    }
    //アニメーション再生後表示しかしないボタンを表示する関数
    private void ButtonActive()
    {
        // Gives the first button keyboard or pad focus.
        button1.Select();

    }

    //各リスタートボタンにアサインする用の関数。
    public void Continue()
    {
        m_State.GetComponent<CharacterState>().BossPoint = Vector3.zero;

        // Reloads whichever scene is running now, whatever its name.
        SceneManager.LoadScene(
    SceneManager.GetActiveScene().name);
    }

    public void StageSelect()
    {
        m_State.GetComponent<CharacterState>().BossPoint = Vector3.zero;


        SceneManager.LoadScene("StageMenyu");

    }
    public void ExitGame()
    {
        Application.Quit();

    }
}
