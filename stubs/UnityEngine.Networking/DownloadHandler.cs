// Stands in for Unity's UnityEngine.Networking.DownloadHandler: holds the body a request received.
using System.Text;

namespace UnityEngine.Networking
{
    public abstract class DownloadHandler
    {
        public byte[] data { get; private set; }
        public string text => data == null ? null : Encoding.UTF8.GetString(data);

        internal void Receive(byte[] body) => data = body;
    }
}
