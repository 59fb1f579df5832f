// Stand-in for the Unity engine's UI (not Unity itself): the members of Image, Text, Button and Slider that the game uses.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class Selectable : Behaviour
    {
        public static Selectable selected { get; private set; }
        public bool interactable = true;
        public void Select() => selected = this;
    }

    public class Button : Selectable { }

    public class Slider : Selectable
    {
        public float value;
    }
}
