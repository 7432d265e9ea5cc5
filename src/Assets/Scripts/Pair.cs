/*
 * mutable value type holding two public fields of independent types.
 */
using UnityEngine;

public struct Pair<T, U>
{
	public T first;
	public U second;
	
	public Pair(T first, U second)
	{
		this.first = first;
		this.second = second;
	}
}
