/*
 * Subclasses Unity's generic events for one to three arguments under the UE namespace and adds no
 * members.
 */
namespace UE {
	public class UnityEvent<T> : UnityEngine.Events.UnityEvent<T> {
	}

	public class UnityEvent<T, T1> : UnityEngine.Events.UnityEvent<T, T1> {
	}

	public class UnityEvent<T, T1, T2> : UnityEngine.Events.UnityEvent<T, T1, T2> {
	}
}
