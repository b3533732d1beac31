/*
 * Links the statement queue to the Misalia LRS endpoint and keeps a single "lost statement" that
 * counts the statements refused while the queue was full. Awake subscribes to events on
 * StatementManager and StatementSender. On an overflow the count goes up. Before each send the
 * lost statement is added to the queue once, and after the results come back the count that was
 * sent is subtracted. Whatever remains is saved and loaded along with the queue's own data. The
 * class also builds the send URL and the Bearer auth key from the configured base URL, the game
 * and user ids and the access token, and registers them in StatementSender.LRSAdresses.
 */
using UnityEngine;
using System;
using Misalia.Xapi.StatementStructure;
using Newtonsoft.Json;
using System.IO;
using System.Runtime.Serialization;
using Misalia.Portal;
using Newtonsoft.Json.Linq;

namespace Misalia.Xapi
{
    public class StatementMisaliaConnection : Singleton<StatementMisaliaConnection>
    {
        private const string GUID_FILE_NAME = "GUID.dat";
        private const string SAVE_LOST_STATEMENT_FILE_NAME = "LostST.dat";
        private const string PLAYERPREF_LA_LOST_STATEMENT_HASH_KEY = "LALostStatementHashKey";

        [HideInInspector]
        public const string BASE_XAPI_VERSION = "1.0.3";

        /// <summary>
        /// Used as the base URL when the conf file is missing or has no xapi_url line.
        /// </summary>
        private const string DEFAULT_XAPI_URL = "https://lrs.example";

        /// <summary>
        /// Its object is an activity whose extensions hold the number of dropped statements and the
        /// start and stop times of that period. It is null when nothing is pending.
        /// </summary>
        private Statement lostStatement;
        /// <summary>
        /// Copy of the lost statement's quantity and timestamps, taken when it was queued for a
        /// send. It is compared with the live values once the results arrive.
        /// </summary>
        private Activity lostStatementActivitySent;
        /// <summary>
        /// Stops the lost statement from being queued more than once before a success or partial
        /// success result clears this flag.
        /// </summary>
        private bool isLostStatementAdded = false;

        private bool useAccessToken = false;

        /// <summary>
        /// Only when both useAccessToken and this flag are true does the URL use the "at" segment
        /// and the header carry the access token.
        /// </summary>
        private bool isWeakAnonym = false;

        public bool IsWeakAnonym
        {
            get { return isWeakAnonym; }
            // Every set rebuilds the auth key and the registered address, even if the value has
            // not changed.
            set { isWeakAnonym = value; SetAuthKey(useAccessToken); }
        }

        private string xapi_url;
        public string GET_BASE_XAPI_URL
        {
            get
            {
                // The conf file is read only while no URL is set. If reading it gives nothing, the
                // default is stored, so later reads skip the file.
                if(string.IsNullOrEmpty(xapi_url))
                {
                    ReadUrlsConf();
                    if(string.IsNullOrEmpty(xapi_url))
                    {
                        xapi_url = DEFAULT_XAPI_URL;
                    }
                }
                return xapi_url;
            }
        }

        private string sendStatementsURL
        {
            get
            {
                // With both flags true the segment is "at", otherwise it is "jt". For example,
                // game 7 and user 42 with the token off give
                // {base}/v1/api/jt/game/7/user/42/xapi/statements.
                return $"{GET_BASE_XAPI_URL}/v1/api/{(useAccessToken && IsWeakAnonym ? "at" : "jt")}/game/{PortalManager.Instance.GetGameId}/user/{PortalManager.Instance.GetUserId()}/xapi/statements";
            }
        }

        private string accessTokenToUse = "";
        public string AccessTokenToUse
        {
            get
            { return accessTokenToUse; }
            set 
            { if (accessTokenToUse != value)
                {
                    accessTokenToUse = value;
                    SetAuthKey(useAccessToken);
                    SetAdressToSend();
                } 
            }
        }

        private string authToUse;

        public static string DATAPATH
        { get { return Path.Combine(Application.persistentDataPath, "PlayersData/"); } }

        void Awake()
        {
            // Unity runs every Awake before any Start, so for objects present at scene load, the
            // load handler is attached before StatementManager.Start calls LoadLocal. The last
            // line registers the initial address with an empty token.
            Singleton<StatementManager>.Instance.OnMaxStatementsReached += CallbackMaxStatementsReached;
            Singleton<StatementSender>.Instance.OnBeforeSendStatement += TryAddLostStatementInList;
            Singleton<StatementSender>.Instance.OnAllResultsCallbackReceived += CallbackAllResultsCallbackReceivedHandler;
            Singleton<StatementManager>.Instance.OnSaveLocalLAData += SaveLostStatementData;
            Singleton<StatementManager>.Instance.OnLoadLocalLAData += LoadLostStatementData;
            SetAuthKey(useAccessToken);
        }

        /// <summary>
        /// Uses the first line whose trimmed, lower-cased text starts with xapi_url. The value is
        /// the trimmed text between the first '=' and any second '='. For example, "XAPI_URL =
        /// value" gives "value". A matching line with no '=' throws; the error is caught, logged,
        /// and the rest of the file is skipped.
        /// </summary>
        private void ReadUrlsConf()
        {

            string path = Path.Combine(Application.streamingAssetsPath, "portail_urls.conf");
            try
            {
                string[] lines = System.IO.File.ReadAllLines(path);

                foreach(string line in lines)
                {
                    if(string.IsNullOrEmpty(xapi_url) && line.Trim().ToLower().StartsWith("xapi_url"))
                    {
                        xapi_url = line.Split(new char[] { '=' })[1].Trim();
                    }
                }
            }
            catch (Exception exception)
            {
                Debug.LogError($"ReadUrlsConf ■ {exception.Message}");
            }
        }

        /// <summary>
        /// Removes only the first entry whose url starts with the base URL, then adds the current
        /// URL and auth key. A change of base URL therefore leaves the older entry in place.
        /// </summary>
        private void SetAdressToSend()
        {
            for(int i = 0; i < Singleton<StatementSender>.Instance.LRSAdresses.Count; i++)
            {
                if(Singleton<StatementSender>.Instance.LRSAdresses[i].url.StartsWith(GET_BASE_XAPI_URL))
                {
                    Singleton<StatementSender>.Instance.LRSAdresses.RemoveAt(i);
                    break;
                }
            }
            Singleton<StatementSender>.Instance.LRSAdresses.Add(new LRSAdresseData() { url = sendStatementsURL, authKey = authToUse });
        }

        public void SetAuthKey(bool isAccessToken)
        {
            useAccessToken = isAccessToken;
            // When either flag is false, the header is just "Bearer " with nothing after it.
            authToUse = "Bearer " + ((useAccessToken && IsWeakAnonym) ? accessTokenToUse : "");
            SetAdressToSend();
        }

        /// <summary>
        /// Handles an overflow by swapping the lost statement's object for a new activity. The
        /// quantity is the old quantity plus one, the start time is kept, and the stop time becomes
        /// now. For example, a quantity of 4 becomes 5.
        /// </summary>
        private void CallbackMaxStatementsReached()
        {
            if (lostStatement == null)
            {
                lostStatement = StatementBuilder.LostStatement();
            }

            Activity activity = new Activity();
            activity.id = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].uri;
            activity.definition = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].definition.DeepClone();
            activity.definition.extensions = new JObject();
            try
            {
                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString(), (int)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()) + 1);
                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString(), ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()));
                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString(), DateTime.Now);
            }
            catch (Exception)
            {
                // If the old values cannot be read, a new lost statement is built and the
                // exception is rethrown. StatementManager's try/catch around the event then logs
                // it and refuses the statement.
                lostStatement = StatementBuilder.LostStatement();
                throw;
            }

            lostStatement.@object = activity;
        }


        /// <summary>
        /// Runs before each send. It adds the lost statement object itself to listStatements,
        /// bypassing CheckRightStatement, so neither capacity nor authorization applies. It then
        /// snapshots the quantity and timestamps. Overflows that happen during the send keep
        /// raising the live quantity while the snapshot stays fixed.
        /// </summary>
        private void TryAddLostStatementInList()
        {
            if (lostStatement != null && !isLostStatementAdded)
            {
                isLostStatementAdded = true;

                Singleton<StatementManager>.Instance.listStatements.Add(lostStatement);

                lostStatementActivitySent = new Activity();
                lostStatementActivitySent.id = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].uri;
                lostStatementActivitySent.definition = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].definition.DeepClone();
                lostStatementActivitySent.definition.extensions = new JObject();
                lostStatementActivitySent.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString(), (int)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()));
                lostStatementActivitySent.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString(), ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()));
                lostStatementActivitySent.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString(), ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()));
            }
        }

        /// <summary>
        /// After a full or partial success, the sent quantity is subtracted from the live quantity.
        /// If nothing was added since the snapshot, the lost statement is cleared. If statements
        /// were added, say 5 were sent and the live count reached 7, it keeps 2, starting at the
        /// snapshot's stop time. For any other result the flag stays set, so later sends do not
        /// queue it again.
        /// </summary>
        private void CallbackAllResultsCallbackReceivedHandler(StatementSender.ResultState resultState)
        {
            switch (resultState)
            {
                case StatementSender.ResultState.AllSucceed:
                case StatementSender.ResultState.PartialSucceed:
                    isLostStatementAdded = false;

                    if (lostStatement != null)
                    {
                        if (lostStatementActivitySent != null)
                        {
                            if ((int)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()) - (int)lostStatementActivitySent.definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()) <= 0)
                            {
                                lostStatement = null;
                            }
                            else
                            {
                                Activity activity = new Activity();
                                activity.id = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].uri;
                                activity.definition = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].definition.DeepClone();
                                activity.definition.extensions = new JObject();
                                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString(), (int)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()) - (int)lostStatementActivitySent.definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()));
                                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString(), lostStatementActivitySent.definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()));
                                activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString(), ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()));

                                lostStatement.@object = activity;
                            }

                        }
                    }
                    break;
            }

            // The snapshot is dropped whatever the result, so the next send takes a fresh one.
            lostStatementActivitySent = null;
        }

        /// <summary>
        /// Writes the lost statement as JSON with type names. A null lost statement is written too,
        /// as the JSON literal null. The hash is computed over a second serialization of the same
        /// object with the same settings, so it matches the text in the file.
        /// </summary>
        private void SaveLostStatementData()
        {
            Directory.CreateDirectory(DATAPATH);

            FileStream fileStream;
            if (!File.Exists(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME)))
            {
                fileStream = File.Create(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME));
            }
            else
            {
                // OpenOrCreate does not truncate the file, so a shorter write leaves older bytes
                // after it. ReadString in LoadLostStatementData reads only the length-prefixed
                // string, so those bytes are never read.
                fileStream = File.Open(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME), FileMode.OpenOrCreate);
            }

            BinaryWriter writer = new BinaryWriter(fileStream);

            writer.Write(JsonConvert.SerializeObject(lostStatement, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All }));
            writer.Flush();
            fileStream.Close();

            PlayerPrefs.SetString(PLAYERPREF_LA_LOST_STATEMENT_HASH_KEY, XAPITools.Encrypt(JsonConvert.SerializeObject(lostStatement, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All })));
        }

        /// <summary>
        /// Reads LostST.dat, checks its hash the same way LoadLocal does, and merges it with any
        /// lost statement already in memory. The file is deleted afterwards in every case,
        /// including a hash mismatch, where the early return still runs the finally block.
        /// </summary>
        private void LoadLostStatementData()
        {
            if (File.Exists(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME)))
            {
                FileStream fileStream = new FileStream(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME), FileMode.Open);

                try
                {
                    BinaryReader reader = new BinaryReader(fileStream);
                    string json = reader.ReadString();
                    Statement fileStatement = new Statement();

                    if(PlayerPrefs.HasKey(PLAYERPREF_LA_LOST_STATEMENT_HASH_KEY))
                    {
                        if (PlayerPrefs.GetString(PLAYERPREF_LA_LOST_STATEMENT_HASH_KEY) != XAPITools.Encrypt(json))
                        {
                            Debug.Log("Différences dans les lost statements, delete des lost statements... :c");
                            Debug.Log(PlayerPrefs.GetString(PLAYERPREF_LA_LOST_STATEMENT_HASH_KEY));
                            Debug.Log(XAPITools.Encrypt(json));
                            return;
                        }
                        else
                        {
                            fileStatement = JsonConvert.DeserializeObject<Statement>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });

                        }
                    }
                    else
                    {
                        fileStatement = JsonConvert.DeserializeObject<Statement>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });
                    }

                    // Merging adds the two quantities and keeps the earlier start and the later
                    // stop. For example, 3 in memory and 4 from the file give 7, covering both
                    // periods.
                    if (lostStatement != null)
                    {
                        var resultStart = DateTime.Compare((DateTime)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()), (DateTime)((Activity)fileStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()));
                        var resultStop = DateTime.Compare((DateTime)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()), (DateTime)((Activity)fileStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()));

                        Activity activity = new Activity();
                        activity.id = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].uri;
                        activity.definition = StatementReader.STATEMENTS.Activities["STATEMENT_ACTIVITY"].definition.DeepClone();
                        activity.definition.extensions = new JObject();
                        activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString(), (int)((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()) + (int)((Activity)fileStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["QUANTITY_EXTENSION"].uri.ToString()));
                        // resultStart > 0 means the in-memory start is later, so the file's start
                        // is used. resultStop < 0 means the in-memory stop is earlier, so the
                        // file's stop is used.
                        activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString(), resultStart > 0 ? ((Activity)fileStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()) : ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_START_EXTENSION"].uri.ToString()));
                        activity.definition.extensions.Add(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString(), resultStop < 0 ? ((Activity)fileStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()) : ((Activity)lostStatement.@object).definition.extensions.GetValue(StatementReader.STATEMENTS.Extensions["TIMESTAMP_STOP_EXTENSION"].uri.ToString()));

                        lostStatement.@object = activity;
                    }
                    else
                    {
                        lostStatement = fileStatement;
                    }
                }
                catch (Exception e) when (e is SerializationException || e is IOException || e is JsonException)
                {
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                finally
                {
                    fileStream.Close();

                    File.Delete(Path.Combine(DATAPATH, SAVE_LOST_STATEMENT_FILE_NAME));
                }
            }
            else
            {
                // There is no file yet, so one is written from the current state. This also stores
                // a matching hash.
                SaveLostStatementData();
            }

        }
    }
}
