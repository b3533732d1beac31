using UnityEngine;

namespace Misalia.Xapi
{
    /// <summary>
    /// Settings of the statement sending and the player's consent choice, kept in PlayerPrefs.
    /// </summary>
    public static class XAPIConfig
    {
        private const string USER_EULA_KEY = "UserEULA";

        /// <summary>
        /// True: batches are built and logged, then dropped without any request.
        /// </summary>
        public static bool DEBUG_MODE = false;

        /// <summary>
        /// Mail domain of the agents named after the device.
        /// </summary>
        public const string MAIL = "games-portal.example";

        /// <summary>
        /// Stores the consent choice, then lets the statements go: accepted (weak anonymity) links
        /// them to the player, declined sends them as anonymous.
        /// </summary>
        public static void SetUserEULA(bool isWeakAnonym)
        {
            PlayerPrefs.SetInt(USER_EULA_KEY, isWeakAnonym ? 1 : 0);
            Singleton<StatementMisaliaConnection>.Instance.IsWeakAnonym = isWeakAnonym;
            Singleton<StatementManager>.Instance.isReadyToSendData = true;
        }

        /// <summary>
        /// False while the player has never answered.
        /// </summary>
        public static bool TryGettingUserEULA(out bool isWeakAnonym)
        {
            isWeakAnonym = PlayerPrefs.GetInt(USER_EULA_KEY) == 1;
            return PlayerPrefs.HasKey(USER_EULA_KEY);
        }
    }
}
