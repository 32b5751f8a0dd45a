/*
 * Wraps a JSON object that collects analytics events along with identifying fields and experiment
 * variant assignments. A pack is either built fresh for the current user and session, reading the
 * experiment singletons at that moment, or rebuilt from previously saved JSON text. CreateEvent
 * appends a new event to the pack's events array and returns it, and callers fill the event after
 * it is already in the tree. GetJSON serializes the whole tree, and that text is what gets stored
 * and later reparsed.
 */
using UnityEngine;
using SimpleJSON;
using System;

namespace SelbeDor.MicroAnalytics
{
    class EventsPack
    {
        /// <summary>
        /// The parsing constructor keeps this empty object when JSONNode.Parse returns null, so
        /// rootNode is never null.
        /// </summary>
        JSONNode rootNode = new JSONClass();

        static string USER_ID_KEYWORD = "userId";
        static string OS_KEYWORD = "operatingSystem";
        static string GAME_ID_KEYWORD = "gameId";
        static string APP_VERSION_KEYWORD = "appVersion";
        static string SESSION_ID = "sessionId";
        static string GUID_KEYWORD = "eventPackId";
        static string EVENTS_PACK_KEYWORD = "eventPack";
        static string EVENTS_KEYWORD = "events";
        static string VARIANTS_KEYWORD = "variants";

        static string MONETIZATION_VARIANT_ID = "monetizationVariantId";

        static string LEVELS_VARIANT_ID = "levelsVariantId";
        static string LEVELS_AUTO_VARIANT = "levelsAutoVariant";

        static string LEVELS_COMBO_VARIANT_ID = "levelsComboVariantId";

        static string FUEL_MODE_ENABLED = "fuelModeEnabled";
        static string FUEL_VARIANT_ID = "fuelVariantId";
        static string FUEL_EXPERIMENT_INTERSTITIALS_ON = "fuelExperimentInterstitialsOn";

        static string LEVELS_SKIP_ENABLED = "levelsSkipEnabled";

        public EventsPack(string jsonData)
        {
            JSONNode node = JSONNode.Parse(jsonData);
            if (node != null)
            {
                rootNode = node;
            }
        }

        public EventsPack(string userId, string gameId, string appVersion, string sessionId)
        {
            rootNode[USER_ID_KEYWORD] = userId;
            rootNode[GAME_ID_KEYWORD] = gameId;
            rootNode[APP_VERSION_KEYWORD] = appVersion;
            rootNode[SESSION_ID] = sessionId;
            // Each new pack gets its own random id, so packs from the same session can still be
            // told apart.
            rootNode[GUID_KEYWORD] = Guid.NewGuid().ToString();
            // Indexing through missing keys on the root builds the eventPack object and its nested
            // variants object as values are assigned.
            rootNode[EVENTS_PACK_KEYWORD][OS_KEYWORD] = "Android";
            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][MONETIZATION_VARIANT_ID] = MonetizationExperiments.VariantId;

            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][LEVELS_VARIANT_ID] = Singleton<LevelsExperiments>.Instance.Variation.ToString();

            // The auto variant field is written only for the Auto levels variation. It holds the
            // balanced variation name, or NOT_AUTOBALANCED if balancing has not happened yet.
            if (Singleton<LevelsExperiments>.Instance.Variation == LevelsExperimentValue.Auto)
            {
                if (DeviceStoredData.WasAutoBalanced)
                {
                    rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][LEVELS_AUTO_VARIANT] = ((LevelsExperimentValue) Singleton<LevelsExperiments>.Instance.AutoLevelsVariation).ToString();
                }
                else
                {
                    rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][LEVELS_AUTO_VARIANT] = "NOT_AUTOBALANCED";
                }
            }

            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][LEVELS_COMBO_VARIANT_ID] = Singleton<ComboLevelsExperiment>.Instance.Variation.ToString();

            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][LEVELS_SKIP_ENABLED] = DeviceStoredData.IsLevelsSkipExpEnable.ToString();

            rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][FUEL_MODE_ENABLED] = FuelExperiments.IsOn.ToString();
            // The fuel variant and interstitials flags are written only while fuel mode is on, so
            // packs with it off carry just the enabled flag.
            if (FuelExperiments.IsOn)
            {
                rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][FUEL_VARIANT_ID] = FuelExperiments.VariantId.ToString();
                rootNode[EVENTS_PACK_KEYWORD][VARIANTS_KEYWORD][FUEL_EXPERIMENT_INTERSTITIALS_ON] = FuelExperiments.InterstitialsOn.ToString();
            }
        }

        public string UserID
        {
            get
            {
                return rootNode[USER_ID_KEYWORD];
            }
        }

        public string GameId
        {
            get
            {
                return rootNode[GAME_ID_KEYWORD];
            }
        }

        public string AppVersion
        {
            get
            {
                return rootNode[APP_VERSION_KEYWORD];
            }
        }
        
        public string SessionId
        {
            get
            {
                return rootNode[SESSION_ID];
            }
        }

        public string GetJSON()
        {
            return rootNode.ToString();
        }

        public JSONNode GetRoot()
        {
            return rootNode;
        }

        public int Length
        {
            get
            {
                // Counts the entries under eventPack.events; MicroAnalytics treats a count of zero
                // as an empty pack and skips or drops it.
                return rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Count;
            }
        }

        public Event CreateEvent()
        {
            // The event is appended first and the same object is returned, which MicroAnalytics
            // then fills with its fields.
            Event newEvent = new Event();
            rootNode[EVENTS_PACK_KEYWORD][EVENTS_KEYWORD].AsArray.Add(newEvent);
            return newEvent;         
        }
    }
}
