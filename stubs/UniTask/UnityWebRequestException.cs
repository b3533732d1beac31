// Stands in for Cysharp UniTask's UnityWebRequestException: thrown by an awaited request that failed.
using System;
using UnityEngine.Networking;

namespace Cysharp.Threading.Tasks
{
    public class UnityWebRequestException : Exception
    {
        public UnityWebRequestException(UnityWebRequest request) : base(request.error)
        {
            UnityWebRequest = request;
        }

        public UnityWebRequest UnityWebRequest { get; }
    }
}
