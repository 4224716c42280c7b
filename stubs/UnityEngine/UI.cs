// Stand-in for the Unity engine: UI graphics and controls, TextMeshPro's input field and scene
// loading. Nothing is drawn.
using UnityEngine.UI;

namespace UnityEngine.UI
{
    public abstract class Graphic : MonoBehaviour
    {
        Material assigned;

        public Color color = Color.white;
        public Material material { get => assigned ??= new Material(); set => assigned = value; }
    }

    public class Image : Graphic { }

    public class Text : Graphic
    {
        public string text = "";
    }

    public struct ColorBlock
    {
        public Color normalColor, highlightedColor, pressedColor, selectedColor, disabledColor;
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;
        public ColorBlock colors;
    }

    public class Button : Selectable { }

    // The value stays between minValue and maxValue.
    public class Slider : Selectable
    {
        float min, max = 1f, current;

        public float minValue { get => min; set { min = value; this.value = current; } }
        public float maxValue { get => max; set { max = value; this.value = current; } }
        public float value { get => current; set => current = Mathf.Clamp(value, min, max); }
        public float normalizedValue => max == min ? 0f : (current - min) / (max - min);
    }
}

namespace TMPro
{
    public class TMP_InputField : Selectable
    {
        public string text = "";
    }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get; internal set; }
    }

    public static class SceneManager
    {
        internal static Scene active;

        public static void LoadScene(string sceneName) => active.name = sceneName;
        public static Scene GetActiveScene() => active;
    }
}
