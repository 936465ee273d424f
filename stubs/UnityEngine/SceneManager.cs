// A plain stand-in for the Unity engine, not Unity itself: scenes, built by the builders that a host registers.
namespace UnityEngine.SceneManagement;

public static class SceneManager
{
    static readonly Dictionary<int, Action> builders = new();
    internal static int pending = -1;

    /// The index of the scene loaded last.
    public static int loadedIndex { get; private set; } = -1;

    /// The host's part: what builds scene i, as the scene file would.
    public static void Register(int sceneBuildIndex, Action build) => builders[sceneBuildIndex] = build;

    /// Takes effect at the end of the frame, or at once between frames.
    public static void LoadScene(int sceneBuildIndex)
    {
        pending = sceneBuildIndex;
        // Unity never loads a scene within this call.
        if (!Engine.inFrame) Load();
    }

    internal static void Load()
    {
        foreach (var o in Engine.scene.Where(o => !o.kept).ToList()) Engine.Remove(o);
        loadedIndex = pending;
        pending = -1;
        builders[loadedIndex]();
    }
}
