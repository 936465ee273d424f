using UnityEngine;

public class TitleAnimationController : MonoBehaviour
{

    public Animator animatior;

    // Use this for initialization
    void Awake()
    {
        // Runs in Awake so the animation starts before any Start.
        animatior.Play("TitleAnimation");
    }
}
