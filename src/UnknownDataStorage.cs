using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

/// <summary>
/// Base of the stored-data classes: keeps the saved entries a class does not know (from another
/// game version) and writes them back on the next save, so they are not lost.
/// </summary>
[Serializable]
public class UnknownDataStorage
{
	List<SerializationEntry> unknownData = new List<SerializationEntry>();

	/// <summary>
	/// Keeps the entry; a later entry with the same name replaces the earlier one. Always true.
	/// </summary>
	protected bool StoreUnknownData(SerializationEntry entry)
	{
		unknownData.RemoveAll(x => x.Name == entry.Name);
		unknownData.Add(entry);
		return true;
	}

	protected void SaveUnknownData(SerializationInfo info)
	{
		foreach (SerializationEntry entry in unknownData)
		{
			info.AddValue(entry.Name, entry.Value, entry.ObjectType);
		}
	}

	protected void RestartUnknownData()
	{
		unknownData = new List<SerializationEntry>();
	}
}
