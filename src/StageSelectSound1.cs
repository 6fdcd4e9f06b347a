/*
 * Handles stage-select audio with four AudioSources created at Start, driven by the animator bool
 * "Select". The stage music repeats until selection. Every arrow-key press plays a move sound.
 * Once the select sound, started by StageSelectButton through the public fields, reaches one
 * second, the animator bool named by StageSelectButton.EnemyTag is set and the enemy sound plays.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageSelectSound1 : MonoBehaviour {

    public Animator anim;
    [SerializeField] AudioClip bgmStageAudioClip = null;
    public AudioSource stageSound;
    [SerializeField] AudioClip bgmSelectAudioClip = null;
    public AudioSource selectSound;
    [SerializeField] AudioClip MoveAudioClip = null;
    public AudioSource moveSound;
    [SerializeField] AudioClip EnemyAudioClip = null;
    public AudioSource enemySound;

    // Use this for initialization
    void Start()
    {
        anim = GetComponent<Animator>();

        // Runtime-created sources replace anything assigned to the public fields, and they must
        // exist before other scripts call Play or Stop on them.
        stageSound = gameObject.AddComponent<AudioSource>();
        selectSound = gameObject.AddComponent<AudioSource>();
        moveSound = gameObject.AddComponent<AudioSource>();
        enemySound = gameObject.AddComponent<AudioSource>();

        stageSound.clip = bgmStageAudioClip;
        stageSound.loop = false;
        stageSound.playOnAwake = false;
        stageSound.volume = 0.5f;

        selectSound.clip = bgmSelectAudioClip;
        selectSound.loop = false;
        selectSound.playOnAwake = false;

        moveSound.clip = MoveAudioClip;
        moveSound.loop = false;
        moveSound.playOnAwake = false;

        enemySound.clip = EnemyAudioClip;
        enemySound.loop = false;
        enemySound.playOnAwake = false;
        enemySound.volume = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {
        // loop is false, so this check restarts the stage music each time it ends, as long as
        // "Select" is false.
        if (!stageSound.isPlaying && !anim.GetBool("Select"))
        {
            {
                stageSound.Play();
            }
        }

        // Sets up a loop: once playback reaches 12 s it jumps back to 1.4 s, so only the opening
        // 1.4 s is heard just once.
        if (stageSound.time >= 12f && !anim.GetBool("Select"))
        {
            stageSound.time = 1.4f;
        }

        if (Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            // The move sound plays on any arrow press, even after a stage has been selected.
            moveSound.Play();
        }

        if (anim.GetBool("Select") && selectSound.time >= 1f)
        {
            // Reads StageSelectButton from this same object, so both components must be attached;
            // the tag string must be a valid animator bool name.
            anim.SetBool(GetComponent<StageSelectButton>().EnemyTag, true);
            selectSound.Stop();
            enemySound.Play();
        }
    }
}
