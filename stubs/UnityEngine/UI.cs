// Stand-in for the Unity engine's UI (not Unity itself): the members of Image, Text, Button and Slider that the game uses.
namespace UnityEngine.UI
{
    public class Graphic : Behaviour { }

    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1;
        /// <summary>Kept within 0..1 on every set, as Unity keeps it.</summary>
        public float fillAmount { get => fill; set => fill = Mathf.Clamp01(value); }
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
        float at;
        /// <summary>Kept within 0..1 (the default minValue..maxValue, which nothing changes) on every set, as Unity keeps it.</summary>
        public float value { get => at; set => at = Mathf.Clamp01(value); }
    }
}
