using System;
using System.Collections;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Static helpers: byte serialization of the stored-data classes, the user id, unscaled waits and
/// screen-ratio checks.
/// </summary>
public static class CommonMethods
{
	const string USER_ID_KEY = "USER_ID";

	/// <summary>Aspect (long side / short side) of the layout as authored.</summary>
	const float PANORAMIC_RATIO = 16f / 9f;

	/// <summary>Aspect of the squared layout (tablets).</summary>
	const float SQUARED_RATIO = 4f / 3f;

	#region Serialization
	/// <summary>
	/// BinaryFormatter bytes of a [Serializable] object; the ISerializable stored-data classes
	/// write their own entries.
	/// </summary>
	public static byte[] SerializeToBytes<T>(T o)
	{
		using (MemoryStream stream = new MemoryStream())
		{
			new BinaryFormatter().Serialize(stream, o);
			return stream.ToArray();
		}
	}

	public static T DeserializeFromBytes<T>(byte[] bytes)
	{
		using (MemoryStream stream = new MemoryStream(bytes))
		{
			return (T)new BinaryFormatter().Deserialize(stream);
		}
	}

	/// <summary>
	/// Base64, so the bytes can be kept as a PlayerPrefs string.
	/// </summary>
	public static string BytesToString(byte[] bytes)
	{
		return Convert.ToBase64String(bytes);
	}

	public static byte[] StringToBytes(string s)
	{
		return Convert.FromBase64String(s);
	}
	#endregion

	/// <summary>
	/// A new id on the first call, kept in PlayerPrefs and returned unchanged afterwards.
	/// </summary>
	public static string GetUserID()
	{
		if (!PlayerPrefs.HasKey(USER_ID_KEY))
		{
			PlayerPrefs.SetString(USER_ID_KEY, Guid.NewGuid().ToString());
		}
		return PlayerPrefs.GetString(USER_ID_KEY);
	}

	/// <summary>
	/// Waits in unscaled time, so a paused or slowed game does not stretch the wait.
	/// </summary>
	public static IEnumerator WaitForUnscaledSeconds(float seconds)
	{
		float waited = 0f;
		while (waited < seconds)
		{
			yield return null;
			waited += Time.unscaledDeltaTime;
		}
	}

	#region Screen ratio
	/// <summary>
	/// 0 on a 16:9 screen (the layout as authored), 1 on a 4:3 one; not clamped, so taller
	/// screens give a negative factor (2:1 gives -0.5) and squarer ones more than 1.
	/// </summary>
	public static float GetRatioFactor()
	{
		return (PANORAMIC_RATIO - GetScreenRatio()) / (PANORAMIC_RATIO - SQUARED_RATIO);
	}

	/// <summary>
	/// True on screens about 2:1 or taller (18:9 and up), whatever the orientation.
	/// </summary>
	public static bool Is2_1Ratio()
	{
		return GetScreenRatio() >= 1.95f;
	}

	static float GetScreenRatio()
	{
		float longSide = Mathf.Max(Screen.width, Screen.height);
		float shortSide = Mathf.Min(Screen.width, Screen.height);
		return longSide / shortSide;
	}
	#endregion

	public static void SetAlphaToImage(Image image, float alpha)
	{
		image.color = image.color.ChangeA(alpha);
	}
}
