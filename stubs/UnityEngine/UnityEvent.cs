// Stand-in for the Unity engine: UnityEngine.Events, the generic events the game subclasses
// (src/UE/UnityEvent.cs); nothing in the code adds listeners to them or raises them.
namespace UnityEngine.Events
{
    public abstract class UnityEventBase { }
    public abstract class UnityEvent<T0> : UnityEventBase { }
    public abstract class UnityEvent<T0, T1> : UnityEventBase { }
    public abstract class UnityEvent<T0, T1, T2> : UnityEventBase { }
}
