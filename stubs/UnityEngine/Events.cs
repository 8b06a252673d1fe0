// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems namespaces, as far as src/ imports them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction();
	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public class UnityEvent
	{
		readonly List<UnityAction> m_Listeners = new List<UnityAction>();
		public void AddListener(UnityAction call) { m_Listeners.Add(call); }
		public void RemoveListener(UnityAction call) { m_Listeners.Remove(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke() { foreach (UnityAction call in m_Listeners.ToArray()) call(); }
	}

	[System.Serializable]
	public abstract class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void AddListener(UnityAction<T0> call) { m_Listeners.Add(call); }
		public void RemoveListener(UnityAction<T0> call) { m_Listeners.Remove(call); }
		public void RemoveAllListeners() { m_Listeners.Clear(); }
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_Listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { public string text = ""; public Color color = Color.white; }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { public static EventSystem current; }
}
