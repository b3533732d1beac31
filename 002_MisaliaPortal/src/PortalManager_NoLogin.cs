/*
 * Fallback manager that never signs a user in. Its status is always OnlineAnonymous, its id comes
 * from the device identifier, connection requests go straight to guest mode and disconnect only
 * logs. PortalManager.Instance adds this component when no manager is in the scene.
 */
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

namespace Misalia.Portal
{
    public class PortalManager_NoLogin : PortalManager
    {
        public override UserStatus GetUserStatus() => UserStatus.OnlineAnonymous;
        public override string GetUserId() => DeviceGuestId;

        public override void RequestConnection(bool autoConnect) => ConnectAsGuest();
        public override void ConnectAsGuest() => CallOnConnectAsGuest();

        public override void DisconnectCurrentUser(bool requestConnection = false) => Debug.Log($"{LOG_PREFIX} {NO_USER_TO_DISCONNECT}");
    }
}
