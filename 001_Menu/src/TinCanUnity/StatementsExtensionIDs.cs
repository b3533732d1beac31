using UnityEngine;

/// <summary>
/// Liste des ids d'extensions, utilisé pour les statements Xapi
/// </summary>
namespace TinCanUnity
{
    /// <summary>
    /// Extension keys shared by every statement builder; the URI text is the key stored in the
    /// learning record store, so changing one splits existing data from new data.
    /// </summary>
    public static class StatementsExtensionIDs
    {
        /// <summary>
        /// The path is spelled "sucess"; records already stored under this key are only matched by
        /// that exact spelling.
        /// </summary>
        public static StatementExtension SUCCESS_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/sucess")
        };
        /// <summary>
        /// Used as a key through uri.ToString(); two extensions with equal URIs in one dictionary
        /// would throw on Add.
        /// </summary>
        public static StatementExtension UI_ELEMENT_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/ui-element-id")
        };
        /// <summary>
        /// This URI ends in "name-id" although it carries a name; queries must use the text as
        /// written.
        /// </summary>
        public static StatementExtension UI_ELEMENT_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/ui-element-name-id")
        };
        /// <summary>
        /// Holds the tutorial step number as a decimal string.
        /// </summary>
        public static StatementExtension TUTO_STEP_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/tuto-step")
        };
        /// <summary>
        /// Carries SystemInfo.deviceType as its enum name, not a number.
        /// </summary>
        public static StatementExtension DEVICE_TYPE_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-type")
        };
        /// <summary>
        /// The path uses upper-case "OS"; URI paths are case-sensitive, so lower-casing it makes a
        /// different key.
        /// </summary>
        public static StatementExtension OS_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/OS")
        };
        /// <summary>
        /// Upper-case "Device-model" here, unlike "device-name" below; keep each casing as it is.
        /// </summary>
        public static StatementExtension DEVICE_MODEL_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/Device-model")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension DEVICE_MODEL_HASHED_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/Device-model-hashed")
        };
        /// <summary>
        /// Filled with SystemInfo.deviceName only on the anonymity branches in the session and
        /// chapter builders.
        /// </summary>
        public static StatementExtension DEVICE_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-name")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension DEVICE_NAME_HASHED_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-name-hashed")
        };        
        /// <summary>
        /// Holds PortalManager's game id in the start and end session statements.
        /// </summary>
        public static StatementExtension GAME_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/game-id")
        };
        /// <summary>
        /// Defined here; the device identifier goes into the agent name rather than into this
        /// extension.
        /// </summary>
        public static StatementExtension DEVICE_UID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-UID")
        };
        /// <summary>
        /// The value may carry a "-moreInfo" suffix added by SendChangeVariableGotten.
        /// </summary>
        public static StatementExtension CURRENCY_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/currency-name")
        };
        /// <summary>
        /// Holds a signed quantity; the sign also picks the earn or lose verb.
        /// </summary>
        public static StatementExtension QUANTITY_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/quantity-name")
        };
        /// <summary>
        /// Added only when a non-empty room id is passed.
        /// </summary>
        public static StatementExtension ROOM_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/room-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension QUESTION_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/question-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension ANSWER_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/answer-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension SUPER_POWER_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/super-power-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension SUPER_POWER_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/super-power-name")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension TIME_SINCE_START_QUESTION_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/time-since-start-question-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension DURATION_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/duration-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension THEME_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/theme-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension THEME_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/theme-name")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension GAME_MODE_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/game-mode-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension GAME_MODE_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/game-mode-name")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension OPPONENT_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/opponent-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension QUANTITY_MONEY_SPEND_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/quantity-money-spend")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension NUMBER_APPARITION_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/number-apparition")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension PLAYLIST_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/playlist-id")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension PLAYLIST_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/playlist-name")
        };

        //== HELLINK STATEMENT EXTENSIONS ==========//////////////////
        public static StatementExtension SEARCH_STRING_LINE_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/search-string-line")
        };
        /// <summary>
        /// The key is "search-source-line", not "search-source"; keep the text when renaming the
        /// field.
        /// </summary>
        public static StatementExtension SEARCH_SOURCE_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/search-source-line")
        };
        /// <summary>
        /// Rule clicks store the id as a decimal string.
        /// </summary>
        public static StatementExtension RULE_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/rule-id")
        };
        /// <summary>
        /// Tutorial clicks fill this with a caller string, not a number.
        /// </summary>
        public static StatementExtension GAMEPLAY_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/gameplay-id")
        };
        /// <summary>
        /// Paragraph id is sent only with rule clicks.
        /// </summary>
        public static StatementExtension PARAGRAPH_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/paragraph-id")
        };
        /// <summary>
        /// Used by both paragraph and rule click statements, so both share one query key.
        /// </summary>
        public static StatementExtension SOURCE_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/source-id")
        };
        /// <summary>
        /// Used by both hint and paragraph click statements.
        /// </summary>
        public static StatementExtension BINDER_ID_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/binder-id")
        };
        /// <summary>
        /// Carries bool.ToString(), so values are "True" or "False".
        /// </summary>
        public static StatementExtension MAJOR_CONTRADICTION_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/major-contradiction")
        };
        /// <summary>
        /// Used by the chapter change and Hellink end session statements.
        /// </summary>
        public static StatementExtension CURRENT_CHAPTER_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/current-chapter-name")
        };
        /// <summary>
        /// Both the chapter start and chapter change statements put the new chapter under this key.
        /// </summary>
        public static StatementExtension NEXT_CHAPTER_NAME_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/next-chapter-name")
        };
        /// <summary>
        /// Defined here but set by none of the builders.
        /// </summary>
        public static StatementExtension CURRENT_WORD_STRING_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/current-word-string")
        };
        /// <summary>
        /// The clicked word is stored as given, with no trimming or case change.
        /// </summary>
        public static StatementExtension CLICKED_WORD_STRING_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/clicked-word-string")
        };
        /// <summary>
        /// Carries "True" or "False" from bool.ToString().
        /// </summary>
        public static StatementExtension CORRECT_WORD_BOOL_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/correct-word-bool")
        };
        /// <summary>
        /// Carries "True" or "False" from bool.ToString().
        /// </summary>
        public static StatementExtension ALREADY_CLICKED_WORD_BOOL_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/already-clicked-word-bool")
        };
        /// <summary>
        /// Says whether the session was ended from the quit button, as "True" or "False".
        /// </summary>
        public static StatementExtension QUIT_BUTTON_EXTENSION = new StatementExtension()
        {
            uri = new System.Uri("http://xapi-studio.example/xapi/extension/quit-button")
        };
    }
}
