// Stand-in for NGUI's EventDelegate: a method on a MonoBehaviour named in the inspector (with optional parameters), or a code callback.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

[Serializable]
public class EventDelegate
{
	public delegate void Callback();

	/// <summary>One argument of the method: an object, or one of its fields or properties when field is set.</summary>
	[Serializable]
	public class Parameter
	{
		public UnityEngine.Object obj;
		public string field;

		public Parameter(UnityEngine.Object obj, string field) { this.obj = obj; this.field = field; }

		public object value
		{
			get
			{
				if (obj == null || string.IsNullOrEmpty(this.field)) return obj;
				Type t = obj.GetType();
				FieldInfo f = t.GetField(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				if (f != null) return f.GetValue(obj);
				PropertyInfo p = t.GetProperty(this.field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				return p != null ? p.GetValue(obj, null) : null;
			}
		}
	}

	[SerializeField] MonoBehaviour mTarget;
	[SerializeField] string mMethodName;
	[SerializeField] Parameter[] mParameters;
	public bool oneShot;

	[NonSerialized] Callback mCallback;

	public EventDelegate(Callback call) { Set(call); }
	public EventDelegate(MonoBehaviour target, string methodName) { Set(target, methodName); }

	public Parameter[] parameters { get { return mParameters; } set { mParameters = value; } }

	public bool isValid { get { return mCallback != null || (mTarget != null && !string.IsNullOrEmpty(mMethodName)); } }

	/// <summary>A callback on a MonoBehaviour also keeps its target and method name, so a copy of the object still calls it.</summary>
	public void Set(Callback call)
	{
		mCallback = call; mTarget = null; mMethodName = null; mParameters = null;
		if (call != null && call.Target is MonoBehaviour) { mTarget = (MonoBehaviour)call.Target; mMethodName = call.Method.Name; }
	}
	public void Set(MonoBehaviour target, string methodName) { mCallback = null; mTarget = target; mMethodName = methodName; mParameters = null; }

	/// <summary>Calls the callback, or the named method on the target (starting it as a coroutine if it is one).</summary>
	public bool Execute()
	{
		if (mCallback != null) { mCallback(); return true; }
		if (mTarget == null || string.IsNullOrEmpty(mMethodName)) return false;
		int count = mParameters == null ? 0 : mParameters.Length;
		MethodInfo method = null;
		for (Type t = mTarget.GetType(); t != null && method == null; t = t.BaseType)
			foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				if (m.Name == mMethodName && m.GetParameters().Length == count) { method = m; break; }
		if (method == null)
		{
			Debug.LogError("Could not find method '" + mMethodName + "' on " + mTarget.GetType());
			return false;
		}
		var args = new object[count];
		for (int i = 0; i < count; i++) args[i] = mParameters[i] == null ? null : mParameters[i].value;
		object result;
		try { result = method.Invoke(mTarget, count == 0 ? null : args); }
		catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return false; }
		if (result is IEnumerator) mTarget.StartCoroutine((IEnumerator)result);
		return true;
	}

	public static void Execute(List<EventDelegate> list)
	{
		if (list == null) return;
		for (int i = 0; i < list.Count; )
		{
			EventDelegate del = list[i];
			if (del != null)
			{
				del.Execute();
				if (i >= list.Count) break;
				if (list[i] != del) continue;
				if (del.oneShot) { list.RemoveAt(i); continue; }
			}
			++i;
		}
	}

	public static bool IsValid(List<EventDelegate> list)
	{
		if (list != null) foreach (EventDelegate del in list) if (del != null && del.isValid) return true;
		return false;
	}
}
