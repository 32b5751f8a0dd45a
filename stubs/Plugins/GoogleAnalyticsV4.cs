// Stand-in for the Google Analytics v4 plugin (GoogleAnalyticsV4, EventHitBuilder): not its code; hits are recorded in EngineStandIn.PluginRecords.
using System.Collections.Generic;
using System.Globalization;
using EngineStandIn;
using UnityEngine;

public class GoogleAnalyticsV4 : MonoBehaviour
{
    /// <summary>
    /// This stub only records the hit, whereas the plugin sends it to Google Analytics.
    /// </summary>
    public void LogEvent(EventHitBuilder b)
    {
        PluginRecords.Hits.Add(b);
    }

    public void LogItem(string transId, string name, string sku, string category, double price, long quantity, string currencyCode)
    {
        PluginRecords.Calls.Add(string.Format(CultureInfo.InvariantCulture, "GA.LogItem {0} {1} {2} {3} {4} {5} {6}", transId, name, sku, category, price, quantity, currencyCode));
    }

    public void LogTransaction(string transId, string affiliation, double revenue, double tax, double shipping, string currencyCode)
    {
        PluginRecords.Calls.Add(string.Format(CultureInfo.InvariantCulture, "GA.LogTransaction {0} {1} {2} {3} {4} {5}", transId, affiliation, revenue, tax, shipping, currencyCode));
    }

    public void StartSession()
    {
        PluginRecords.Calls.Add("GA.StartSession");
    }

    public void DispatchHits()
    {
        PluginRecords.Calls.Add("GA.DispatchHits");
    }
}

public class EventHitBuilder
{
    public string Category { get; private set; }

    public string Action { get; private set; }

    public string Label { get; private set; }

    public long Value { get; private set; }

    public Dictionary<int, string> CustomDimensions { get; } = new Dictionary<int, string>();

    public Dictionary<int, string> CustomMetrics { get; } = new Dictionary<int, string>();

    public EventHitBuilder SetEventCategory(string s)
    {
        Category = s;
        return this;
    }

    public EventHitBuilder SetEventAction(string s)
    {
        Action = s;
        return this;
    }

    public EventHitBuilder SetEventLabel(string s)
    {
        Label = s;
        return this;
    }

    public EventHitBuilder SetEventValue(long v)
    {
        Value = v;
        return this;
    }

    public EventHitBuilder SetCustomDimension(int i, string v)
    {
        CustomDimensions[i] = v;
        return this;
    }

    public EventHitBuilder SetCustomMetric(int i, string v)
    {
        CustomMetrics[i] = v;
        return this;
    }
}
