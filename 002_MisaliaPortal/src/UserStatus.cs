/*
 * Lists the connection states. The helpers test for a signed-in state or pick the online or
 * offline variant from PortalManager.Instance.IsOnline, which is false when offline is forced or
 * the network is unreachable.
 */
namespace Misalia.Portal
{
    public enum UserStatus : byte
    {
        /// <summary>
        /// The game has not started the connection
        /// </summary>
        None,
        OnlineAnonymous,
        OnlineConnected,
        OfflineAnonymous,
        OfflineConnected
    }

    public static class UserStatusUtility
    {
        public static bool IsConnected(this UserStatus userStatus) => userStatus == UserStatus.OnlineConnected || userStatus == UserStatus.OfflineConnected;
        public static UserStatus Connected => PortalManager.Instance.IsOnline ? UserStatus.OnlineConnected : UserStatus.OfflineConnected;
        public static UserStatus Anonymous => PortalManager.Instance.IsOnline ? UserStatus.OnlineAnonymous : UserStatus.OfflineAnonymous;
    }
}
