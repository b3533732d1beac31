// Stands in for Unity's UnityEngine.Networking.UnityWebRequestAsyncOperation: the operation a
// coroutine yields or an awaiter waits on; its request finishes it on the main thread.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; }
    }
}
