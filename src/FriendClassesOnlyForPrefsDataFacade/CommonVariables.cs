/*
 * Keeps the player's persistent counters and flags, each inside an AntiHackInt or AntiHackString
 * that is read and written through p_value. These cover hints, fuel, purchased IAP IDs, experiment
 * variants and timestamps stored as strings. An instance comes either from Create, which fills in
 * defaults, or from the ISerializable constructor, which fills the same defaults and then
 * overwrites them with each named entry; GetObjectData writes the matching names back. The three
 * boolean flags are stored as an integer that equals a per-instance random control number when
 * true and 0 when false. Fuel experiment settings are packed into one semicolon-separated string.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Runtime.Serialization;
using UnityEngine;
using System.Linq;

namespace FriendClassesOnlyForPrefsDataFacade
{
	[Serializable]
	public class CommonVariables : UnknownDataStorage, ISerializable
	{
		AntiHackString nextTVFreeHintsTime;
		AntiHackString nextDailyHintsTime;
		AntiHackInt levelsCompletedOnDailyHint;
		AntiHackInt hints;
		List<AntiHackInt> iaps;
		AntiHackInt wasOpenedOnTV;
		/// <summary>
		/// Drawn from 2 to 9999998 once per instance. WasOpenedOnTV reads true only while the
		/// stored int equals this number, so the raw stored int differs between instances even when
		/// the flag is the same.
		/// </summary>
		int wasOpenedOnTVControl = new System.Random().Next(2, 9999999);

		AntiHackInt freeHints;

		AntiHackInt interstitialCharges;

		AntiHackInt fuel;
		AntiHackString lastTimeFuelRecharged;

		AntiHackInt selectedLevelsVariant;
		AntiHackInt selectedLevelsComboVariant;
		AntiHackInt autoLevelsVariant;
		AntiHackInt hadDifficultyExp;
		AntiHackInt hadLevelsComboVariant;
		AntiHackString fuelExperimentData;

		int hadDifficultyExpControl = new System.Random().Next(2, 9999999);
		int hadLevelsComboVariantControl = new System.Random().Next(2, 9999999);

		
		/// <summary>
		/// Leaves every wrapper field null. Create runs InitVarWithDefault right after it, and any
		/// other caller must do the same before touching a property.
		/// </summary>
		[Obsolete]
		public CommonVariables() 
		{

		}
	
		public CommonVariables(SerializationInfo info, StreamingContext context) 
		{
			// Defaults first so that missing entries keep them; this also gives ReadIAPs an empty
			// list to add to.
			InitVarWithDefault();
			RestartUnknownData();
			int i = 0;
			foreach (SerializationEntry se in info)
			{
				i++;
				switch (se.Name)
				{
					case "IAPS":		     		  ReadIAPs(se.Value); break;
					// The unboxing cast needs exactly a boxed int, which is what GetObjectData
					// writes under these names.
					case "HINTS": 	     		  Hints = (int)se.Value; break;

					case "FREE_HINTS":     		  FreeHints = (int)se.Value; break;

					case "INTERSTITIAL_CHARGES":    InterstitialCharges = (int)se.Value;break;

					
					// Booleans are read back through their text, so a stored true arrives as
					// "True" and parses; the setter then re-encodes it with this instance's
					// control number.
					case "WAS_OPENED_ON_TV":     	  WasOpenedOnTV =  bool.Parse(se.Value.ToString()); break;
					case "NEXT_TV_FREE_HINTS_TIME": NextTVFreeHintsTime = se.Value.ToString(); break;
					case "NEXT_DAILY_HINTS_TIME":   NextDailyHintsTime = se.Value.ToString(); break;
					case "LEVELS_COMPLETED_ON_DAILY_HINT": LevelsCompletedOnDailyHint = (int)se.Value; break;


					case "FUEL":                        Fuel = (int)se.Value; break;
					case "LAST_TIME_FUEL_RECHARGED":    LastTimeFuelRecharged = se.Value.ToString(); break;



					case "SELECTED_LEVELS_VARIANT":          SelectedLevelsVariant = (int)se.Value; break;
					case "SELECTED_LEVELS_COMBO_VARIANT":	   SelectedLevelsComboVariant = (int)se.Value; break;
					case "AUTO_LEVELS_VARIANT":			   AutoLevelsVariant = (int)se.Value; break;

					case "HAD_DIFFICULTY_EXP":			   HadDifficultyExp = bool.Parse(se.Value.ToString());break;
					case "HAD_LEVELS_COMBO_EXP":			   HadLevelsComboVariant = bool.Parse(se.Value.ToString()); break;

					// Assigned straight to the wrapper because there is no property for it; the
					// string is only parsed when GetFuelExperimentData is called.
					case "FUEL_EXPERIMENT_DATA":			   fuelExperimentData.p_value = se.Value.ToString();break;

					default: StoreUnknownData(se);Debug.LogWarning(this.GetType().Name +" Variable doesnt exists " + se.Name + " , " + se.Value); break;
				}
			}
		}
		#region Getters&Setters

		public int Hints
		{
			get 
			{
				return hints.p_value;
			}
			set 
			{
				hints.p_value = value;
			}
		}

		public int FreeHints
		{
			get 
			{
				return freeHints.p_value;
			}
			set 
			{
				freeHints.p_value = value;
			}
		}

		public int InterstitialCharges
		{
			get 
			{
				return interstitialCharges.p_value;
			}
			set 
			{
				interstitialCharges.p_value = value;
			}
		}

		/// <summary>
		/// With control 4821, setting true stores 4821 and setting false stores 0; any other stored
		/// value reads as false.
		/// </summary>
		public bool WasOpenedOnTV
		{
			get 
			{
				return wasOpenedOnTV.p_value == wasOpenedOnTVControl;
			}
			set 
			{
				wasOpenedOnTV.p_value = value ? wasOpenedOnTVControl : 0;
			}
		}

		public string NextTVFreeHintsTime
		{
			get 
			{
				return nextTVFreeHintsTime.p_value;
			}
			set 
			{
				nextTVFreeHintsTime.p_value = value;
			}
		}

		public string NextDailyHintsTime
		{
			get 
			{
				return nextDailyHintsTime.p_value;
			}
			set 
			{
				nextDailyHintsTime.p_value = value;
			}
		}

		public int LevelsCompletedOnDailyHint
		{
			get 
			{
				return levelsCompletedOnDailyHint.p_value;
			}
			set 
			{
				levelsCompletedOnDailyHint.p_value = value;
			}
		}

		public int Fuel
		{
			get
			{
				return fuel.p_value;
			}
			set
			{
				fuel.p_value = value;
			}
		}

		public string LastTimeFuelRecharged
		{
			get
			{
				return lastTimeFuelRecharged.p_value;
			}
			set
			{
				lastTimeFuelRecharged.p_value = value;
			}
		}

		public int SelectedLevelsVariant
		{
			get
			{
				return selectedLevelsVariant.p_value;
			}
			set
			{
				selectedLevelsVariant.p_value = value;
			}
		}

		public int SelectedLevelsComboVariant
		{
			get
			{
				return selectedLevelsComboVariant.p_value;
			}
			set
			{
				selectedLevelsComboVariant.p_value = value;
			}
		}

		public int AutoLevelsVariant
		{
			get
			{
				return autoLevelsVariant.p_value;
			}
			set
			{
				autoLevelsVariant.p_value = value;
			}
		}

		public bool HadDifficultyExp
		{
			get
			{
				return hadDifficultyExp.p_value == hadDifficultyExpControl;
			}
			set
			{
				hadDifficultyExp.p_value = value ? hadDifficultyExpControl : 0;
			}
		}

		public bool HadLevelsComboVariant
		{
			get
			{
				return hadLevelsComboVariant.p_value == hadLevelsComboVariantControl;
			}
			set
			{
				hadLevelsComboVariant.p_value = value ? hadLevelsComboVariantControl : 0;
			}
		}

		#endregion

		/// <summary>
		/// Use this instead of the parameterless constructor, which leaves the fields null.
		/// </summary>
		public static CommonVariables Create()
		{
			CommonVariables res = new CommonVariables();
			res.InitVarWithDefault();
			return res;
		}



		void InitVarWithDefault()
		{
			iaps = new List<AntiHackInt>();

			wasOpenedOnTV = new AntiHackInt();
			WasOpenedOnTV = false;

			hadDifficultyExp = new AntiHackInt();
			HadDifficultyExp = false;

			hadLevelsComboVariant = new AntiHackInt();
			HadLevelsComboVariant = false;

			nextTVFreeHintsTime = new AntiHackString();
			NextTVFreeHintsTime = CommonGetters.StartDate.IndependentFormat();
			
			nextDailyHintsTime = new AntiHackString();
			NextDailyHintsTime = CommonGetters.StartDate.IndependentFormat();

			levelsCompletedOnDailyHint = new AntiHackInt();
			LevelsCompletedOnDailyHint = 0;

			selectedLevelsVariant = new AntiHackInt();
			SelectedLevelsVariant = (int)SelectedLevelsExperiments.Standart;

			autoLevelsVariant = new AntiHackInt();
			AutoLevelsVariant = -1;

			selectedLevelsComboVariant = new AntiHackInt();
			SelectedLevelsComboVariant = 0;

			hints = new AntiHackInt();
			Hints = MonetizationExperiments.HintsOnStart;

			fuel = new AntiHackInt();
			Fuel = 20;

			freeHints = new AntiHackInt();
			FreeHints = 0;

			interstitialCharges = new AntiHackInt();
			InterstitialCharges = 0;

			lastTimeFuelRecharged = new AntiHackString();
			// The fuel recharge time starts at the current UTC time, while both hint times start
			// from CommonGetters.StartDate, all formatted through IndependentFormat.
			LastTimeFuelRecharged = DateTime.UtcNow.IndependentFormat();

			fuelExperimentData = new AntiHackString();
			// "empty" is the value that GetFuelExperimentData turns into null.
			fuelExperimentData.p_value = "empty";
                }



		#region ISerialize

		public void GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue("IAPS", IapsValueToSave().ToArray(), typeof(int[]));

			info.AddValue("HINTS", Hints, typeof(int));

			info.AddValue("FREE_HINTS", FreeHints, typeof(int));

			info.AddValue("INTERSTITIAL_CHARGES", InterstitialCharges, typeof(int));

			// Writes the decoded bool rather than the control-encoded int, because each instance
			// draws a new control number and the raw int would not match after loading.
			info.AddValue("WAS_OPENED_ON_TV", WasOpenedOnTV, typeof(bool));
			info.AddValue("NEXT_TV_FREE_HINTS_TIME", NextTVFreeHintsTime, typeof(string));
			info.AddValue("NEXT_DAILY_HINTS_TIME", NextDailyHintsTime, typeof(string));
			info.AddValue("LEVELS_COMPLETED_ON_DAILY_HINT", LevelsCompletedOnDailyHint, typeof(int));

			info.AddValue("FUEL", Fuel, typeof(int));
			info.AddValue("LAST_TIME_FUEL_RECHARGED", LastTimeFuelRecharged, typeof(string));


			info.AddValue("SELECTED_LEVELS_VARIANT", SelectedLevelsVariant, typeof(int));
			info.AddValue("SELECTED_LEVELS_COMBO_VARIANT", SelectedLevelsComboVariant, typeof(int));
			info.AddValue("AUTO_LEVELS_VARIANT", AutoLevelsVariant, typeof(int));

			info.AddValue("HAD_DIFFICULTY_EXP", HadDifficultyExp, typeof(bool));
			info.AddValue("HAD_LEVELS_COMBO_EXP", HadLevelsComboVariant, typeof(bool));
			info.AddValue("FUEL_EXPERIMENT_DATA", fuelExperimentData.p_value, typeof(string));
			
			SaveUnknownData(info);
		}
		#endregion

		#region Methods
		public bool WasIAPBought(int enumID)
		{
			return iaps.Exists(x => x.p_value == enumID);
		}

		/// <summary>
		/// Returns a new list, so changes to it do not touch the stored purchases.
		/// </summary>
		public List<int> BoughtIAPs()
		{
			return IapsValueToSave();
		}

		public void SetFuelExperimentData(FuelExperimentPrefsData data)
		{
			// Produces isOn;variantID;jsonData;interstitialsOn, for example "True;B;{};False".
			// Bools append as True or False, which bool.Parse reads back.
			StringBuilder builder = new StringBuilder();
			builder.Append(data.isOn).Append(';');
			builder.Append(data.variantID).Append(';');
			builder.Append(data.jsonData).Append(';');
			builder.Append(data.interstitialsOn);
			fuelExperimentData.p_value = builder.ToString();
		}

		public FuelExperimentPrefsData GetFuelExperimentData()
		{
			return GetFuelExperimentData(fuelExperimentData.p_value);
		}
		#endregion

		#region Private
		/// <summary>
		/// Splits on ';' and reads four fields by position. Fewer than four parts, or a first or
		/// fourth field that is not a boolean, throws; the exception is caught and logged, and null
		/// is returned, the same result the "empty" value gives.
		/// </summary>
		FuelExperimentPrefsData GetFuelExperimentData(string stringData)
		{
			if (stringData == "empty")
			{
				return null;
			}

			try
			{
				string[] parts = stringData.Split(';');
				bool isOn = bool.Parse(parts[0]);
				string variant = parts[1];
				string jsonData = parts[2];
				bool interstitialsON = bool.Parse(parts[3]);
				return new FuelExperimentPrefsData(isOn, variant, jsonData, interstitialsON);
			}
			catch (Exception)
			{
				Debug.LogError("fuelExperimentData parsing failed!");
				return null;
			}
		}

		public void BuyIAP(int enumID)
		{
			// Duplicate IDs are ignored, so each ID appears in iaps at most once.
			if (WasIAPBought(enumID) == false)
			{
				AntiHackInt newIap = new AntiHackInt();
				newIap.p_value = enumID;
				iaps.Add(newIap);
			}
		}

		public List<int> IapsValueToSave()
		{
			List<int> res = new List<int>();
			foreach (var iap in iaps)
				res.Add(iap.p_value);
			return res;
		}

		/// <summary>
		/// Goes through BuyIAP so that duplicates in saved data collapse; [3, 3, 7] leaves two
		/// entries, 3 and 7.
		/// </summary>
		public void ReadIAPs(System.Object value)
		{
			List<int> loadedIaps = (value as int[]).ToList();
			foreach (var iap in loadedIaps)
			{
				BuyIAP(iap);
			}
		}

		#endregion
	}
}
