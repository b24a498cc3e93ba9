// Stand-in for Unity's UI components: the values that the game's scripts set and read, not drawn.
namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text = string.Empty;
    }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = System.Math.Clamp(value, 0, maxValue); }
        }
    }
}
