// Stand-in for Unity's UnityEngine.Events, UnityEngine.UI and UnityEngine.EventSystems namespaces, as far as src/ imports them.
using System.Collections.Generic;

namespace UnityEngine.Events
{
	public delegate void UnityAction<T0>(T0 arg0);

	[System.Serializable]
	public abstract class UnityEvent<T0>
	{
		readonly List<UnityAction<T0>> m_Listeners = new List<UnityAction<T0>>();
		public void Invoke(T0 arg0) { foreach (UnityAction<T0> call in m_Listeners.ToArray()) call(arg0); }
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour { }
}

namespace UnityEngine.EventSystems
{
	public class EventSystem : Behaviour { }
}
