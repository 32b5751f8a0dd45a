/*
 * Receives event messages as single strings, splits each into fields on the "||" separator through
 * GetParamsHelper, and writes the fields to the Unity log under a reward or static category tag.
 * Every public handler splits, then logs the first field; the two status handlers and the
 * availability handler also log the second. No state is kept between calls, so the handlers can
 * arrive in any order.
 */
using UnityEngine;

public class AltaVia : MonoBehaviour
{
    /// <summary>
    /// Field separator for incoming strings; the handlers that print two fields put it back between
    /// them in the log line.
    /// </summary>
    const string UNITY_SPLITTER = "||";

    string[] GetParamsHelper(string _params, bool allowEmpty = false)
    {
        // StringSplitOptions.None keeps empty fields, so "a||" yields ["a", ""] and "a" yields
        // ["a"]; a null argument throws here before anything is logged.
        string[] receivedParams = _params.Split(new string[] { UNITY_SPLITTER }, System.StringSplitOptions.None);
        foreach (var receivedParam in receivedParams)
        {
            // An empty field only produces a warning; the array comes back unchanged, so callers
            // still receive the empty entry.
            if (string.IsNullOrEmpty(receivedParam) && !allowEmpty)
            {
                Debug.LogWarning("ISCUSTOM " + " empty param in function ");
            }
        }
        return receivedParams;
    }

    public void OnInitialized(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOM: " + parameteres[0] + " || OnInitialized");
    }

    public void OnRewardStatus(string receivedParams)
    {
        // Empty fields are allowed because the second field may be blank; the input still needs at
        // least one separator, or reading index 1 is out of range.
        var parameteres = GetParamsHelper(receivedParams, true);
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + UNITY_SPLITTER + parameteres[1] + " || OnRewardStatus");
    }

    public void OnRewardVideoRewarded(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + " || OnRewardVideoRewarded");
    }

    public void OnRewardAvailabilityChanged(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        // Reads index 1 without allowEmpty, so the message must carry two fields; an empty second
        // field logs a warning but is still printed.
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + " || OnRewardAvailabilityChanged" + " - " + parameteres[1]);
    }
    
    public void OnRewardShow(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + " || OnRewardShow");
    }

    public void OnRewardClosed(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + " || OnRewardClosed");
    }

    public void OnRewardShowFailed(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMREWARD: " + parameteres[0] + " || OnRewardShowFailed");
    }


    public void OnStaticStatus(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams, true);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + UNITY_SPLITTER + parameteres[1] + " || OnStaticStatus");
    }

    public void OnStaticLoaded(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticLoaded");
    }

    public void OnStaticLoadFailed(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticLoadFailed");
    }

    public void OnStaticShow(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticShow");
    }

    public void OnStaticClosed(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticClosed");
    }

    public void OnStaticShowFailed(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticShowFailed");
    }


    public void OnStaticClicked(string receivedParams)
    {
        var parameteres = GetParamsHelper(receivedParams);
        Debug.Log("ISCUSTOMSTATIC: " + parameteres[0] + " || OnStaticClicked");
    }

}
