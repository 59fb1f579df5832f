// The start's building blocks for scenes and prefabs: plain objects, UI elements, blank sprites, sounds and floors.
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    public static class Build
    {
        /// <summary>A new object under parent (or at the root), at a local position, with a tag; inactive when asked.</summary>
        public static GameObject Obj(string name, Transform parent = null, Vector3? at = null, string tag = null, bool active = true)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.parent = parent;
            go.transform.localPosition = at ?? Vector3.zero;
            if (tag != null) go.tag = tag;
            if (!active) go.SetActive(false);
            return go;
        }

        /// <summary>A blank placeholder sprite, named for the picture it stands for.</summary>
        public static Sprite Sprite(string name) => UnityEngine.Sprite.Create(new Texture2D { name = name }, new Rect(0, 0, 1, 1), new Vector2(0, 0));

        public static Sprite[] Sprites(string prefix, int count)
        {
            var sprites = new Sprite[count];
            for (int i = 0; i < count; i++) sprites[i] = Sprite(prefix + i);
            return sprites;
        }

        public static Image Image(string name, Transform parent, string sprite = null, bool active = true)
        {
            var image = Obj(name, parent, active: active).AddComponent<Image>();
            if (sprite != null) image.sprite = Sprite(sprite);
            return image;
        }

        public static Text Text(string name, Transform parent, string text = "", bool active = true)
        {
            var t = Obj(name, parent, active: active).AddComponent<Text>();
            t.text = text;
            return t;
        }

        /// <summary>A button drawn as an image, at x along its row.</summary>
        public static Button Button(string name, Transform parent, float x)
        {
            var go = Obj(name, parent, new Vector3(x, 0, 0));
            go.AddComponent<Image>().sprite = Sprite(name);
            return go.AddComponent<Button>();
        }

        public static AudioSource Sound(string name, Transform parent) => Obj(name, parent).AddComponent<AudioSource>();

        public static BoxCollider Box(GameObject go, Vector3 center, Vector3 size, bool trigger = false)
        {
            var box = go.AddComponent<BoxCollider>();
            box.center = center;
            box.size = size;
            box.isTrigger = trigger;
            return box;
        }

        /// <summary>
        /// A row of breakable floor pieces (solid boxes tagged Ground with the Ground behaviour) from x0 to x1, whose
        /// tops lie at y top, each one unit wide and two deep.
        /// </summary>
        public static void Floor(Transform parent, float x0, float x1, float top)
        {
            for (float x = x0; x < x1; x += 1)
            {
                var piece = Obj("ground", parent, new Vector3(x + 0.5f, top - 1, 0), "Ground");
                Box(piece, Vector3.zero, new Vector3(1, 2, 1));
                piece.AddComponent<Ground>();
            }
        }

        /// <summary>The catch box under a field: a wide solid box tagged Ground whose top lies at y top.</summary>
        public static void CatchBox(Transform parent, float top) =>
            Box(Obj("catch", parent, new Vector3(0, top - 5, 0), "Ground"), Vector3.zero, new Vector3(400, 10, 1));
    }
}
