/*
 * Plays the title sound on start. PlayLogo starts the logo's LogoStart animation and makes the
 * text almost transparent.
 */
using UnityEngine;
using UnityEngine.UI;

public class TitleController : MonoBehaviour
{
    public GameObject Logo;
    public Text t;
    Animator a;
    Color c = new Color(1,1,1,0);


    // Use this for initialization
    void Start()
    {
        a = Logo.GetComponent<Animator>();
        SoundController.GetInstance().PlayAudio(3);

    }
    void PlayLogo(int i)
    {
        a.Play("LogoStart");
        c.a = 0.01f;
        t.color = c;   
     }
}
