using System;
using System.Net.Http;
using UnityEngine;

namespace CommonWorkFlow
{
    /// <summary>
    /// Asks a time server for the time; the reply's Date header, as UTC, goes to onSuccess on the main
    /// thread, a failure to onError.
    /// </summary>
    public class WebRequestMonitor : MonoBehaviour
    {
        /// <summary>
        /// The time URL asked when the caller gives none
        /// </summary>
        public string m_TimeURL;

        static HttpClient s_Client = new HttpClient { Timeout = TimeSpan.FromSeconds(5) };

        public async void GetGMTUniversalTime(string url, Action<DateTime> onSuccess, Action<string> onError)
        {
            DateTime time;
            try
            {
                using (HttpResponseMessage reply = await s_Client.GetAsync(url ?? m_TimeURL))
                {
                    time = reply.Headers.Date.Value.UtcDateTime;
                }
            }
            catch (Exception e)
            {
                onError?.Invoke(e.Message);
                return;
            }
            onSuccess?.Invoke(time);
        }
    }
}
