// Stand-in for NGUI's BetterList<T>: a growable array whose buffer and size are open to the caller.
using System;

public class BetterList<T>
{
	public T[] buffer;
	public int size;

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
}
