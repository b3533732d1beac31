// Stands in for Unity's UnityEngine.Networking.UploadHandler: the body a request sends.
namespace UnityEngine.Networking
{
    public abstract class UploadHandler
    {
        public byte[] data { get; protected set; }
        public string contentType { get; set; }
    }
}
