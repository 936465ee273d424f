// A plain stand-in for Unity's UI, not Unity itself: it keeps the text and colour given; nothing is drawn.
namespace UnityEngine.UI;

public class Graphic : Component
{
    public Color color { get; set; } = new Color(1, 1, 1, 1);
}

public class Text : Graphic
{
    public string text { get; set; } = "";
}

public class Image : Graphic { }
