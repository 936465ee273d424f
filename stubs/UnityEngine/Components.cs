// A plain stand-in for the Unity engine, not Unity itself: the components that the game uses. Nothing is
// drawn, simulated or heard; each keeps what it is given, so that a host can show it.
namespace UnityEngine;

public class Material : Object
{
    readonly Dictionary<string, float> floats = new();

    public Material() { }

    public Material(Material source)
    {
        name = source.name;
        floats = new(source.floats);
    }

    public void SetFloat(string name, float value) => floats[name] = value;
    public float GetFloat(string name) => floats.GetValueOrDefault(name);
}

public class Renderer : Component
{
    Material[] kept = [];

    /// A new array of the renderer's own materials; setting it copies the array given.
    public Material[] materials
    {
        // Unlike Unity, getting copies only the array, not the materials in it.
        get => (Material[])kept.Clone();
        set => kept = (Material[])value.Clone();
    }
}

public class Rigidbody : Component
{
    /// Physics is not rebuilt: the force moves nothing.
    public void AddExplosionForce(float explosionForce, Vector3 explosionPosition, float explosionRadius, float upwardsModifier, ForceMode mode) { }
}

public class Animator : Component
{
    /// The state played last.
    public string playing { get; private set; }
    public void Play(string stateName) => playing = stateName;
}

public class AudioClip : Object { }

public class AudioSource : Component
{
    /// There is no sound device: the clips played, for the host to show.
    public readonly List<AudioClip> played = new();
    public void PlayOneShot(AudioClip clip) => played.Add(clip);
}
