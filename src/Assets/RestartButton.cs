/*
 * Shows a restart prompt and pulses its alpha between 0.3 and 1, reversing direction at either
 * bound.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class RestartButton : MonoBehaviour {

    public Text text;
    /// <summary>
    /// Alpha change per second, with its sign flipped at each bound: rising from 0.5 to 1 takes one
    /// second, and falling from 1 to 0.3 takes 1.4.
    /// </summary>
    float colorfade = 0.5f;
    Color c = new Color(1,1,1, 0.5f);

    // Use this for initialization
    void Start () {
        text.text = "Tap to restart";
	}
	
	// Update is called once per frame
	void Update () {
        c.a += Time.deltaTime * colorfade;
        text.color = c;
        if (c.a >= 1 || c.a <= 0.3)
        {
            colorfade *= -1;
           if (c.a >= 1)
            {
                c.a = 1.0f; 
            }
            else
            {
                c.a = 0.3f;
            }
        }
        
    }
}
