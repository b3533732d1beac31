namespace Misalia.Xapi
{
    /// <summary>
    /// One learning record store: where statements are posted and the Authorization header sent
    /// with them (scheme included).
    /// </summary>
    public class LRSAdresseData
    {
        public string url;
        public string authKey;
    }
}
