/*
 * Queues analytics events in numbered packs stored in PlayerPrefs. Events go into the current
 * pack, and the whole pack is rewritten to PlayerPrefs after each event. When the send interval
 * passes, a non-empty current pack is closed by starting a new one with the next number. Packs
 * numbered from firstPackId up to, but not including, currentPackId are waiting. An uploader reads
 * them with GetPackToUpload and removes each with ConfirmPackUploaded. Both counters are
 * persisted, so the queue survives restarts.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace SelbeDor.MicroAnalytics
{
    class MicroAnalytics : Singleton<MicroAnalytics>
    {
        [SerializeField]
        bool isDebugMode = false;

        static string FIRST_PACK_ID = "MICROANALYTICS_FIRST_PACK_ID";
        static string CURRENT_PACK_ID = "MICROANALYTICS_CURRENT_PACK_ID";
        static string PACK_CONTENTS_PREFIX = "MICROANALYTICS_PACK_";

        static string USER_ID_KEY = "MICROANALYTICS_USER_ID";

        int firstPackId = 1;
        /// <summary>
        /// Starts at 0 and CreateNewEventsPack increments it before saving, so the first pack
        /// written is number 1, matching the firstPackId default.
        /// </summary>
        int currentPackId = 0;

        int eventsBeforeSavingToDisk = 3;

        EventsPack currentEventsPack;

        DateTime lastTimeEventsSent;

        string userID;
        string gameBundleID;
        string appVersion;
        string sessionID;

        protected override void Awakened()
        {
            firstPackId = PlayerPrefs.GetInt(FIRST_PACK_ID, 1);
            currentPackId = PlayerPrefs.GetInt(CURRENT_PACK_ID, 0);
            gameBundleID = Application.identifier;
            appVersion = Application.version;
            sessionID = Guid.NewGuid().ToString();

            lastTimeEventsSent = DateTime.UtcNow;

            // Debug mode's fixed id is non-empty, so the check below neither generates nor stores
            // an id in that mode.
            userID = isDebugMode ? "TEST_USER" : PlayerPrefs.GetString(USER_ID_KEY, string.Empty);
            if (userID.Equals(string.Empty))
            {
                userID = CommonMethods.GetUserID();
                PlayerPrefs.SetString(USER_ID_KEY, userID);
            }

            CreateNewEventsPack();
        }
        
        void Update()
        {
            // Checked every frame. PushAllEvents leaves an empty pack open, so once the interval
            // has passed this stays true until an event arrives, and the pack is then closed on
            // the next frame.
            if (IsTimeToPushEvents() || currentEventsPack.SessionId != sessionID)
            {
                PushAllEvents();
            }
        }

        bool IsTimeToPushEvents()
        {
            // The send time span is compared in seconds. Example: with a value of 60, a pack
            // opened at t=0 is closed on the first frame at or after t=60 s.
            return (DateTime.UtcNow - lastTimeEventsSent).TotalSeconds >= GTMParameters.MicroAnalyticsSendTimeSpan;
        }

        void CreateNewEventsPack()
        {
            lastTimeEventsSent = DateTime.UtcNow;            
            currentEventsPack = new EventsPack(userID, gameBundleID, appVersion, sessionID);
            // The counter advances before Save, so the old pack keeps its last saved contents
            // under its old number and becomes the newest waiting pack, while the new empty pack
            // is saved under the new number.
            currentPackId++;
            PlayerPrefs.SetInt(CURRENT_PACK_ID, currentPackId);
            Save();
        }
        
        static Event CreateEvent(string category, string action, string label)
        {
            Event ev = Singleton<MicroAnalytics>.Instance.CreateEventImpl();
            ev.Add("category", category);
            ev.Add("action", action);
            ev.Add("label", label);
            return ev;
        }
        
        static Event CreateEvent(string category, string action, string label,
                                 Dictionary<string, object> dictionary)
        {
            Event ev = CreateEvent(category, action, label);
            if (dictionary != null)
            {
                foreach (var entry in dictionary)
                {
                    ev.Add(entry.Key, entry.Value);
                }
            }
            return ev;
        }
        
        static Event CreateEvent(string category, string action, string label, float value,
                                 Dictionary<string, object> dictionary)
        {
            Event ev = CreateEvent(category, action, label, dictionary);
            ev.Add("value", value);
            return ev;
        }
        
        public static void LogEvent(string category, string action, string label,
                                    Dictionary<string, object> dictionary = null)
        {
            CreateEvent(category, action, label, dictionary);
            // Saving after every event keeps events already in the current pack in PlayerPrefs
            // even if the app quits before the pack is closed.
            Singleton<MicroAnalytics>.Instance.Save();
        }
        
        public static void LogEvent(string category, string action, string label, float value,
                                    Dictionary<string, object> dictionary = null)
        {
            CreateEvent(category, action, label, value, dictionary);
            Singleton<MicroAnalytics>.Instance.Save();
        }
        
        public static void PushAllEvents()
        {
            if (Singleton<MicroAnalytics>.Instance.currentEventsPack != null && Singleton<MicroAnalytics>.Instance.currentEventsPack.Length > 0)
            {
                Singleton<MicroAnalytics>.Instance.CreateNewEventsPack();
            }
        }
        
        Event CreateEventImpl()
        {
            return currentEventsPack.CreateEvent();
        }

        public void Save()
        {
           PlayerPrefs.SetString(PACK_CONTENTS_PREFIX + currentPackId, 
                                 currentEventsPack.GetJSON());
         }
        
        public EventsPack GetPackToUpload()
        {
            // Only packs below currentPackId are offered; the pack still being filled is never
            // returned.
            if (firstPackId < currentPackId)
            {
                string jsonEvents = PlayerPrefs.GetString(PACK_CONTENTS_PREFIX + firstPackId, string.Empty);
                EventsPack eventsPack = new EventsPack(jsonEvents);
                // A pack that parses to zero events, including a missing or unparsable entry, is
                // dropped and the queue advances. Null is still returned, so the caller has to
                // call again to reach the next pack.
                if (eventsPack.Length > 0)
                {
                    return eventsPack;
                }
                else
                {
                    firstPackId++;
                    PlayerPrefs.SetInt(FIRST_PACK_ID, firstPackId);
                    PlayerPrefs.DeleteKey(PACK_CONTENTS_PREFIX + (firstPackId - 1));
                    return null;
                }

            }
            else
            {
                return null;
            }
        }

        public int GetNumberOfWaitingPacks()
        {
            // Example: firstPackId 3 and currentPackId 5 gives 2, meaning packs 3 and 4.
            return currentPackId - firstPackId;
        }

        public void ConfirmPackUploaded()
        {
            // The guard keeps a confirm on an empty queue from moving firstPackId past
            // currentPackId.
            if (firstPackId < currentPackId)
            {
                firstPackId++;
                PlayerPrefs.SetInt(FIRST_PACK_ID, firstPackId);
                // Deletes the pack just confirmed, whose number is one below the advanced counter.
                PlayerPrefs.DeleteKey(PACK_CONTENTS_PREFIX + (firstPackId - 1));
            }
        }
    }
}
