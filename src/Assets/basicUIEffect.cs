/*
 * Pulses a start prompt's alpha between 0.3 and 1 until the first touch. It then fades the prompt
 * out and plays the end animations of the optional logo and title.
 */
using UnityEngine;
using UnityEngine.UI;

public class basicUIEffect : MonoBehaviour
{

    public Text text;
    public GameObject Logo;
    public GameObject Title;
    Animator la;
    Animator ta;

    float colorfade = 0.5f;
    Color c = new Color(1, 1, 1, 0);
    bool isPressed;

    // Use this for initialization
    void Start()
    {
        if (Logo != null)
        { 
            la = Logo.GetComponent<Animator>();
        }
        if (Title != null)
        {
            ta = Title.GetComponent<Animator>();
        }
        isPressed = false;

        text.text = "Tap to start";
    }

    // Update is called once per frame
    void Update()
    {
        if (!isPressed)
        {
            // If the Text's own alpha is exactly 0, the pulse never starts, because c is only
            // written to the text further down.
            if (text.color.a == 0)
                return;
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
        else
        {
            // After a tap colorfade is -1, so alpha falls by one per second until it reaches 0 or
            // below.
            if (c.a > 0)
            {
                c.a += Time.deltaTime * colorfade;
                text.color = c;
            }
        }
            // This runs whether or not a tap was already handled, so each new touch replays the
            // sound and the animations.
            if (Input.touchCount > 0)
            {
                if (Input.touches[0].phase == TouchPhase.Began)
                {
                    SoundController.GetInstance().PlayAudio(3);
                    if (la != null)
                        la.Play("LogoEnd");
                    if (ta != null)
                        ta.Play("titleEnd");
                    isPressed = true;
                    colorfade = -1.0f;
                }
            }
    }
}
