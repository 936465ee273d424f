// A plain stand-in for the Unity engine, not Unity itself: objects, components, input and the frame loop
// that a host drives. It draws nothing, simulates no physics and makes no sound.
using System.Collections;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine;

/// The frame loop that Unity runs, driven here by the host one frame at a time.
public static class Engine
{
    internal const BindingFlags Flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
    internal static readonly List<GameObject> scene = new();
    internal static readonly List<(float at, Object obj)> destroys = new();
    static readonly List<(float at, MonoBehaviour owner, IEnumerator routine)> routines = new();
    internal static bool inFrame;

    /// Empties the engine, as a new start of the program does.
    public static void Reset()
    {
        scene.Clear();
        destroys.Clear();
        routines.Clear();
        Time.time = 0;
    }

    public static void Frame(float deltaTime)
    {
        inFrame = true;
        Time.deltaTime = deltaTime;
        Time.time += deltaTime;
        // Here Awake waits for the next frame and runs together with Start; Unity calls Awake as
        // soon as a component is added to an active object or the object is instantiated.
        foreach (var b in Behaviours()) if (!b.awoken && Alive(b)) { b.awoken = true; b.Call("Awake"); }
        foreach (var b in Behaviours()) if (!b.started && Alive(b)) { b.started = true; b.Call("Start"); }
        foreach (var b in Behaviours()) if (b.started && Alive(b)) b.Call("Update");
        foreach (var r in routines.Where(r => r.at <= Time.time).ToList())
        {
            routines.Remove(r);
            if (Alive(r.owner)) Step(r.owner, r.routine);
        }
        foreach (var d in destroys.Where(d => d.at <= Time.time).ToList())
        {
            destroys.Remove(d);
            Remove(d.obj);
        }
        Input.Feed(null);
        inFrame = false;
        if (SceneManager.pending >= 0) SceneManager.Load();
    }

    static MonoBehaviour[] Behaviours() => Object.FindObjectsOfType<MonoBehaviour>();

    static bool Alive(MonoBehaviour b) => !b.destroyed && !b.gameObject.destroyed && b.gameObject.activeSelf;

    internal static void Step(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
            routines.Add((Time.time + (routine.Current is WaitForSeconds wait ? wait.seconds : 0), owner, routine));
    }

    internal static void Remove(Object obj)
    {
        obj.destroyed = true;
        if (obj is Component component) component.gameObject.components.Remove(component);
        if (obj is not GameObject gameObject) return;
        scene.Remove(gameObject);
        gameObject.transform.parent = null;
        foreach (var child in gameObject.transform.children.ToList()) Remove(child.gameObject);
    }
}

public class Object
{
    public string name { get; set; }
    internal bool destroyed;

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = original.Copy();
        copy.name = original.name + "(Clone)";
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    public static void Destroy(Object obj, float t = 0) => Engine.destroys.Add((Time.time + t, obj));

    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).kept = true;

    /// <summary>
    /// Only the object's own activeSelf is checked here; Unity also leaves out objects whose parent
    /// is inactive. Alive does the same for updates.
    /// </summary>
    public static T[] FindObjectsOfType<T>() =>
        Engine.scene.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<T>()).ToArray();
}

public class GameObject : Object
{
    internal readonly List<Component> components = new();
    internal bool kept;
    public Transform transform { get; }
    public bool activeSelf { get; private set; } = true;

    /// Joins the running scene. A UI object, one that lists RectTransform, has a RectTransform as its transform.
    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        transform = (Transform)Attach(components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
        foreach (var type in components.Where(t => t != typeof(RectTransform))) AddComponent(type);
        Engine.scene.Add(this);
    }

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    public Component AddComponent(Type componentType)
    {
        foreach (RequireComponent required in componentType.GetCustomAttributes(typeof(RequireComponent), true))
            if (!components.Any(required.type.IsInstanceOfType)) AddComponent(required.type);
        return Attach((Component)Activator.CreateInstance(componentType));
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// Calls the method of that name, private ones too, on each of the object's behaviours.
    public void SendMessage(string methodName, object value)
    {
        // When no behaviour has the method, nothing happens here; Unity's SendMessage by default
        // logs an error when nothing receives it.
        foreach (var b in components.OfType<MonoBehaviour>().ToList())
            b.GetType().GetMethod(methodName, Engine.Flags)?.Invoke(b, new[] { value });
    }

    Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    internal GameObject Copy()
    {
        var copy = new GameObject(name) { activeSelf = activeSelf };
        copy.transform.position = transform.position;
        copy.transform.rotation = transform.rotation;
        // MemberwiseClone copies fields one for one, so the copied components' references still
        // point at the original's objects; Unity's Instantiate points references inside the copied
        // hierarchy at the copies.
        foreach (var component in components.Where(c => c is not Transform)) copy.Attach(component.Clone());
        foreach (var child in transform.children) child.gameObject.Copy().transform.parent = copy.transform;
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
    internal Component Clone() => (Component)MemberwiseClone();
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;

    public void StartCoroutine(IEnumerator routine) => Engine.Step(this, routine);

    internal void Call(string method) => GetType().GetMethod(method, Engine.Flags)?.Invoke(this, null);
}

/// Plain: a parent's move does not carry its children.
public class Transform : Component
{
    internal readonly List<Transform> children = new();
    Transform parentTransform;
    public Vector3 position { get; set; }
    public Vector3 localPosition { get => position; set => position = value; }
    public Quaternion rotation { get; set; } = new Quaternion(0, 0, 0, 1);
    public int childCount => children.Count;

    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }

    public Transform GetChild(int index) => children[index];
    public void Translate(Vector3 translation) => position += rotation * translation;
    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
}

public class RectTransform : Transform { }

[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
public class RequireComponent : Attribute
{
    public readonly Type type;
    public RequireComponent(Type requiredComponent) => type = requiredComponent;
}

public class WaitForSeconds
{
    internal readonly float seconds;
    public WaitForSeconds(float seconds) => this.seconds = seconds;
}

public static class Time
{
    public static float deltaTime { get; internal set; }
    public static float time { get; internal set; }
}

public static class Input
{
    static KeyCode? keyUp;
    public static Touch[] touches { get; private set; } = [];
    public static int touchCount => touches.Length;
    public static bool GetKeyUp(KeyCode key) => keyUp == key;

    /// The host's part: the key released and the touches of the next frame, and of it alone.
    public static void Feed(KeyCode? key, params Touch[] frameTouches)
    {
        keyUp = key;
        touches = frameTouches;
    }
}

public struct Touch
{
    public TouchPhase phase;
    public Vector2 position;
}

public enum TouchPhase { Began }
public enum KeyCode { LeftArrow, RightArrow }
public enum ForceMode { Impulse }

public static class Screen
{
    /// <summary>
    /// Fixed at 1080 here; Unity reports the real width of the screen.
    /// </summary>
    public static int width => 1080;
}
