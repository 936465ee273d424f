using UnityEngine;
using UnityEngine.UI;

public class basicLogoShow : MonoBehaviour {

   public Image image;
    Color c;

    // Use this for initialization
    void Start () {
        c = image.color;
    }
	
	// Update is called once per frame
	void Update () {
        // Alpha is never clamped, rising 0.5 per second, so it goes from 0 to 1 in 2 s.
        c.a += Time.deltaTime * 0.5f;
        image.color = c;
    }
}
