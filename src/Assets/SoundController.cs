/*
 * Plays one of three clips through a single AudioSource that is kept across scene loads and
 * reached through a static instance.
 */
using UnityEngine;

[RequireComponent(typeof(AudioSource))]
public  class SoundController : MonoBehaviour
{
    public AudioClip correctSound;
    public AudioClip brokeSound;
    public AudioClip titleSound;

    private static SoundController _instance;
    private AudioSource source;

    public static SoundController GetInstance()
    {
        // Returns null until Start has run, so callers that use it in their own Start depend on
        // this object starting first.
        return _instance;
    }
    // Use this for initialization
    void Start()
    {
        _instance = this;
        source = GetComponent<AudioSource>();
        DontDestroyOnLoad(this.gameObject);
    }

    public void PlayAudio(int number)
    {
        // 1 plays the correct sound, 2 the broke sound and 3 the title sound; any other number
        // plays nothing.
        switch (number)
        {
            case 1:
                source.PlayOneShot(correctSound);
                break;
            case 2 :
                source.PlayOneShot(brokeSound);
                break;
            case 3 :
                source.PlayOneShot(titleSound);
                break;
        }
    }
}
