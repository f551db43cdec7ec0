// Stand-in for Unity's UI (UnityEngine.UI), which can't be had here: it keeps what the game sets,
// and nothing is drawn.
using System;

namespace UnityEngine.UI
{
    /// <summary>
    /// Its object is made with a RectTransform.
    /// </summary>
    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Behaviour
    {
        public string text = "";
    }

    /// <summary>
    /// The value stays between 0 and maxValue.
    /// </summary>
    public class Slider : Behaviour
    {
        float current;
        public float maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, 0, maxValue); }
        }
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }
}
