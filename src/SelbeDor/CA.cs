/*
 * Sends Google Analytics v4 events, each tagged with the experiment key and container version from
 * GTMParameters. Awake stores the GoogleAnalyticsV4 component of this GameObject in a static
 * field, and every static LogEvent, LogTransaction, StartSession and DispatchHits call uses that
 * field, so this component must have woken before any of them runs. The generic nested classes
 * turn a type argument's name into category, action, transaction, affiliation or label text. The
 * bucket classes format a numeric value into a range label. Every LogEvent also echoes what it
 * sends to the Unity log, prefixed with DEBUG_STRING.
 */
using System;
using static SelbeDor.MediationTest;
using UnityEngine;
namespace SelbeDor
{
	public class CA : MonoBehaviour
	{
		public static string DEBUG_STRING = "AnalyticsDebug. ";
		private static GoogleAnalyticsV4 googleAnalyticsV4;

		private void Awake() {
			googleAnalyticsV4 = GetComponent<GoogleAnalyticsV4>();
		}

		public class AnalyticsBuilder
		{
			/// <summary>
			/// Read from GTMParameters on the first buildEvent and reused as long as both are
			/// non-null.
			/// </summary>
			private static string experimentKey;
			private static string containerVersion;

			/// <summary>
			/// Every event builder starts with custom dimension 1 set to the experiment key and
			/// custom metric 1 set to the container version.
			/// </summary>
			public static EventHitBuilder buildEvent() {
				GetGTMParameters();
				return new EventHitBuilder()
					.SetCustomDimension(1, experimentKey)
					.SetCustomMetric(1, containerVersion);
			}

			static void GetGTMParameters() {
				if (experimentKey == null || containerVersion == null) {
					experimentKey = GTMParameters.ExperimentKey;
					containerVersion = GTMParameters.ContainerVersion.ToString();
				}
			}

		}
		
		/// <summary>
		/// The name is the type argument's name; for example,
		/// AnalyticsCategory&lt;Menu&gt;.CategoryName is "Menu". The Action, Transaction and
		/// Affiliation wrappers below work the same way.
		/// </summary>
		public class AnalyticsCategory<Category> : AnalyticsBuilder
		{
			public AnalyticsCategory() { }

			public static string CategoryName { get { return typeof(Category).Name; } }
		}

		public class AnalyticsAction<Action> : AnalyticsBuilder
		{
			public AnalyticsAction() { }
			
			public static string ActionName { get { return typeof(Action).Name; } }
			
		}

		public class AnalyticsTransaction<Transaction>
		{
			public AnalyticsTransaction() { }
			
			public static string TransactionName { get { return typeof(Transaction).Name; } }
		}

		public class AnalyticsAffiliation<Affiliation>
		{
			public AnalyticsAffiliation() { }
			
			public static string AffiliationName { get { return typeof(Affiliation).Name; } }
		}

		/// <summary>
		/// Zero-pads values below 10: 7 becomes "07" and 12 stays "12".
		/// </summary>
		public static string GetAnalyticsOrder(int i) {
			if (i < 10)
				return "0" + i.ToString();
			return i.ToString();
		}

		public class AnalyticsLabelIntervals : AnalyticsLabel<AnalyticsLabelIntervals>
		{
			public AnalyticsLabelIntervals() { }
			
			/// <summary>
			/// Labels the one interval that holds value, walking buckets as thresholds in order.
			/// With {10, 20, 50}, 15 gives "Intervals.02.   10 - 19" and 60 keeps the default
			/// "Intervals.03.   50-inf". A value of 3 first gets "Intervals.01.   0 - 9", which the
			/// check after the loop replaces with "Intervals.00.   -inf - 9".
			/// </summary>
			public static void LogEvent(string categoryName, string actionName, int[] buckets, int value, string additionalLabelText = "") {
				int t = 0;
				// The default label reads the last threshold, so an empty buckets array throws
				// IndexOutOfRangeException here.
				string labelName = "Intervals." + GetAnalyticsOrder(buckets.Length) + ".   " + buckets[buckets.Length - 1] + "-inf";
				for (int i = 0; i < buckets.Length; i++) {
					if (value < buckets[i]) {
						int t1 = t;
						int t2 = buckets[i] - 1;
						string t3 = t1 != t2 ? (t1 + " - " + t2) : (t1.ToString());
						labelName = "Intervals." + GetAnalyticsOrder(i + 1) + ".   " + t3;
						break;
					}
					// t carries the previous threshold forward as the next range's lower bound,
					// starting from 0.
					t = buckets[i];
				}
				
				if (value < buckets[0]) {
					labelName = "Intervals." + GetAnalyticsOrder(0) + ".   " + "-inf - " + (buckets[0] - 1);
				}
				
				googleAnalyticsV4.LogEvent(
					AnalyticsBuilder.buildEvent()
						.SetEventCategory(categoryName)
						.SetEventAction(actionName)
						.SetEventLabel(additionalLabelText + labelName)
						.SetEventValue(value)
				);
				
				Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + additionalLabelText + labelName + " : " + value);
			}
		}
		
		public class AnalyticsLabelDistribution : AnalyticsLabel<AnalyticsLabelDistribution>
		{
			public AnalyticsLabelDistribution() { }
			
			/// <summary>
			/// Sends one event for each threshold the value reaches, so a value also counts in
			/// every lower bucket. With {10, 20, 50} and 25, it sends "Distribution.01.   10 - 19"
			/// and "Distribution.02.   20 - 49"; a value under 10 sends nothing.
			/// </summary>
			public static void LogEvent(string categoryName, string actionName, int[] buckets, int value, string additionalLabelText = "") {
				string labelName = string.Empty;
				for (int i = 0; i < buckets.Length; i++) {
					if (value >= buckets[i]) {
						if (i == buckets.Length - 1) {
							labelName = "Distribution." + GetAnalyticsOrder(i + 1) + ".   " + buckets[i] + "-inf";
						} else {
							int t1 = buckets[i];
							int t2 = buckets[i+1] - 1;

							// A range one unit wide prints a single number; for example,
							// thresholds 5 and 6 give "5".
							string t3 = t1 != t2 ? (t1 + " - " + t2) : (t1.ToString());
							
							labelName = "Distribution." + GetAnalyticsOrder(i + 1) + ".   " + t3;
						}
						
						googleAnalyticsV4.LogEvent(
							AnalyticsBuilder.buildEvent()
								.SetEventCategory(categoryName)
								.SetEventAction(actionName)
								.SetEventLabel(additionalLabelText + labelName)
								.SetEventValue(value)
						);

						Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + additionalLabelText + labelName + " : " + value);
					}
				}
			}
		}
		
		public class AnalyticsLabelHistogramWithBuckets : AnalyticsLabel<AnalyticsLabelHistogramWithBuckets>
		{
			public AnalyticsLabelHistogramWithBuckets() { }

			/// <summary>
			/// Sends at most one event, for the range that contains value, then returns. With {10,
			/// 20, 50}, 25 gives "Histogram.02.   20 - 49", 70 gives "Histogram.03.   50-inf", and
			/// 5 sends nothing.
			/// </summary>
			public static void LogEvent(string categoryName, string actionName, int[] buckets, int value, string additionalLabelText = "") {
				string labelName = string.Empty;
				for (int i = 0; i < buckets.Length; i++) {
					if (value >= buckets[i]) {
						if (i == buckets.Length - 1) {
							labelName = "Histogram." + GetAnalyticsOrder(i + 1) + ".   " + buckets[i] + "-inf";
							
							googleAnalyticsV4.LogEvent(
								AnalyticsBuilder.buildEvent()
									.SetEventCategory(categoryName)
									.SetEventAction(actionName)
									.SetEventLabel(additionalLabelText + labelName)
									.SetEventValue(value)
							);
							
							Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + additionalLabelText + labelName + " : " + value);

							return;
						} else {
							int t1 = buckets[i];
							int t2 = buckets[i+1] - 1;
							
							// value >= t1 already holds here, so this check confirms the
							// containing range; otherwise the loop moves on to the next threshold.
							if (value <= t2) {
								string t3 = t1 != t2 ? (t1 + " - " + t2) : (t1.ToString());
							
								labelName = "Histogram." + GetAnalyticsOrder(i + 1) + ".   " + t3;
								
								googleAnalyticsV4.LogEvent(
									AnalyticsBuilder.buildEvent()
										.SetEventCategory(categoryName)
										.SetEventAction(actionName)
										.SetEventLabel(additionalLabelText + labelName)
										.SetEventValue(value)
								);
								
								Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + additionalLabelText + labelName + " : " + value);

								return;
							}
						}
					}
				}
			}
		}

		public class AnalyticsLabelHistogram : AnalyticsLabel<AnalyticsLabelHistogram>
		{
			public AnalyticsLabelHistogram() { }
			
			/// <summary>
			/// Uses fixed-width buckets counted from 0. With bucketLength 10 and value 37, t1 is
			/// 30, t2 is 39 and the label is "Histogram.03.   30 - 39". A bucketLength of 0 throws
			/// DivideByZeroException in the integer division.
			/// </summary>
			public static void LogEvent(string categoryName, string actionName, int bucketLength, int value, string additionalLabelText = "") {
				if (value < 0) {
					Debug.LogError("AnalyticsLabelHistogram negative value");
					return;
				}

				int t1 = value / bucketLength * bucketLength;
				int t2 = (value / bucketLength + 1) * bucketLength - 1;

				string t3 = t1 != t2 ? (t1 + " - " + t2) : (t1.ToString());

				string labelName = "Histogram." + GetAnalyticsOrder(value/bucketLength) + ".   " + t3;
				
				googleAnalyticsV4.LogEvent(
					AnalyticsBuilder.buildEvent()
						.SetEventCategory(categoryName)
						.SetEventAction(actionName)
						.SetEventLabel(additionalLabelText + labelName)
						.SetEventValue(value)
				);
				
				Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + additionalLabelText + labelName + " : " + value);
			}
		}
		
		/// <summary>
		/// The label text is the type argument's name. The bucket classes above pass themselves as
		/// that argument, so their inherited three-argument LogEvent uses the class name as the
		/// label.
		/// </summary>
		public class AnalyticsLabel<Label> : AnalyticsBuilder
		{
			public AnalyticsLabel() { }
			
			public static string LabelName { get { return typeof(Label).Name; } }

			public static void LogEvent(string categoryName, string actionName, int value) {
				
				
				string labelName = LabelName;
				
				Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + labelName + " : " + value);

				googleAnalyticsV4.LogEvent(
					AnalyticsBuilder.buildEvent()
						.SetEventCategory(categoryName)
						.SetEventAction(actionName)
						.SetEventLabel(labelName)
						.SetEventValue(value)
				);
			}
			
			/// <summary>
			/// Sends the event with value 0.
			/// </summary>
			public static void LogEvent(string categoryName, string actionName) {
				LogEvent(categoryName, actionName, 0);
			}
		}
		
		/// <summary>
		/// Takes the label as a string instead of from a type name.
		/// </summary>
		public class AnalyticsLabelCustom : AnalyticsBuilder
		{
			public AnalyticsLabelCustom() { }

			public static void LogEvent(string categoryName, string actionName, string labelName, int value) {
				
				Debug.Log(DEBUG_STRING + categoryName + " : " + actionName + ":" + labelName + " : " + value);

				googleAnalyticsV4.LogEvent(
					AnalyticsBuilder.buildEvent()
						.SetEventCategory(categoryName)
						.SetEventAction(actionName)
						.SetEventLabel(labelName)
						.SetEventValue(value)
				);
			}
			
			public static void LogEvent(string categoryName, string actionName, string labelName) {
				LogEvent(categoryName, actionName, labelName, 0);
			}
		}

		public class AnalyticsLabelCustomWithTransaction : AnalyticsLabelCustom
		{
			public AnalyticsLabelCustomWithTransaction() { }

			/// <summary>
			/// Sends an item hit, then a transaction hit, both with the same transactionID.
			/// Quantity is 1, price serves as both the item price and the transaction revenue, and
			/// the two amounts after it are 0. Nothing is echoed to the Unity log.
			/// </summary>
			public static void LogTransaction(
				string transactionID,
				string IAPname,
				string SKU,
				string categoryName,
				string affilationName,
				float price,
				string currencyCode
			) {
				googleAnalyticsV4.LogItem (
					transactionID,
					IAPname,
					SKU,
					categoryName,
					price,
					1,
					currencyCode
				);
				googleAnalyticsV4.LogTransaction(
					transactionID,
					affilationName,
					price,
					0,
					0,
					currencyCode
				);
			}
		}

		/// <summary>
		/// StartSession and DispatchHits pass straight through to the cached GoogleAnalyticsV4
		/// component.
		/// </summary>
		public static void StartSession() {
			googleAnalyticsV4.StartSession();
		}

		public static void DispatchHits() {
			googleAnalyticsV4.DispatchHits();
		}
	}
}
