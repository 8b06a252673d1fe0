// Stand-in for NGUI's BetterList<T>: a growable array whose buffer and size are open to the caller.
using System;
using System.Collections;
using System.Collections.Generic;

public class BetterList<T> : IEnumerable<T>
{
	public T[] buffer;
	public int size;

	public T this[int i]
	{
		get { if (i < 0 || i >= size) throw new IndexOutOfRangeException(); return buffer[i]; }
		set { if (i < 0 || i >= size) throw new IndexOutOfRangeException(); buffer[i] = value; }
	}

	void Grow()
	{
		var bigger = new T[buffer == null ? 32 : Math.Max(buffer.Length << 1, 32)];
		if (buffer != null && size > 0) Array.Copy(buffer, bigger, size);
		buffer = bigger;
	}

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length) Grow();
		buffer[size++] = item;
	}

	public int IndexOf(T item)
	{
		for (int i = 0; i < size; i++) if (EqualityComparer<T>.Default.Equals(buffer[i], item)) return i;
		return -1;
	}
	public bool Contains(T item) { return IndexOf(item) >= 0; }

	public bool Remove(T item)
	{
		int i = IndexOf(item);
		if (i < 0) return false;
		RemoveAt(i);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (index < 0 || index >= size) return;
		--size;
		Array.Copy(buffer, index + 1, buffer, index, size - index);
		buffer[size] = default(T);
	}

	/// <summary>Forgets the items but keeps the buffer.</summary>
	public void Clear() { size = 0; }

	public T[] ToArray()
	{
		var a = new T[size];
		if (size > 0) Array.Copy(buffer, a, size);
		return a;
	}

	public IEnumerator<T> GetEnumerator() { for (int i = 0; i < size; i++) yield return buffer[i]; }
	IEnumerator IEnumerable.GetEnumerator() { return GetEnumerator(); }
}
