/*
 * A JSON analytics event stamped on creation with UTC eventTime; Add stores each value as a string
 * and returns the event for chaining.
 */
using System;
using SimpleJSON;

namespace SelbeDor.MicroAnalytics
{
    class Event : JSONClass
    {
        public Event()
        {
            this["eventTime"] = DateTime.UtcNow.ToString("yyyy-MM-ddTHH:mm:ss.fffffffZ", System.Globalization.CultureInfo.InvariantCulture);
        }

        public Event Add(string key, object value)
        {
            if (value.GetType() == typeof(bool))
            {
                // Lowercase, unlike bool.ToString, which gives "True" or "False".
                this[key] = (bool)value ? "true" : "false";
            }
            else
            {
                this[key] = value.ToString();
            }
            return this;
        }
    }
}
