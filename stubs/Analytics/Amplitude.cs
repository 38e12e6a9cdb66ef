// Stand-in for the Amplitude Unity SDK: user properties are kept and events are written to the log, nothing is sent.
using System.Collections.Generic;
using Newtonsoft.Json;

public partial class Amplitude
{
    static Amplitude instance;
    public static Amplitude Instance { get { return instance ?? (instance = new Amplitude()); } }

    public bool logging;
    string apiKey;
    readonly Dictionary<string, object> userProperties = new Dictionary<string, object>();

    public void init(string apiKey) { this.apiKey = apiKey; Log("init"); }

    public void setUserProperty(string property, object value) { userProperties[property] = value; Log("user property " + property + " = " + value); }
    public void setOnceUserProperty(string property, object value)
    {
        if (userProperties.ContainsKey(property)) return;
        setUserProperty(property, value);
    }

    public void logEvent(string evt, IDictionary<string, object> eventProperties = null)
    {
        Log("event " + evt + (eventProperties == null ? "" : " " + JsonConvert.SerializeObject(eventProperties)));
    }

    public void logRevenue(string productId, int quantity, double price, string receipt, string receiptSignature, string revenueType, IDictionary<string, object> eventProperties)
    {
        Log("revenue " + productId + " x" + quantity + " @" + price + " (" + revenueType + ")" + (eventProperties == null ? "" : " " + JsonConvert.SerializeObject(eventProperties)));
    }

    void Log(string what) { UnityEngine.Debug.Log("[Amplitude" + (apiKey == null ? ", not initialized" : "") + "] " + what); }
}
