/*
 * Lists the extension keys as public static fields. StatementReader finds them by reflection, so
 * each field name, such as QUANTITY_EXTENSION, is the key StatementBuilder looks it up by, and
 * renaming one makes those lookups throw KeyNotFoundException.
 */
namespace Misalia.Xapi
{
    /// <summary>
    /// Extension keys of the statements built here; the URI text is the key stored in the learning
    /// record store, the same as in the TinCanUnity list for the names both hold.
    /// </summary>
    public static class StatementsExtensionIDs
    {
        /// <summary>
        /// StatementReader keeps the object each field holds when it is first used, so a field
        /// assigned afterwards is not seen there, while the uri of a kept object is read again each
        /// time a statement is built.
        /// </summary>
        public static StatementExtension UI_ELEMENT_ID_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/ui-element-id") };
        public static StatementExtension UI_ELEMENT_NAME_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/ui-element-name-id") };
        public static StatementExtension GAME_ID_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/game-id") };
        public static StatementExtension DEVICE_TYPE_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-type") };
        public static StatementExtension OS_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/OS") };
        public static StatementExtension DEVICE_MODEL_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/Device-model") };
        public static StatementExtension DEVICE_NAME_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/device-name") };
        public static StatementExtension CURRENCY_NAME_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/currency-name") };
        /// <summary>
        /// StatementBuilder writes the count of discarded statements under this key, zero when it
        /// builds the lost statement.
        /// </summary>
        public static StatementExtension QUANTITY_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/quantity-name") };
        public static StatementExtension ROOM_ID_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/room-id") };
        public static StatementExtension TIMESTAMP_START_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/timestamp-start") };
        public static StatementExtension TIMESTAMP_STOP_EXTENSION = new StatementExtension { uri = new System.Uri("http://xapi-studio.example/xapi/extension/timestamp-stop") };
    }
}
