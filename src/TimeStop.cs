using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Pause toggle on the T key; timestop mirrors whether timeScale is 0.
/// </summary>
public class TimeStop : MonoBehaviour {

    bool timestop;

    // Use this for initialization
    void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

        if (Input.GetKeyDown(KeyCode.T))
        {
            if (!timestop)
            {
                // A timeScale of 0 stops scaled time and physics, but Update and GetKeyDown still
                // run, so T can unpause.
                Time.timeScale = 0;
            }
            else if (timestop)
            {
                Time.timeScale = 1;
            }
            timestop = !timestop;
        }
    }

}
