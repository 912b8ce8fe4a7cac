// Stand-in for the Unity engine: UI parts that keep what is set.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI {
    public class Text : Behaviour {
        public string text;
    }

    public class Image : Behaviour {
        public enum Type { Simple, Filled }
        public enum FillMethod { Horizontal }
        public Color color = Color.white;
        public Sprite sprite;
        public float fillAmount = 1;
        public Type type;
        public FillMethod fillMethod;
    }

    public class Button : Behaviour {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent {
            readonly List<Action> listeners = new List<Action>();
            public void AddListener(Action call) => listeners.Add(call);
            public void Invoke() => listeners.ForEach(call => call());
        }
    }

    public class Toggle : Behaviour {
        /// <summary>
        /// Setting isOn fires no onValueChanged here, unlike Unity's Toggle.
        /// </summary>
        public bool isOn;
    }
}
