// Stand-in for Unity's events (UnityEngine.Events).
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);

        public void Invoke()
        {
            foreach (var call in listeners.ToArray())
                call();
        }

        internal UnityEvent Copy()
        {
            var copy = (UnityEvent)MemberwiseClone();
            copy.listeners = new List<UnityAction>(listeners);
            return copy;
        }
    }
}
