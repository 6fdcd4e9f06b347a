/*
 * Player state that persists across scene reloads: stage flags, the current character form, lives,
 * hp, weapon energies and a stored BossPoint. Death and Clear pass results to the Result component
 * on the object tagged Canvas.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class CharacterState : MonoBehaviour {
    public bool Bubblestage;
    public bool Airstage;
    public bool Quickstage;
    public bool Heatstage;
    public bool Woodstage;
    public bool Metalstage;
    public bool Flashstage;
    public bool Crashstage;
    [SerializeField]
    public NowCharacter chara;
    public int life;
    public int nomalhp;
    public int bubblepower;
    public int airpower;
    public int quickpower;
    public int heatpower;
    public int woodpower;
    public int metalpower;
    public int flashpower;
    public int crashpower;
    public int m_hptaihi;
    public Vector3 BossPoint;
    GameObject m_Canvas;
    GameObject m_Player;

    // Use this for initialization
    void Start () {
        // Reloading the scene brings another copy of this object; only the one kept from before
        // stays.
        if (GameObject.FindGameObjectsWithTag("State").Length > 1)
        {
            Destroy(gameObject);
            return;
        }
        DontDestroyOnLoad(gameObject);
        // The starting hp is saved once, here, so that Death can restore it after every death.
        m_hptaihi = nomalhp;
	}
	
	// Update is called once per frame
	void Update () {
        
    }

    public enum NowCharacter
        {
        nomal,
        bubble,
        air,
        quick,
        heat,
        wood,
        metal,
        flash,
        crash,
    }

    public void Death()
    {
        m_Canvas = GameObject.FindGameObjectWithTag("Canvas");
        // Each death costs one life and restores hp. For example, life 2 becomes 1 and the scene
        // reloads, while life 1 becomes 0 and the game-over result is shown.
        life -= 1;
        nomalhp = m_hptaihi;
        if (life > 0)
        {
            SceneManager.LoadScene(SceneManager.GetActiveScene().name);
        }
        else if (life <= 0)
        {
            // Lives are refilled to 4 before the game-over result is shown.
            life = 4;
            m_Canvas.GetComponent<Result>().OverResult();
        }
    }

    public void Clear()
    {
        m_Canvas = GameObject.FindGameObjectWithTag("Canvas");
        m_Canvas.GetComponent<Result>().ClearResult();
    }
}
