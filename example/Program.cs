// The start: a console program that does the engine's part for the game's scripts. It builds the two
// scenes' objects with blank placeholder art, fires the animation clips' events, turns typed commands into
// key and touch input, runs the frames and prints what the screen shows.
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Game
{
    /// <summary>
    /// Each "wait S" runs Math.Round(S / FrameTime) frames of this length, so "wait 0.1" is 6
    /// frames and "wait 2.1" is 126.
    /// </summary>
    const float FrameTime = 1 / 60f;
    const string Commands = "commands: left, right, tap left, tap right, wait S";

    /// The objects of the game scene loaded last.
    public static GameObject Tower, MainCam;

    /// <summary>
    /// Prints the first screen line, then answers each typed line until the input ends, when
    /// ReadLine gives null.
    /// </summary>
    public static void Main()
    {
        Console.WriteLine(Start());
        for (string line; (line = Console.ReadLine()) != null;)
            Console.WriteLine(Run(line));
    }

    /// Starts the game afresh from the logo scene, as a new run of the program does.
    public static string Start()
    {
        // Engine.Reset does not touch the SceneController's static flags, so the next line clears
        // them for a fresh game.
        Engine.Reset();
        SceneController.isStartGame = SceneController.isGameOver = false;
        // Both builders must be registered before LoadScene, because SceneManager.Load calls the
        // builder of the index it loads.
        SceneManager.Register(0, BuildLogo);
        SceneManager.Register(1, BuildGame);
        // No frame is running here, so the logo scene is built at once and the first screen line
        // already shows it.
        SceneManager.LoadScene(0);
        return ScreenLine();
    }

    /// Plays one command and returns the screen line after it.
    public static string Run(string command)
    {
        // RemoveEmptyEntries lets repeated spaces between words pass, so "tap   left" still
        // matches.
        switch (command.Split(' ', StringSplitOptions.RemoveEmptyEntries))
        {
            case [var side] when side is "left" or "right":
                // Input is cleared at the end of every frame, so the released key is seen only in
                // this one frame.
                Input.Feed(side == "left" ? KeyCode.LeftArrow : KeyCode.RightArrow);
                Engine.Frame(FrameTime);
                break;
            case ["tap", var side] when side is "left" or "right":
                // With Screen.width at 1080, a left tap lands at x 270 and a right tap at x 810; y
                // stays 0.
                Input.Feed(null, new Touch { phase = TouchPhase.Began, position = new Vector2 { x = Screen.width * (side == "left" ? 0.25f : 0.75f) } });
                Engine.Frame(FrameTime);
                break;
            // InvariantCulture makes "0.5" parse with a dot whatever the machine's locale; zero or
            // a negative time runs no frame but still prints the line.
            case ["wait", var text] when float.TryParse(text, CultureInfo.InvariantCulture, out float seconds):
                for (int frame = 0; frame < Math.Round(seconds / FrameTime); frame++) Engine.Frame(FrameTime);
                break;
            // An unknown command runs no frame and answers with the command list instead of the
            // screen.
            default:
                return Commands;
        }
        return ScreenLine();
    }

    /// <summary>
    /// Builds "scene i | camera | graphics with alpha | animator states | heard | next", each part
    /// present only when it applies.
    /// </summary>
    static string ScreenLine()
    {
        var parts = new List<string> { "scene " + SceneManager.loadedIndex };
        // MainCam only exists in scene 1; while it is active the line says mainCam, otherwise
        // orgCam.
        if (SceneManager.loadedIndex == 1) parts.Add(MainCam.activeSelf ? "mainCam" : "orgCam");
        parts.AddRange(Object.FindObjectsOfType<Graphic>().Select(g =>
            (g is Text t ? $"\"{t.text}\"" : g.gameObject.name) + " " + g.color.a.ToString("0.00", CultureInfo.InvariantCulture)));
        var states = Object.FindObjectsOfType<Animator>().Where(a => a.playing != null).Select(a => a.gameObject.name + ": " + a.playing);
        if (states.Any()) parts.Add(string.Join(", ", states));
        var heard = new List<string>();
        foreach (var source in Object.FindObjectsOfType<AudioSource>())
        {
            heard.AddRange(source.played.Select(clip => clip.name));
            // Clearing each source's list makes every sound appear in exactly one screen line, the
            // first after it was played.
            source.played.Clear();
        }
        // TrimEnd turns "heard: " with nothing heard into "heard:".
        parts.Add(("heard: " + string.Join(", ", heard)).TrimEnd());
        // A Tower child whose child 1, the pair, is still hidden counts as unbonded; the first
        // five give L or R. StartsWith also matches the "(Clone)" suffix that Instantiate adds.
        if (SceneManager.loadedIndex == 1) parts.Add(("next: " + string.Join(" ", Enumerable.Range(0, Tower.transform.childCount)
            .Select(Tower.transform.GetChild).Where(piece => !piece.GetChild(1).gameObject.activeSelf).Take(5)
            .Select(piece => piece.gameObject.name.StartsWith("DNA_Left") ? "L" : "R"))).TrimEnd());
        return string.Join(" | ", parts);
    }

    static void BuildLogo()
    {
        // The clips get names only so that ScreenLine can print what was played.
        var sound = new GameObject("Sound", typeof(SoundController)).GetComponent<SoundController>();
        sound.correctSound = new AudioClip { name = "correctSound" };
        sound.brokeSound = new AudioClip { name = "brokeSound" };
        sound.titleSound = new AudioClip { name = "titleSound" };
        var logo = new GameObject("Logo", typeof(Image), typeof(basicLogoShow), typeof(LogoController));
        // The logo starts fully transparent; the screen line shows its alpha as it changes.
        logo.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        logo.GetComponent<basicLogoShow>().image = logo.GetComponent<Image>();
        // After two seconds the logo object gets the ChangeScene message with the value 1.
        ClipEvent.Add(logo, 2, "ChangeScene", 1);
    }

    static void BuildGame()
    {
        var title = new GameObject("Title", typeof(Animator), typeof(TitleAnimationController), typeof(TitleController));
        var logo = new GameObject("Logo", typeof(Animator));
        var startText = new GameObject("StartText", typeof(Text), typeof(basicUIEffect));
        // "Tap to start" starts at alpha 0, like the logo.
        startText.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        var effect = startText.GetComponent<basicUIEffect>();
        (effect.text, effect.Logo, effect.Title) = (startText.GetComponent<Text>(), logo, title);
        // The field names are used exactly as the behaviours declare them.
        title.GetComponent<TitleAnimationController>().animatior = title.GetComponent<Animator>();
        (title.GetComponent<TitleController>().Logo, title.GetComponent<TitleController>().t) = (logo, effect.text);
        // One second into the game scene, the title object gets PlayLogo with the value 0.
        ClipEvent.Add(title, 1, "PlayLogo", 0);

        // Listing RectTransform gives Count a RectTransform as its transform.
        var count = new GameObject("Count", typeof(RectTransform), typeof(Text), typeof(UICount));
        count.GetComponent<UICount>().text = count.GetComponent<Text>();
        count.GetComponent<Text>().text = "Bonds:0";
        MainCam = new GameObject("mainCam");
        var orgCam = new GameObject("orgCam");
        // orgCam starts hidden, so the screen line reads mainCam until it is switched on.
        orgCam.SetActive(false);
        var restartText = new GameObject("RestartText", typeof(Text), typeof(RestartButton));
        restartText.GetComponent<RestartButton>().text = restartText.GetComponent<Text>();
        restartText.SetActive(false);

        Tower = new GameObject("Tower", typeof(SceneController), typeof(SimpleRotation));
        var scene = Tower.GetComponent<SceneController>();
        (scene.DNA_Left, scene.DNA_Right, scene.orgCam) = (Piece("DNA_Left"), Piece("DNA_Right"), orgCam);
        // Four distinct materials named ColorMaterial0 to ColorMaterial3, so a piece's colours can
        // be compared by name.
        scene.ColorMaterial = Enumerable.Range(0, 4).Select(i => new Material { name = "ColorMaterial" + i }).ToArray();
        var rotation = Tower.GetComponent<SimpleRotation>();
        (rotation.rotationSpeed, rotation.moveSpeed) = (30, 1);
        (rotation.mainCam, rotation.orgCam, rotation.RestartText) = (MainCam, orgCam, restartText);
    }

    /// A piece's prefab: child 0 its lines, child 1 its hidden pair of four parts, each drawn with two materials.
    static GameObject Piece(string name)
    {
        var piece = new GameObject(name);
        new GameObject("Lines").transform.parent = piece.transform;
        var pair = new GameObject("Pair");
        pair.transform.parent = piece.transform;
        // A hidden pair is what the "next" list and the tests read as an unbonded piece.
        pair.SetActive(false);
        for (int i = 0; i < 4; i++)
        {
            var part = new GameObject("Part", typeof(Renderer));
            // Two separate materials, both named Blank, so any material the game assigns later
            // shows up by its own name.
            part.GetComponent<Renderer>().materials = [new Material { name = "Blank" }, new Material { name = "Blank" }];
            part.transform.parent = pair.transform;
        }
        return piece;
    }
}

/// An animation clip's event: so many seconds into the clip, a message to the clip's object.
class ClipEvent : MonoBehaviour
{
    /// <summary>
    /// Seconds still to wait; each Update subtracts that frame's deltaTime.
    /// </summary>
    float at;
    string message;
    int value;

    public static void Add(GameObject clipObject, float at, string message, int value)
    {
        var clipEvent = clipObject.AddComponent<ClipEvent>();
        (clipEvent.at, clipEvent.message, clipEvent.value) = (at, message, value);
    }

    void Update()
    {
        // The 0.001 margin absorbs rounding in the sum of 1/60 steps, so an event at 2 s fires on
        // frame 120 rather than 121. The first Update runs in the first frame, right after Start.
        if ((at -= Time.deltaTime) > 0.001f) return;
        // Every behaviour on the object that has the method receives the message.
        gameObject.SendMessage(message, value);
        // Removing the component once it has fired makes the event happen only once.
        Destroy(this);
    }
}
