// Stand-in for NGUI's BetterList<T>: a growable list with a public size.
using System;
using System.Collections.Generic;

public class BetterList<T>
{
	T[] buffer;
	public int size = 0;

	public IEnumerator<T> GetEnumerator()
	{
		for (int i = 0; i < size; ++i)
			yield return buffer[i];
	}

	/// <summary>
	/// Only a getter here, while NGUI's BetterList indexer also has a setter.
	/// </summary>
	public T this[int i] { get { return buffer[i]; } }

	void AllocateMore()
	{
		T[] newList = (buffer != null) ? new T[Math.Max(buffer.Length << 1, 32)] : new T[32];
		if (buffer != null && size > 0)
			buffer.CopyTo(newList, 0);
		buffer = newList;
	}

	public void Clear() { size = 0; }

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
			AllocateMore();
		buffer[size++] = item;
	}

	public void Insert(int index, T item)
	{
		if (buffer == null || size == buffer.Length)
			AllocateMore();
		if (index > -1 && index < size)
		{
			for (int i = size; i > index; --i)
				buffer[i] = buffer[i - 1];
			buffer[index] = item;
			++size;
		}
		else
			Add(item);
	}

	public int IndexOf(T item)
	{
		if (buffer == null)
			return -1;
		EqualityComparer<T> eq = EqualityComparer<T>.Default;
		for (int i = 0; i < size; ++i)
			if (eq.Equals(buffer[i], item))
				return i;
		return -1;
	}

	public bool Remove(T item)
	{
		int index = IndexOf(item);
		if (index == -1)
			return false;
		RemoveAt(index);
		return true;
	}

	public void RemoveAt(int index)
	{
		if (buffer == null || index < 0 || index >= size)
			return;
		--size;
		for (int i = index; i < size; ++i)
			buffer[i] = buffer[i + 1];
		buffer[size] = default(T);
	}
}
