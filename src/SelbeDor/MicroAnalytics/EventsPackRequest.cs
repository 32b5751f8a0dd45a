/*
 * Adds a UTC send timestamp, with seven fractional-second digits and invariant culture, to an
 * events pack's JSON for upload.
 */
using UnityEngine;
using SimpleJSON;
using System;

namespace SelbeDor.MicroAnalytics
{
    class EventsPackRequest
    {
        JSONNode rootNode = new JSONClass();

        static string SENT_TIME_KEYWORD = "sentTime";

        static string EVENTS_PACK_KEYWORD = "eventPack";

        public EventsPackRequest(EventsPack eventsPack)
        {
            // Holds the pack's own root node, not a copy, so the sentTime field is also written
            // into the EventsPack itself.
            rootNode = eventsPack.GetRoot();
            rootNode[SENT_TIME_KEYWORD] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture);

        }

        public string GetJSON()
        {
            return rootNode.ToString();
        }
    }
}
