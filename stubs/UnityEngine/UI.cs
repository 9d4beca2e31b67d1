// A stand-in for the Unity engine: the uGUI pieces the scripts use. Nothing is drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RectTransform : Transform { }

    public class Canvas : Behaviour
    {
        public Camera worldCamera;
        public float planeDistance = 100f;
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        float fromAlpha = 1f, toAlpha = 1f, fadeStart, fadeTime;
        bool fadeUnscaled;
        // The alpha the graphic is drawn with: color's alpha times the cross-fade's state.
        public float alpha
        {
            get
            {
                float now = fadeUnscaled ? Time.unscaledTime : Time.time;
                float t = fadeTime <= 0f ? 1f : (now - fadeStart) / fadeTime;
                return color.a * Mathf.Lerp(fromAlpha, toAlpha, t);
            }
        }
        /// <summary>
        /// The fade acts on the graphic's own alpha here; Unity fades the CanvasRenderer's alpha
        /// and leaves color as it is.
        /// </summary>
        public void CrossFadeAlpha(float target, float duration, bool ignoreTimeScale)
        {
            fromAlpha = color.a > 0f ? alpha / color.a : toAlpha;
            toAlpha = target;
            fadeUnscaled = ignoreTimeScale;
            fadeStart = ignoreTimeScale ? Time.unscaledTime : Time.time;
            fadeTime = duration;
        }
    }
    public class Text : Graphic
    {
        public string text = "";
    }
    public class Image : Graphic
    {
        public Sprite sprite;
        float fill = 1f;
        public float fillAmount { get { return fill; } set { fill = Mathf.Clamp01(value); } }
    }
    public class Selectable : Behaviour { public bool interactable = true; }
    public class ButtonClickedEvent
    {
        readonly List<Action> listeners = new List<Action>();
        public void AddListener(Action a) { listeners.Add(a); }
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
    public class Button : Selectable { public ButtonClickedEvent onClick = new ButtonClickedEvent(); }
    public class SliderEvent
    {
        readonly List<Action<float>> listeners = new List<Action<float>>();
        public void AddListener(Action<float> a) { listeners.Add(a); }
        public void Invoke(float v) { foreach (Action<float> a in listeners.ToArray()) a(v); }
    }
    public class Slider : Selectable
    {
        float v;
        public float minValue = 0f, maxValue = 1f;
        public SliderEvent onValueChanged = new SliderEvent();
        public float value
        {
            get { return v; }
            set { float n = Mathf.Clamp(value, minValue, maxValue); if (n != v) { v = n; onValueChanged.Invoke(n); } }
        }
    }
}
