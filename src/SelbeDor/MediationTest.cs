/*
 * Defines a tree of analytics event names for ad mediation, where MediationTest is the category,
 * each nested action class groups one ad network and ad format, and each label class nested under
 * an action exposes a static LogEvent. Callers never pass the names. Each LogEvent supplies
 * CategoryName and ActionName itself, and for most labels the label class name selects which event
 * is sent. The HeyZap labels only call the inherited LogEvent. The IronSource_ and UnityAds_
 * labels then repeat the same event through MicroAnalytics.MicroAnalytics.LogEvent. Labels that
 * take a float convert it to int first, and FetchFailed-style labels build their label text from a
 * counter.
 */
using SelbeDor.MicroAnalytics;

namespace SelbeDor {
	/// <summary>
	/// Root category for every action below. Each nested type passes itself as the generic argument
	/// of its CA base, so every action and label is its own closed generic type.
	/// </summary>
	public class MediationTest : CA.AnalyticsCategory<MediationTest> {
		public MediationTest() {}

		/// <summary>
		/// Action for HeyZap interstitials. Unlike the IronSource_ and UnityAds_ actions, none of
		/// its labels mirror the event to MicroAnalytics.
		/// </summary>
		public class HeyZapIntersistial : CA.AnalyticsAction<HeyZapIntersistial> {
			public HeyZapIntersistial() {}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				/// <summary>
				/// CategoryName and ActionName are not declared in this class. C# name lookup finds
				/// them in the label's base type or, failing that, in the enclosing action and
				/// category classes.
				/// </summary>
				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}

			public class ShowAd : CA.AnalyticsLabel<ShowAd> {
				public ShowAd() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}

			public class ShowAdFailed : CA.AnalyticsLabel<ShowAdFailed> {
				public ShowAdFailed() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}

			public class Fetched : CA.AnalyticsLabel<Fetched> {
				public Fetched() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}

			/// <summary>
			/// Derives from the non-generic AnalyticsLabelCustom, so the label text is not taken
			/// from the class. It is assembled per call from a fixed prefix and the counter.
			/// </summary>
			public class FetchFailed : CA.AnalyticsLabelCustom {
				public FetchFailed() {}

				/// <summary>
				/// A counter of 3 yields the label "FetchFailed3", and -1 yields "FetchFailed-1".
				/// Renaming this class leaves the emitted label unchanged; only the string literal
				/// decides it.
				/// </summary>
				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
				}
			}

			public class FetchFailedNoInternet : CA.AnalyticsLabelCustom {
				public FetchFailedNoInternet() {}

				/// <summary>
				/// Same pattern with a different prefix: a counter of 2 produces
				/// "FetchFailedNoInternet2", which keeps it apart from the plain FetchFailed
				/// labels.
				/// </summary>
				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
				}
			}
		}

		/// <summary>
		/// Action for HeyZap rewarded video. Most of its labels carry a numeric value, except
		/// FetchFailed, FetchFailedNoInternet and Clicked.
		/// </summary>
		public class HeyZapRewarded : CA.AnalyticsAction<HeyZapRewarded> {
			public HeyZapRewarded() {}

			public class ShowVideo : CA.AnalyticsLabel<ShowVideo> {
				public ShowVideo() {}

				/// <summary>
				/// Convert.ToInt32 rounds to the nearest integer, with ties going to the even one:
				/// 2.7 becomes 3, 2.5 becomes 2 and 3.5 becomes 4. A NaN or a value outside the int
				/// range throws OverflowException before anything is logged.
				/// </summary>
				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
				}
			}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
				}
			}

			public class Loaded : CA.AnalyticsLabel<Loaded> {
				public Loaded() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
				}
			}

			public class FetchFailed : CA.AnalyticsLabelCustom {
				public FetchFailed() {}

				/// <summary>
				/// Same label construction as the interstitial FetchFailed. The two are distinct
				/// types, separated only by the enclosing action.
				/// </summary>
				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
				}
			}

			public class FetchFailedNoInternet : CA.AnalyticsLabelCustom {
				public FetchFailedNoInternet() {}

				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
				}
			}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}
		}

		/// <summary>
		/// Banner action with a single label, Clicked.
		/// </summary>
		public class HeyZapBanner : CA.AnalyticsAction<HeyZapBanner> {
			public HeyZapBanner() {}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
				}
			}
		}

		/// <summary>
		/// Every label under this action logs twice: first through the inherited LogEvent, then
		/// through MicroAnalytics.MicroAnalytics.LogEvent with LabelName added explicitly.
		/// </summary>
		public class IronSource_Interstitial : CA.AnalyticsAction<IronSource_Interstitial> {
			public IronSource_Interstitial() {}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				public static void LogEvent() {
					// The inherited call runs first, so an exception here prevents the
					// MicroAnalytics call below.
					LogEvent(CategoryName, ActionName);
					// The inherited call above receives only category and action, while this one
					// also passes LabelName.
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowAd : CA.AnalyticsLabel<ShowAd> {
				public ShowAd() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowAdFailed : CA.AnalyticsLabel<ShowAdFailed> {
				public ShowAdFailed() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Fetched : CA.AnalyticsLabel<Fetched> {
				public Fetched() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class FetchFailed : CA.AnalyticsLabelCustom {
				public FetchFailed() {}

				/// <summary>
				/// The concatenated label is built twice, once for each sink. Both calls see the
				/// same text because the counter does not change between them.
				/// </summary>
				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter, null);
				}
			}

			public class FetchFailedNoInternet : CA.AnalyticsLabelCustom {
				public FetchFailedNoInternet() {}

				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter, null);
				}
			}
		}

		/// <summary>
		/// Rewarded counterpart of IronSource_Interstitial. The value-carrying labels forward the
		/// rounded integer to both sinks.
		/// </summary>
		public class IronSource_Rewarded : CA.AnalyticsAction<IronSource_Rewarded> {
			public IronSource_Rewarded() {}

			public class ShowVideo : CA.AnalyticsLabel<ShowVideo> {
				public ShowVideo() {}

				public static void LogEvent(float value) {
					// The float is converted separately for each sink. Since the rounding is
					// deterministic, both receive the same integer, for example 9.5 becomes 10 in
					// each.
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					// This MicroAnalytics overload takes the integer between LabelName and the
					// trailing argument, unlike the four-argument form used by labels without a
					// value.
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class ShowFailed : CA.AnalyticsLabel<ShowFailed> {
				public ShowFailed() {}

				/// <summary>
				/// ShowFailed also takes a float and rounds it the same way as ShowVideo.
				/// </summary>
				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class Loaded : CA.AnalyticsLabel<Loaded> {
				public Loaded() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class FetchFailed : CA.AnalyticsLabelCustom {
				public FetchFailed() {}

				public static void LogEvent(int fetchFailedCounter) {
					// FetchFailed labels skip LabelName entirely, so both sinks receive the
					// counter-built string in the label position.
					LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailed" + fetchFailedCounter, null);
				}
			}

			public class FetchFailedNoInternet : CA.AnalyticsLabelCustom {
				public FetchFailedNoInternet() {}

				public static void LogEvent(int fetchFailedCounter) {
					LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, "FetchFailedNoInternet" + fetchFailedCounter, null);
				}
			}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				/// <summary>
				/// Clicked carries no value here even though the sibling labels do. Callers of this
				/// action therefore use two different LogEvent signatures.
				/// </summary>
				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}
		}

		/// <summary>
		/// Banner action whose two labels, AvailableInSession and Clicked, both log to the two
		/// sinks without a value.
		/// </summary>
		public class IronSource_Banner : CA.AnalyticsAction<IronSource_Banner> {
			public IronSource_Banner() {}

			public class AvailableInSession : CA.AnalyticsLabel<AvailableInSession> {
				public AvailableInSession() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Clicked : CA.AnalyticsLabel<Clicked> {
				public Clicked() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}
		}

		/// <summary>
		/// Interstitial action in which every label is parameterless and mirrored to
		/// MicroAnalytics. It adds lifecycle and placement-state labels that the other interstitial
		/// actions lack.
		/// </summary>
		public class UnityAds_Interstitial : CA.AnalyticsAction<UnityAds_Interstitial> {
			public UnityAds_Interstitial() {}

			public class Initialized : CA.AnalyticsLabel<Initialized> {
				public Initialized() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowAd : CA.AnalyticsLabel<ShowAd> {
				public ShowAd() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Fetched : CA.AnalyticsLabel<Fetched> {
				public Fetched() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowAdFailed : CA.AnalyticsLabel<ShowAdFailed> {
				public ShowAdFailed() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			/// <summary>
			/// ShowAdFinished and ShowAdSkipped below record the end state separately from Closed,
			/// so a single ad can produce more than one of these events.
			/// </summary>
			public class ShowAdFinished : CA.AnalyticsLabel<ShowAdFinished> {
				public ShowAdFinished() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowAdSkipped : CA.AnalyticsLabel<ShowAdSkipped> {
				public ShowAdSkipped() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			/// <summary>
			/// The four Placement_ labels record placement state in the same parameterless,
			/// two-sink way as the other labels here.
			/// </summary>
			public class Placement_Disabled : CA.AnalyticsLabel<Placement_Disabled> {
				public Placement_Disabled() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_NoFill : CA.AnalyticsLabel<Placement_NoFill> {
				public Placement_NoFill() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_NotAvailable : CA.AnalyticsLabel<Placement_NotAvailable> {
				public Placement_NotAvailable() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_Ready : CA.AnalyticsLabel<Placement_Ready> {
				public Placement_Ready() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}
		}

		/// <summary>
		/// Rewarded action that mixes signatures. Initialized, Loaded and the Placement_ labels
		/// take no value, while the show and close labels take a float.
		/// </summary>
		public class UnityAds_Rewarded : CA.AnalyticsAction<UnityAds_Rewarded> {
			public UnityAds_Rewarded() {}

			public class Initialized : CA.AnalyticsLabel<Initialized> {
				public Initialized() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class ShowVideo : CA.AnalyticsLabel<ShowVideo> {
				public ShowVideo() {}

				/// <summary>
				/// Same rounding as the other rewarded labels: 0.4 logs 0 and 0.5 also logs 0
				/// because the tie goes to even.
				/// </summary>
				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class ShowFailed : CA.AnalyticsLabel<ShowFailed> {
				public ShowFailed() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			/// <summary>
			/// ShowFinished and ShowSkipped take a float like ShowVideo. Under
			/// UnityAds_Interstitial the corresponding labels take no value.
			/// </summary>
			public class ShowFinished : CA.AnalyticsLabel<ShowFinished> {
				public ShowFinished() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class ShowSkipped : CA.AnalyticsLabel<ShowSkipped> {
				public ShowSkipped() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			public class Closed : CA.AnalyticsLabel<Closed> {
				public Closed() {}

				public static void LogEvent(float value) {
					LogEvent(CategoryName, ActionName, System.Convert.ToInt32(value));
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, System.Convert.ToInt32(value), null);
				}
			}

			/// <summary>
			/// Unlike Loaded under HeyZapRewarded and IronSource_Rewarded, this Loaded takes no
			/// value. Calls written for those actions will not compile against this one.
			/// </summary>
			public class Loaded : CA.AnalyticsLabel<Loaded> {
				public Loaded() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_Disabled : CA.AnalyticsLabel<Placement_Disabled> {
				public Placement_Disabled() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_NoFill : CA.AnalyticsLabel<Placement_NoFill> {
				public Placement_NoFill() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			public class Placement_NotAvailable : CA.AnalyticsLabel<Placement_NotAvailable> {
				public Placement_NotAvailable() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}

			/// <summary>
			/// Last placement-state label. Like its siblings it logs the category and action to the
			/// inherited sink and adds LabelName for MicroAnalytics.
			/// </summary>
			public class Placement_Ready : CA.AnalyticsLabel<Placement_Ready> {
				public Placement_Ready() {}

				public static void LogEvent() {
					LogEvent(CategoryName, ActionName);
					MicroAnalytics.MicroAnalytics.LogEvent(CategoryName, ActionName, LabelName, null);
				}
			}
		}
	}
}
