// Stands in for Cysharp UniTask's UnityAsyncExtensions: makes a UnityWebRequestAsyncOperation
// awaitable; the await resumes on the main thread in the frame the request is finished and
// throws UnityWebRequestException on a network or HTTP error.
using System;
using System.Runtime.CompilerServices;
using UnityEngine.Networking;

namespace Cysharp.Threading.Tasks
{
    public static class UnityAsyncExtensions
    {
        public static UnityWebRequestAsyncOperationAwaiter GetAwaiter(this UnityWebRequestAsyncOperation operation) =>
            new UnityWebRequestAsyncOperationAwaiter(operation);

        public readonly struct UnityWebRequestAsyncOperationAwaiter : ICriticalNotifyCompletion
        {
            readonly UnityWebRequestAsyncOperation operation;

            public UnityWebRequestAsyncOperationAwaiter(UnityWebRequestAsyncOperation operation) { this.operation = operation; }

            public bool IsCompleted => operation.isDone;

            public UnityWebRequest GetResult()
            {
                var request = operation.webRequest;
                if (request.result != UnityWebRequest.Result.Success) throw new UnityWebRequestException(request);
                return request;
            }

            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation) => operation.completed += _ => continuation();
        }
    }
}
