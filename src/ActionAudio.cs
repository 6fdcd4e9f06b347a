/*
 * Plays the game's sound effects and stage music. Start adds one AudioSource per clip to this
 * object, so one sound never cuts another off. Other scripts trigger sounds through the public
 * methods. Boss, Dead and Clear first stop the music that came before them, so the stage, boss,
 * death and clear audio never overlap. The stage track is repeated by hand in Update rather than
 * by looping.
 */
using UnityEngine;

public class ActionAudio : MonoBehaviour
{
    [SerializeField]
    private AudioClip MetalStageAudioClip;
    public AudioSource stageSound;

    [SerializeField]
    private AudioClip ShotAudioClip;
    public AudioSource shotSound;

    [SerializeField]
    private AudioClip LandAudioClip;
    public AudioSource landSound;

    [SerializeField]
    private AudioClip DamageAudioClip;
    public AudioSource damageSound;

    [SerializeField]
    private AudioClip TogeAudioClip;
    public AudioSource togeSound;

    [SerializeField]
    private AudioClip BossAudioClip;
    public AudioSource bossSound;

    [SerializeField]
    private AudioClip DeadAudioClip;
    public AudioSource deadSound;

    [SerializeField]
    private AudioClip ClearAudioClip;
    public AudioSource clearSound;

    void Start()
    {
        // Each source is created here at runtime, so anything assigned to these public fields in
        // the Inspector is replaced when Start runs.
        stageSound = gameObject.AddComponent<AudioSource>();
        shotSound = gameObject.AddComponent<AudioSource>();
        landSound = gameObject.AddComponent<AudioSource>();
        damageSound = gameObject.AddComponent<AudioSource>();
        togeSound = gameObject.AddComponent<AudioSource>();
        bossSound = gameObject.AddComponent<AudioSource>();
        deadSound = gameObject.AddComponent<AudioSource>();
        clearSound = gameObject.AddComponent<AudioSource>();

        stageSound.clip = MetalStageAudioClip;
        // Looping is off on every source, including the stage music; Update handles the repeat
        // instead.
        stageSound.loop = false;
        stageSound.playOnAwake = false;
        stageSound.volume = 0.5f;

        shotSound.clip = ShotAudioClip;
        shotSound.loop = false;
        shotSound.playOnAwake = false;
        shotSound.volume = 0.5f;

        landSound.clip = LandAudioClip;
        landSound.loop = false;
        landSound.playOnAwake = false;
        landSound.volume = 0.5f;

        damageSound.clip = DamageAudioClip;
        damageSound.loop = false;
        damageSound.playOnAwake = false;
        damageSound.volume = 0.5f;

        togeSound.clip = TogeAudioClip;
        togeSound.loop = false;
        togeSound.playOnAwake = false;
        togeSound.volume = 0.5f;

        bossSound.clip = BossAudioClip;
        bossSound.loop = false;
        bossSound.playOnAwake = false;
        bossSound.volume = 0.5f;

        deadSound.clip = DeadAudioClip;
        deadSound.loop = false;
        deadSound.playOnAwake = false;
        deadSound.volume = 0.5f;

        clearSound.clip = ClearAudioClip;
        clearSound.loop = false;
        clearSound.playOnAwake = false;
        clearSound.volume = 0.5f;

        // Only the stage music starts on its own; every other source waits for its public method
        // to be called.
        stageSound.Play();
    }

    void Update()
    {
        // Once playback passes 38.3 seconds, the stage track jumps back to 0. It therefore repeats
        // from that point rather than at the clip's own end.
        if (stageSound.time >= 38.3f)
        {
            stageSound.time = 0.0f;
        }
    }

    public void ShotSound()
    {
        shotSound.Play();
    }

    public void LandSound()
    {
        landSound.Play();
    }

    public void Damage()
    {
        damageSound.Play();
    }

    public void Toge()
    {
        togeSound.Play();
    }

    public void Boss()
    {
        // The stage track is stopped before the boss music starts, so the two never play together.
        stageSound.Stop();
        bossSound.Play();
    }

    public void Dead()
    {
        stageSound.Stop();
        bossSound.Stop();
        deadSound.Play();
    }

    public void Clear()
    {
        stageSound.Stop();
        bossSound.Stop();
        // Clear stops all three music sources, because whichever came last may still be playing.
        deadSound.Stop();
        clearSound.Play();
    }
}
