/*
 * Plays title-screen audio driven by the public flags intro, title and Jump, which other code
 * sets. Each frame it starts the intro music, swaps it for the title music, swaps title for the
 * jump sound, and loops the difficulty music. It also sets the animator bool "JumpLoop" once the
 * title track passes 43 s. Difficult clears Jump and starts the difficulty music.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class TitleSoundsPlay : MonoBehaviour {

    Animator anim;
    [SerializeField] AudioClip bgmIntroAudioClip = null;
    [SerializeField] AudioClip bgmTitleAudioClip = null;
    [SerializeField] AudioClip JumpAudioClip = null;
    [SerializeField] AudioClip DifficultAudioClip = null;
    public bool intro;
    public bool title;
    public bool Jump;
    AudioSource introSound;
    AudioSource titleSound;
    AudioSource jumpSound;
    AudioSource difficultSound;

    // Use this for initialization
    void Start()
    {
        // Start must run before Update, because every AudioSource field is assigned only here.
        anim = GetComponent<Animator>();

        difficultSound = gameObject.AddComponent<AudioSource>();
        introSound = gameObject.AddComponent<AudioSource>();
        titleSound = gameObject.AddComponent<AudioSource>();
        jumpSound = gameObject.AddComponent<AudioSource>();

        introSound.clip = bgmIntroAudioClip;
        introSound.loop = false;
        introSound.playOnAwake = false;
        introSound.volume = 0.5f;

        titleSound.clip = bgmTitleAudioClip;
        titleSound.loop = false;
        titleSound.playOnAwake = false;
        titleSound.volume = 0.5f;

        jumpSound.clip = JumpAudioClip;
        jumpSound.loop = false;
        jumpSound.playOnAwake = false;

        difficultSound.clip = DifficultAudioClip;
        difficultSound.loop = false;
        difficultSound.playOnAwake = false;
        difficultSound.volume = 0.5f;
    }

    // Update is called once per frame
    void Update()
    {

        if (intro)
        {
            // loop is false, so the intro restarts whenever it ends while intro is still true.
            if (!introSound.isPlaying)
            {
                introSound.Play();
            }
        }

        if (title)
        {
            if (!titleSound.isPlaying)
            {
                // The intro is stopped only at the moment the title music starts.
                introSound.Stop();
                titleSound.Play();
            }
        }

        // This is set again on every frame past 43 s, and it is never cleared here.
        if (titleSound.time >= 43)
        {
            anim.SetBool("JumpLoop", true);
        }

        // Rewinding to 0 makes the difficulty track repeat its first 12.7 s.
        if (difficultSound.time >= 12.7f)
        {
            difficultSound.time = 0;
        }

        if (Jump)
        {
            // The title music is stopped only when the jump sound is not already playing.
            if(!jumpSound.isPlaying)
            {
                titleSound.Stop();
                jumpSound.Play();
            }
        }
    }

    public void Difficult()
    {
        // Clearing Jump stops Update from replaying the jump sound, but a jump sound already
        // playing is not stopped.
        Jump = false;
        difficultSound.Play();
    }
}
