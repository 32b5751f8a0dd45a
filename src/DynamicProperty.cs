using System;

/// <summary>
/// A value reached through a getter and a setter, so a caller can read and write a stored
/// setting without knowing where it lives.
/// </summary>
public class DynamicProperty<T>
{
	readonly Func<T> getter;
	readonly Action<T> setter;

	public DynamicProperty(Func<T> getter, Action<T> setter)
	{
		this.getter = getter;
		this.setter = setter;
	}

	public T Get()
	{
		return getter();
	}

	public void Set(T value)
	{
		setter(value);
	}
}
