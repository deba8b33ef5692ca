// Stand-in for Unity's UI, UnityEvents and TextMeshPro, written for this game from what its scripts call; not Unity's code.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace UnityEngine.Events
{
    // Holds the persistent calls of the scene: a target and the name of a public method without arguments
    public class UnityEvent
    {
        private readonly List<(Object target, string method)> _calls = new List<(Object, string)>();

        public void AddPersistentCall(Object target, string method) => _calls.Add((target, method));

        public void Invoke()
        {
            foreach (var (target, method) in _calls.ToList()) target.GetType().GetMethod(method).Invoke(target, null);
        }

        // For Instantiate: targets inside the copied tree point at the copy
        internal UnityEvent Copy(Dictionary<Object, Object> map)
        {
            var copy = new UnityEvent();
            foreach (var (target, method) in _calls) copy._calls.Add((map.TryGetValue(target, out var to) ? to : target, method));
            return copy;
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public bool preserveAspect;
    }

    public class Button : Behaviour
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();

        public Image image => GetComponent<Image>();
    }

    public class Toggle : Behaviour
    {
        public bool isOn = true;
        public Events.UnityEvent onValueChanged = new Events.UnityEvent();
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : Behaviour
    {
        public string text = "";
    }
}
