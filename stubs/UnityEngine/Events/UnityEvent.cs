// Stand-in for UnityEngine.Events (Unity engine): UnityEvent with its listeners, as the Inspector or code adds them.
// AddPersistentListener is the stand-in's way for a scene builder to make the wire a scene or prefab file holds: a
// method without argument on a component, which a copy made by Instantiate calls on the copy's component.
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction();
    public delegate void UnityAction<T0>(T0 arg0);

    [System.Serializable]
    public abstract class UnityEventBase
    {
        List<UnityAction> persistent = new List<UnityAction>();

        public void AddPersistentListener(UnityAction call) { persistent.Add(call); }
        protected void InvokePersistent() { foreach (UnityAction a in persistent.ToArray()) a(); }
    }

    [System.Serializable]
    public class UnityEvent : UnityEventBase
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call) { listeners.Add(call); }
        public void RemoveAllListeners() { listeners.Clear(); }
        public void Invoke() { InvokePersistent(); foreach (UnityAction a in listeners.ToArray()) a(); }
    }

    [System.Serializable]
    public class UnityEvent<T0> : UnityEventBase
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call) { listeners.Add(call); }
        public void Invoke(T0 arg0) { InvokePersistent(); foreach (UnityAction<T0> a in listeners.ToArray()) a(arg0); }
    }
}
