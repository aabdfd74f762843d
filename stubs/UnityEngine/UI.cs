// Stand-in for the Unity engine: UI components (Text, Image, Button, Slider) and UnityEvent; they hold values, nothing is drawn.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent
    {
        List<Action> listeners = new List<Action>();
        public void AddListener(Action call) => listeners.Add(call);
        public void Invoke() { foreach (Action a in listeners.ToArray()) a(); }
    }
}

namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}

namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour
    {
        public Color color = Color.white;
    }

    public class MaskableGraphic : Graphic { }

    public class Text : MaskableGraphic
    {
        public string text = "";
    }

    public class Image : MaskableGraphic
    {
        public Sprite sprite;
    }

    public class Selectable : EventSystems.UIBehaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        [Serializable] public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Slider : Selectable
    {
        float _value, _max = 1f;
        public float maxValue { get => _max; set { _max = value; this.value = _value; } }
        /// <summary>
        /// Clamps to 0..maxValue, with no minValue and no onValueChanged event, unlike Unity's
        /// Slider.
        /// </summary>
        public float value { get => _value; set => _value = Mathf.Clamp(value, 0f, _max); }
    }
}
