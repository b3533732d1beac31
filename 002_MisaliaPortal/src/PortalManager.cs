using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;
using UnityEngine.Networking;
using Newtonsoft.Json;

namespace Misalia.Portal
{
    /// <summary>
    /// Abstract singleton base class for portal integrations. Subclasses decide how connection and
    /// the user's identity work.
    /// </summary>
    public abstract class PortalManager : MonoBehaviour
    {
        private const string DEFAULT_PORTAL_URL = "https://portal.example";
        private const string DEFAULT_PORTAL_URL_PREPROD = "https://preprod.portal.example";

        private const string UTC = "/utc";
        private const string ANON = "anon_";
        public const string ANONYMOUS = "Anonymous";

        public const string NO_USER_TO_DISCONNECT = "Disconnection failed: no user connected.";
        public const string LOG_PREFIX = "<color=#12E9DB>[PortalManager]</color>";

        /// <summary>
        /// Dev : true to run the game offline
        /// Do not change if used on release. 
        /// Allow to check if the game still run when offline
        /// </summary>
        protected bool _forceOffline = false;
        [SerializeField] private string _gameId;

        [SerializeField] private string _appName;
        [TextArea]
        [SerializeField] protected string _privateKey;

        //for preprod migration
        [SerializeField] private bool _connectToPreprod;

        //ini singleton
        private static PortalManager _instance;
        private static bool applicationIsQuitting;

        public delegate void ConnectEvent(bool offline);
        public delegate void ErrorEvent(string error, bool offline);
        public delegate void ConnectAsUserEvent(Dictionary<string, object> userData, bool offline);
        public delegate void ReceivedRefreshedTokenEvent(bool success);

        public abstract UserStatus GetUserStatus();
        public abstract string GetUserId();

        ////////Methods////////
        ////Public

        public abstract void RequestConnection(bool autoConnect = false);
        public abstract void ConnectAsGuest();
        public abstract void DisconnectCurrentUser(bool requestConnection = false);


        public static string Yellowed(object s) => $"<color=yellow>[{s}]</color>";


        public bool IsOnline => !_forceOffline && Application.internetReachability != NetworkReachability.NotReachable;
        public bool ForceOffline => _forceOffline;
        /// <summary>
        /// Guest id based on the device, so it stays the same across sessions on the same device.
        /// </summary>
        protected string DeviceGuestId => ANON + SystemInfo.deviceUniqueIdentifier;
        public string GET_BASE_PORTAL_URL => ConnectToPreprod ? DEFAULT_PORTAL_URL_PREPROD : DEFAULT_PORTAL_URL;

        public event ConnectEvent OnConnectAsGuest;
        public event ConnectEvent OnDisconnectUser;
        public event ErrorEvent OnFailConnection;
        public event ConnectAsUserEvent OnConnectAsUser;
        public event ReceivedRefreshedTokenEvent OnReceiveRefreshedToken;

        ////Private / Internal / Protected
        protected void CallOnConnectAsGuest()
        {
            Debug.Log($"{LOG_PREFIX} Starting anonymous mode...");
            // Every event gets an offline flag worked out at the moment it fires, not when the
            // connection started.
            OnConnectAsGuest?.Invoke(!IsOnline);
        }
        protected void CallOnDisconnect()
        {
            Debug.Log($"{LOG_PREFIX} Disconnect current user.");
            OnDisconnectUser?.Invoke(!IsOnline);
        }
        protected void CallOnFailConnection(string error) => OnFailConnection?.Invoke(error, !IsOnline);
        protected void CallOnConnectAsUser(Dictionary<string, object> userData) => OnConnectAsUser?.Invoke(userData, !IsOnline);
        protected void CallOnReceiveRefreshedToken(bool success) => OnReceiveRefreshedToken?.Invoke(success);

        public string GetGameId => _gameId;
        public string GetAppName => _appName;

        [SerializeField] private AccountModel _model = new AccountModel();
        public AccountModel Model => _model;

        public bool ConnectToPreprod => _connectToPreprod;

        protected PortalManager() { }

        #region Init
        public static PortalManager Instance
        {
            get
            {
                // Returns null during shutdown, so callers must handle null after any
                // PortalManager has been destroyed.
                if (applicationIsQuitting)
                    return null;

                if (_instance == null)
                {

                    // Search for existing instance.
                    _instance = (PortalManager)FindObjectOfType(typeof(PortalManager));

                    // Check for a duplicated instance to avoid.
                    if (FindObjectsOfType(typeof(PortalManager)).Length > 1)
                    {
                        Debug.LogError("[Singleton] Something went really wrong " +
                            " - there should never be more than 1 singleton!" +
                            " Reopening the scene might fix it.");
                    }

                    // Create new instance if one doesn't exist.
                    if (_instance == null)
                    {
                        // Create a gameObject to attach the singleton.
                        var singletonObject = new GameObject(typeof(PortalManager).Name);
                        _instance = (PortalManager)singletonObject.AddComponent(typeof(PortalManager_NoLogin));
                        DontDestroyOnLoad(singletonObject);
                    }
                }


                return _instance;
            }
        }
        /// <summary>
        /// When Unity quits, it destroys objects in a random order.
        /// In principle, a Singleton is only destroyed when application quits.
        /// If any script calls Instance after it have been destroyed, 
        ///   it will create a buggy ghost object that will stay on the Editor scene
        ///   even after stopping playing the Application. Really bad!
        /// So, this was made to be sure we're not creating that buggy ghost object.
        /// </summary>
        void Awake()
        {
            //ini singleton

            //Do not destroy Managers
            if (_instance == null)
            {
                // The first instance to wake becomes the singleton and survives scene loads; any
                // later duplicate destroys its own GameObject.
                DontDestroyOnLoad(base.gameObject);
                _instance = this;
            }
            else
            {
                if (_instance != this)
                    Destroy(base.gameObject);
            }
        }
        /// <summary>
        /// Set when the singleton itself is destroyed, not a duplicate removed in Awake. After that,
        /// Instance returns null.
        /// </summary>
        public void OnDestroy()
        {
            if (_instance == this)
                applicationIsQuitting = true;
        }
        #endregion

        public virtual async Task<string> GetGameToken()
        {
            return SystemInfo.deviceUniqueIdentifier;
        }
        /// <summary>
        /// Falls back to the local DateTime.UtcNow whenever the request fails, so the caller can't
        /// tell a fallback from server time.
        /// </summary>
        public async Task<DateTime> GetPortalUtc()
        {
            long localUtcSent = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();
            // Up to 3 attempts that share a 10-second budget in total.
            TryUnityWebRequest trying = await UnityWebRequestAsyncExtensions.TryAwait(() => UnityWebRequest.Get(GET_BASE_PORTAL_URL + UTC), 3, 10);
            UnityWebRequest request = trying.request;
            if (trying.success)
            {
                if (request.isDone)
                {
                    if (request.error == null)
                    {
                        //(serverTime - before) + before + (after - serverTime) = after - before
                        //We need a way to bring the time we received from the servor closer to now
                        long utcServor = JsonConvert.DeserializeObject<Dictionary<string, long>>(request.downloadHandler.text)["utc"];
                        long localUtcReceived = new DateTimeOffset(DateTime.UtcNow).ToUnixTimeMilliseconds();

                        // Adds half the round trip to the server time. For example, if the
                        // server sends 10000 and the round trip is 400 ms, the result is 10200.
                        DateTime returnDateTime = (utcServor + ((localUtcReceived - localUtcSent) / 2)).JavaTimeStampToDateTime();

                        request.Dispose();
                        return returnDateTime;
                    }
                    else
                        Debug.LogError($"{LOG_PREFIX} {Yellowed("Portal Utc")} Error: {request.error} => {request.downloadHandler.text}");
                }
                else
                    Debug.LogError($"{LOG_PREFIX} {Yellowed("Portal Utc")} No response from portal.");

                request.Dispose();
                return DateTime.UtcNow;
            }
            else
            {
                request.Dispose();
                Debug.LogError($"{LOG_PREFIX} {Yellowed("Portal Utc")} No response from portal.");
                return DateTime.UtcNow;
            }
        }

        public void ForceOfflineMode(bool forceOffline) => _forceOffline = forceOffline;
    }
}
