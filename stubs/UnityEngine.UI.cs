// Plain stand-in for Unity's UI components: the fields the scripts set, which the host prints.
namespace UnityEngine.UI
{
    public class Text : Component { public string text = ""; }
    public class Button : Component { public bool interactable = true; }
    public class Image : Component { public Sprite sprite; }
}
