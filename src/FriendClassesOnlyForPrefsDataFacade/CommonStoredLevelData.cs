/*
 * Holds saved puzzle progress. A BundleStoredData groups the LevelStoredData entries of one pack
 * and bundle, and each level keeps an ID and a solution stored as a list of Vector2 points. Both
 * types use .NET ISerializable: they set defaults through InitVarWithDefault, then read the
 * stream's entries by name and pass any name they do not recognise to StoreUnknownData. A bundle
 * keeps its levels both as a list and as a cached byte array. RefreshSerialized rebuilds that
 * cache from the list, and Refresh also writes it to PlayerPrefs under a key built from the pack
 * and bundle IDs.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Runtime.Serialization;
using System.Linq;

namespace FriendClassesOnlyForPrefsDataFacade
{
    #region LevelData
	[Serializable]
	public class BundleStoredData : UnknownDataStorage, ISerializable
	{
		AntiHackInt bundleId;
		AntiHackInt packId;

		/// <summary>
		/// Cached bytes of levels. GetObjectData writes this cache, not the list, so after changing
		/// levels directly call RefreshSerialized or Refresh before serializing.
		/// </summary>
		byte[] levelsDataSerialized;
		public List<LevelStoredData> levels;

		public BundleStoredData(int prefsBundleID, int prefsPackID, List<LevelStoredData> levels)
		{
			bundleId = new AntiHackInt();
			packId = new AntiHackInt();

			BundleID = prefsBundleID;
			PackID = prefsPackID;
			this.levels = levels;
			RefreshSerialized();
		}

		public BundleStoredData (SerializationInfo info, StreamingContext context)
		{
			// Defaults come first so that any entry absent from the stream keeps its default
			// value.
			InitVarWithDefault();
			RestartUnknownData();
			foreach (SerializationEntry se in info)
			{
				switch (se.Name)
				{
					// Convert.ToInt32 accepts the byte that GetObjectData writes for these IDs.
					case "BUNDLE_ID":  BundleID = Convert.ToInt32(se.Value); break;
					case "PACK_ID": PackID = Convert.ToInt32(se.Value); break;

					case "LEVELS":
						levelsDataSerialized = se.Value as byte[]; 
						levels = CommonMethods.DeserializeFromBytes<LevelStoredData[]>(levelsDataSerialized).ToList();
					break;
						
					default: StoreUnknownData(se);Debug.LogWarning(this.GetType().Name +" Variable doesnt exists " + se.Name + " , " + se.Value); break;
				}
			}
		}

		#region Getters&Setters
		public int BundleID
		{
			get
			{
				return bundleId.p_value;
			}
			set
			{
				bundleId.p_value = value;
			}
		}

		public int PackID
		{
			get
			{
				return packId.p_value;
			}
			set
			{
				packId.p_value = value;
			}
		}
		#endregion

		#region ServiceFunctions
		public void LoadFromPrefs()
		{
			// When the key is missing, both levels and the cache are left as they were.
			if (PlayerPrefs.HasKey(PREFS_IDENTIFICATOR))
			{
				levelsDataSerialized = CommonMethods.StringToBytes(PlayerPrefs.GetString(PREFS_IDENTIFICATOR));
				levels = CommonMethods.DeserializeFromBytes<LevelStoredData[]>(levelsDataSerialized).ToList();
			}
		}

		public void Add(LevelStoredData newData)
		{
			levels.Add(newData);
			Refresh();
		}

		public void Refresh()
		{
			RefreshSerialized();
			PlayerPrefs.SetString(PREFS_IDENTIFICATOR, CommonMethods.BytesToString(levelsDataSerialized));
		}

		/// <summary>
		/// Refresh without the PlayerPrefs write, for bundles that are not this device's.
		/// </summary>
		public void RefreshSerialized()
		{
			levelsDataSerialized = CommonMethods.SerializeToBytes(levels.ToArray());
		}
		#endregion

		#region ISerialize
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// The byte cast keeps only the low 8 bits, so IDs come back unchanged only within
			// 0–255; 300 would be stored as 44.
			info.AddValue("BUNDLE_ID", (byte)BundleID, typeof(byte));
			info.AddValue("PACK_ID", (byte)PackID, typeof(byte));
			info.AddValue("LEVELS", levelsDataSerialized, typeof(byte[]));
			SaveUnknownData(info);
		}
		#endregion

		void InitVarWithDefault()
		{
			bundleId = new AntiHackInt();
			BundleID = 0;
			packId = new AntiHackInt();
			PackID = 0;
			levels = new List<LevelStoredData>();

			levelsDataSerialized = CommonMethods.SerializeToBytes(levels.ToArray());
		}

		string PREFS_IDENTIFICATOR
		{
			get 
			{
				// Pack 2 and bundle 5 give the key "2_5_BUNDLE", so changing either ID changes
				// where Refresh and LoadFromPrefs look.
				return string.Format("{0}_{1}_BUNDLE", PackID, BundleID);
			}
		}
	}
	#endregion

	#region LevelsStored
	[Serializable]
	public class LevelStoredData : UnknownDataStorage, ISerializable
	{
		AntiHackInt id;
		public List<Vector2> solution;

		public LevelStoredData (int ID, List<Vector2> solution)
		{
			id = new AntiHackInt();
			this.ID = ID;
			this.solution = solution;
		}

		public LevelStoredData (SerializationInfo info, StreamingContext context)
		{
			InitVarWithDefault();
			RestartUnknownData();
			foreach (SerializationEntry se in info)
			{
				switch (se.Name)
				{
					case "ID":  ID = Convert.ToInt32(se.Value); break;
					case "SOLUTION": solution = DeserializeSolution(se.Value as byte[]); break;

					default: StoreUnknownData(se);Debug.LogWarning(this.GetType().Name +" Variable doesnt exists " + se.Name + " , " + se.Value); break;
				}
			}
		}

		#region Getters&Setters
		public int ID
		{
			get 
			{
				return id.p_value;
			}
			set 
			{
				id.p_value = value;
			}
		}


		#endregion

		#region ISerialize
		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			// Same byte cast as the bundle IDs, so the ID comes back unchanged only within 0–255.
			info.AddValue("ID", (byte)ID, typeof(byte));
			info.AddValue("SOLUTION", SerializeSolution().ToArray(), typeof(byte[]));
			SaveUnknownData(info);
		}
		#endregion

		void InitVarWithDefault()
		{
			id = new AntiHackInt();
			ID = 0;

			solution = new List<Vector2>();
		}

		/// <summary>
		/// Each point becomes two bytes, x then y, each cast from float; the point (3, 7) gives
		/// bytes 3 and 7, and any fraction is dropped.
		/// </summary>
		List<byte> SerializeSolution()
		{
			List<byte> res = new List<byte>();
			foreach (var elem in solution)
			{
				res.Add((byte)elem.x);
				res.Add((byte)elem.y);
			}
			return res;
		}

		/// <summary>
		/// Also replaces the solution field as a side effect. Bytes are read in pairs. An
		/// odd-length array such as 3, 7, 5 throws when it reaches the missing partner, and a null
		/// array throws at once; either case logs an error and returns null.
		/// </summary>
		List<Vector2> DeserializeSolution(byte[] serializedSolution)
		{
			solution = new List<Vector2>();
			try
			{
				for (int i = 0; i < serializedSolution.Length; i += 2)
				{
					solution.Add(new Vector2(Convert.ToInt32(serializedSolution[i]), Convert.ToInt32(serializedSolution[i + 1])));
				}
			}
			catch (Exception)
			{
				solution = null;
				Debug.LogError("Solution deserialization error!");
			}
			return solution;
		}
	}
	#endregion
}
