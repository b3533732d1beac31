/*
 * Sends UnityWebRequests with retries under a shared time budget and reports a success flag
 * together with the last request. Exceptions from awaiting are logged instead of thrown, so
 * callers branch on the flag and must dispose the returned request themselves.
 */
using System;
using UnityEngine;
using UnityEngine.Networking;
using System.Threading.Tasks;
using Cysharp.Threading.Tasks;

namespace Misalia.Portal
{
    public class TryUnityWebRequest
    {
        public bool success;
        public UnityWebRequest request;

        public TryUnityWebRequest(bool success, UnityWebRequest request)
        {
            this.success = success;
            this.request = request;
        }
    }

    public static class UnityWebRequestAsyncExtensions
    {
        public static async Task<bool> TryAwait(this UnityWebRequestAsyncOperation request)
        {
            try
            {
                await request;
                return true;
            }
            catch (Exception ex)
            {
                Debug.LogException(ex);
                return false;
            }
        }
        /// <summary>
        /// tries counts total attempts and timeout is a total budget in seconds. With 3 and 10, a
        /// first failure after 4 s gives the second request at most 6 s, and a third attempt runs
        /// only if time remains. getRequest must build a new request each time, because each failed
        /// one is disposed before the retry.
        /// </summary>
        public static async Task<TryUnityWebRequest> TryAwait(this Func<UnityWebRequest> getRequest, int tries, int timeout)
        {
            float startRequestTime = Time.time;
            UnityWebRequest request = getRequest.Invoke();
            // Each request may only lower the timeout it already has (0 = none), never raise it.
            request.timeout = request.timeout > 0 ? Mathf.Min(request.timeout, timeout) : timeout;
            bool success = await request.SendWebRequest().TryAwait();
            while (!success && --tries > 0)
            {
                int timeLeft = timeout - (int)(Time.time - startRequestTime);
                Debug.LogError($"{PortalManager.LOG_PREFIX} Error {(request != null ? request.error : "unknown")}\nPossible tries left: {tries} - Time left: {timeLeft}");
                if (timeLeft <= 0)
                    break;
                request.Dispose();
                request = getRequest.Invoke();
                request.timeout = request.timeout > 0 ? Mathf.Min(request.timeout, timeLeft) : timeLeft;
                success = await request.SendWebRequest().TryAwait();
            }
            // On failure the last request is returned undisposed, so its error can still be read.
            if (!success)
                return new TryUnityWebRequest(false, request);
            return new TryUnityWebRequest(true, request);
        }
    }
}
