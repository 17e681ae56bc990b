// Stand-in for the engine's UI buttons (UnityEngine.UI): a button whose click calls its listeners.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            readonly List<Action> listeners = new List<Action>();

            public void AddListener(Action listener) => listeners.Add(listener);

            /// <summary>A click.</summary>
            public void Invoke()
            {
                foreach (var listener in listeners.ToArray()) listener();
            }
        }
    }
}
