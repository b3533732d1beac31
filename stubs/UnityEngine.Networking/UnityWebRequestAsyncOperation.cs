// Stands in for Unity's UnityEngine.Networking.UnityWebRequestAsyncOperation: the operation a
// coroutine yields or an awaiter waits on until its request is done.
namespace UnityEngine.Networking
{
    public class UnityWebRequestAsyncOperation : AsyncOperation
    {
        internal UnityWebRequestAsyncOperation(UnityWebRequest request) { webRequest = request; }

        public UnityWebRequest webRequest { get; }
        public override bool isDone => webRequest.isDone;
        public override float progress => isDone ? 1f : 0f;
    }
}
