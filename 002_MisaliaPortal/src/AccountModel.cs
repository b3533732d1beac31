/*
 * Holds the portal user's values, builds portal URLs and stores data as ciphered JSON files under
 * LoginData. Each user value is a LoginInformation wrapper created with an editor name and an Id.
 * The URLs read the base URL, game id, app name and user status from PortalManager.Instance, so
 * that singleton must be reachable. SaveFile and TryLoadFile pass through Newtonsoft JSON and
 * cipher with a per-install key from GET_KEY. LoginExtensions adds a random-string generator and a
 * millisecond-epoch converter.
 */
using System.Security.Cryptography;
using UnityEngine;
using Misalia.SaveTools;
using Newtonsoft.Json;

namespace Misalia.Portal
{
    [System.Serializable]
    public class AccountModel
    {
        private const string PATH = "/LoginData/{0}.fs";

        #region USER INFOS

        [SerializeField] private LoginString _userId = new LoginString("UserId", "idPortal");
        [SerializeField] private LoginString _username = new LoginString("Username", "pseudo");
        [SerializeField] private LoginString _universityId = new LoginString("UniversityId", "external_id_provider");
        [SerializeField] private LoginString _universityName = new LoginString("UniversityName", "universityName");
        [SerializeField] private LoginString _avatar = new LoginString("Avatar", "avatarUrl");
        [SerializeField] private LoginStatus _status = new LoginStatus("Status", "status");

        [SerializeField] private LoginUEList _ueList = new LoginUEList("UEList", "ueList");
        [SerializeField] private LoginFriendList _friendList = new LoginFriendList("FriendList", "friendList");

        #endregion

        #region SAVE

        private const string KEY_FILE = "UserData";
        private const string KEY_CYPHER = "<cipher-key>";
        /// <summary>
        /// The key is read on every save and load, because each call re-reads and deciphers the key
        /// file. Only a call made when no key file exists generates a 10-character key and writes
        /// it. If that file is deleted, later loads of older files use a newly generated key.
        /// </summary>
        private static string GET_KEY
        {
            get
            {
                string path = GetPath(KEY_FILE);
                //Save existing key or create it (Unique to each user)
                if (FileUtils.FileExists(path))
                    return FileUtils.DecipherString(FileUtils.ReadFileToBytes(path), KEY_CYPHER);
                else
                {
                    string key = LoginExtensions.RandomString(10);
                    FileUtils.WriteFile(FileUtils.CipherString(key, KEY_CYPHER), path);
                    return key;
                }
            }
        }

        public const string FOLDER_PATH = "/LoginData";
        /// <summary>
        /// GetPath("UserData") gives "/LoginData/UserData.fs", which is where GET_KEY keeps its
        /// key.
        /// </summary>
        public static string GetPath(string fileName) => string.Format(PATH, fileName);

        private const string AUTO_CONNECT = "AutoConnect";

        public const string DL_KEY_AUTH_CODE = "authCode";
        #endregion

        #region URL
        private const string SIGN_IN = "/v2/api/oauthFromApp";

        /// <summary>
        /// The platform is sent as the integer value of Application.platform, and the redirect URI
        /// is built from the app name.
        /// </summary>
        public string SIGN_IN_LINK_SUFFIXE => $"{SIGN_IN}?state=qzstate&scope=read.write&client_id={PortalManager.Instance.GetGameId}&os={(int)Application.platform}&vuplex=1&redirect_uri={PortalManager.Instance.GetAppName}://connect";

        public string PostUrl(bool checkIfConnected = true)
        {
            // The path segment is "at" only when checking is requested and the status is
            // OnlineConnected; in every other case it is "jt", so PostUrl(false) always gives
            // "jt".
            return PortalManager.Instance.GET_BASE_PORTAL_URL + "/v2/api/" + (checkIfConnected ? (PortalManager.Instance.GetUserStatus() == UserStatus.OnlineConnected ? "at" : "jt") : "jt") + "/game/" + PortalManager.Instance.GetGameId + "/oauth/token";
        }
        public string GetUrl => PortalManager.Instance.GET_BASE_PORTAL_URL + "/v2/api/at/game/" + PortalManager.Instance.GetGameId;

        public string GetUserInfo => GetUrl + "/userInfos";
        #endregion

        #region VARIABLES GETTER
        public LoginString UserId => _userId;
        public LoginString Username => _username;
        public LoginString UniversityId => _universityId;
        public LoginString UniversityName => _universityName;
        public LoginString Avatar => _avatar;
        public LoginStatus Status => _status;

        public LoginUEList UEList => _ueList;

        public LoginFriendList FriendList => _friendList;

        public bool AutoConnect
        {
            // A missing key reads as 0, so AutoConnect is false until it has been set.
            get => PlayerPrefs.GetInt(AUTO_CONNECT) == 1;
            set => PlayerPrefs.SetInt(AUTO_CONNECT, value ? 1 : 0);
        }
        #endregion

        #region SAVE METHODS

        //Save byte data to path
        public static void SaveFile<T>(string fileName, T data)
        {
            FileUtils.WriteFile(FileUtils.CipherString(JsonConvert.SerializeObject(data), GET_KEY), GetPath(fileName));
        }

        //Check if file exist and load from json if true
        public static bool TryLoadFile<T>(string fileName, out T data)
        {
            string path = GetPath(fileName);
            if (FileUtils.FileExists(path))
            {
                // Returns true whenever the file exists, even if deserialization yields null.
                data = JsonConvert.DeserializeObject<T>(FileUtils.DecipherString(FileUtils.ReadFileToBytes(path), GET_KEY));
                return true;
            }
            else
            {
                data = default;
                return false;
            }
        }

        public static void EraseFile(string fileName)
        {
            FileUtils.FileDelete(GetPath(fileName));
        }
        #endregion
    }

    public static class LoginExtensions
    {
        public static string RandomString(int length = 10)
        {
            string s = "ABCDEFGHJKLMNOPQRSTUVWXYZabcdefghijklmnopqrstuvwxyz0123456789!@#$%^&*?_-";
            char[] stringChars = new char[length];

            using (RandomNumberGenerator rng = RandomNumberGenerator.Create())
            {
                byte[] buffer = new byte[1];
                for (int i = 0; i < length; ++i)
                {
                    // Rejection sampling over the 72-character set: 256 % 72 is 40, so bytes from
                    // 216 up are redrawn. That leaves 216 values, and each character gets exactly
                    // 3 of them.
                    do rng.GetBytes(buffer);
                    while (buffer[0] >= 256 - 256 % s.Length);
                    stringChars[i] = s[buffer[0] % s.Length];
                }
            }

            return new string(stringChars);
        }

        public static System.DateTime JavaTimeStampToDateTime(this long javaTimeStamp)
        {
            System.DateTime dateTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0, System.DateTimeKind.Utc);
            // Counts milliseconds from the Unix epoch in UTC, so 1000 gives one second past the
            // epoch.
            dateTime = dateTime.AddMilliseconds(javaTimeStamp).ToUniversalTime();
            return dateTime;
        }
    }
}
