/*
 * Runs an endless coroutine that takes the next pack from the MicroAnalytics component on the same
 * GameObject, sends it as JSON with an HTTP PUT and confirms it once the server accepts it. A pack
 * is confirmed without being sent when uploads are disabled or the waiting backlog has reached the
 * configured limit. Other failures leave the pack unconfirmed, and the loop waits before asking
 * for a pack again, starting at 10 seconds and doubling each time. FixedUpdate aborts a request
 * that has run past TIMEOUT, using requestInProgress and uploadStartTime, which the coroutine sets
 * only while a send is pending.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Networking;

namespace SelbeDor.MicroAnalytics
{
    class EventUploader : MonoBehaviour
    {
        private MicroAnalytics microAnalytics;
        private EventsPack packCurrentlyUploaded;

        private UnityWebRequest requestInProgress;
        private float uploadStartTime;
        private float TIMEOUT = 60f;

        private static long RESPONSE_OK = 200;
        private static long RESPONSE_BAD_REQUEST = 400;

        private string analyticsUrl = "https://analytics.example/events";
        bool isEnabled = true;

        void Awake()
        {
            // Settings are read once, so later changes to GTMParameters are not seen by this
            // uploader.
            isEnabled = GTMParameters.IsMicroAnalyticsEnabled;
            analyticsUrl = GTMParameters.MicroAnalyticsURL;              
            // The loop calls this component on every pass, so it must exist on the same
            // GameObject.
            microAnalytics = transform.GetComponent<MicroAnalytics>();
            StartCoroutine(UploadMicroAnalyticsPack());
        }

        IEnumerator UploadMicroAnalyticsPack()
        {
            int serverRetryWait = 10;

            while (true)
            {
                packCurrentlyUploaded = microAnalytics.GetPackToUpload();
                if (packCurrentlyUploaded != null)
                {
                    if (isEnabled && microAnalytics.GetNumberOfWaitingPacks() < GTMParameters.MicroAnalyticsPacksLimit)
                    {
                        EventsPackRequest request = new EventsPackRequest(packCurrentlyUploaded);
                        string postData = request.GetJSON();

                        using (UnityWebRequest www = UnityWebRequest.Put(analyticsUrl, postData))
                        {
                            www.SetRequestHeader("Content-Type", "application/json");
                            requestInProgress = www;
                            uploadStartTime = Time.time;
                            yield return www.Send();
                            requestInProgress = null;

                            // Only an exact 200 with no transport error counts as success.
                            bool isError = www.isError || www.responseCode != RESPONSE_OK;
                            if (isError)
                            {
                                if (www.responseCode == RESPONSE_BAD_REQUEST)
                                {
                                    Debug.LogWarning("MicroAnalytics packet rejected");
                                    // 400 and 409 are treated as done, so a pack the server
                                    // refuses is confirmed rather than retried.
                                    isError = false;
                                }
                                else if (www.responseCode == 409)
                                {
                                    Debug.LogWarning("MicroAnalytics packet duplicated");
                                    isError = false;
                                }
                            }

                            if (isError)
                            {
                                Debug.Log(www.error);

                                yield return new WaitForSeconds(serverRetryWait);
                                // Waits grow 10, 20, 40, 80 seconds and so on with no cap, until a
                                // success resets them.
                                serverRetryWait *= 2; // exponential wait between retries 
                            }
                            else
                            {
                                microAnalytics.ConfirmPackUploaded();
                                serverRetryWait = 10;
                            }
                        }
                    }
                    else
                    {
                        microAnalytics.ConfirmPackUploaded();
                    }                    
                }
                yield return new WaitForSeconds(1);
            }
        }

        private void FixedUpdate()
        {
            // aborting request if it is stuck
            if (requestInProgress != null) 
            {
                // Time.time is scaled game time, so a paused or slowed timeScale stretches this
                // timeout.
                if (Time.time > uploadStartTime + TIMEOUT)
                {
                    requestInProgress.Abort();
                }
            }
        }
    }
}
