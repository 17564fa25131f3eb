// Plain stand-in for the Unity engine: the UI components the game uses, drawing nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
        public Material material;
    }

    public class Image : MonoBehaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
        public Material material;
    }

    public class Button : MonoBehaviour
    {
        public class ButtonClickedEvent
        {
            private readonly List<Action> _listeners = new List<Action>();

            public void AddListener(Action call)
            {
                _listeners.Add(call);
            }

            /// <summary>Calls each listener; one that throws is printed and the rest still run.</summary>
            public void Invoke()
            {
                foreach (Action call in _listeners.ToArray())
                {
                    try { call(); }
                    catch (Exception e) { Engine.Report(e); }
                }
            }
        }

        /// <summary>A property, so a clone starts with no listeners of its own.</summary>
        public ButtonClickedEvent onClick { get; } = new ButtonClickedEvent();
    }
}
