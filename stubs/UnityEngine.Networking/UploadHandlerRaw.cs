// Stands in for Unity's UnityEngine.Networking.UploadHandlerRaw: sends the given bytes as they are.
namespace UnityEngine.Networking
{
    public class UploadHandlerRaw : UploadHandler
    {
        public UploadHandlerRaw(byte[] data) { this.data = data; }
    }
}
