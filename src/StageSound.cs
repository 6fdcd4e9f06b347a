using UnityEngine;

/// <summary>
/// Holds clip and source fields only; nothing in this class creates or plays the sources.
/// </summary>
public class StageSound : MonoBehaviour {

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}

    [SerializeField] AudioClip MetalAudioClip = null;
    public AudioSource MetalSound;
    [SerializeField] AudioClip bgmStageAudioClip = null;
    public AudioSource stageSound;
    [SerializeField] AudioClip BasterAudioClip = null;
    public AudioSource basterSound;
    [SerializeField] AudioClip EnemyAudioClip = null;
    public AudioSource enemySound;
}
