/*
 * Builds four AudioSources at Start and drives the stage-select audio from the animator bool
 * "Select". Before selection it plays the stage music in a loop and a cursor sound on arrow keys.
 * StageSelectButton starts selectSound through the public fields. One second into that sound, this
 * class sets the animator bool named by EnemyTag and switches to the enemy sound. Start must run
 * before any button handler touches these sources.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class StageSelectSound : MonoBehaviour {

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
    void Start () {

        anim = GetComponent<Animator>();

        // The sources are created at runtime, so values put in these public fields in the
        // Inspector are replaced.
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
	void Update () {

        // loop is false, so the music is restarted here whenever it stops, until a stage is
        // selected.
        if (!stageSound.isPlaying && !anim.GetBool("Select")) {
        {
            stageSound.Play();
        }
        }

        // Jumping back from 12 s to 1.4 s makes the first 1.4 s play only once, and then 1.4 to 12
        // s repeats.
        if (stageSound.time >= 12f && !anim.GetBool("Select"))
        {
            stageSound.time = 1.4f;
        }

		if(Input.GetKeyDown(KeyCode.RightArrow) || Input.GetKeyDown(KeyCode.LeftArrow) || Input.GetKeyDown(KeyCode.DownArrow) || Input.GetKeyDown(KeyCode.UpArrow))
        {
            // Cursor sounds are muted once a selection has been made.
            if (!anim.GetBool("Select"))
            {
                moveSound.Play();
            }
        }
        
        // EnemyTag must name an existing animator parameter, and StageSelectButton must be on this
        // same object.
        if(anim.GetBool("Select") && selectSound.time >= 1f)
        {
            anim.SetBool(GetComponent<StageSelectButton>().EnemyTag, true);
            selectSound.Stop();
            enemySound.Play();
        }
    }
}
