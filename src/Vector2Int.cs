/*
 * A serializable integer pair with a product of its components, division into a float Vector2 and
 * component-wise addition.
 */
using System;
using UnityEngine;

[Serializable]
public struct Vector2Int
{
	public int x;

	public int y;

	public int Multiply => x * y;

	public Vector2Int(int x, int y)
	{
		this.x = x;
		this.y = y;
	}

	public override string ToString()
	{
		return x.ToString() + " " + y.ToString();
	}

	public static Vector2 operator /(Vector2Int c1, int c2)
	{
		// The division is done in floats, so (3,4)/2 gives (1.5,2), and dividing by 0 gives
		// infinities rather than an exception.
		return new Vector2((float)c1.x / (float)c2, (float)c1.y / (float)c2);
	}

	public static Vector2Int operator +(Vector2Int c1, Vector2Int c2)
	{
		return new Vector2Int(c1.x + c2.x, c1.y + c2.y);
	}
}
