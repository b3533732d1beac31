/*
 * Keeps the in-memory waiting list of xAPI statements, checks each statement before it is queued,
 * and saves the list between runs. Start calls LoadLocal, which reads LA.dat, checks it against
 * the hash stored in PlayerPrefs, appends the statements it holds and deletes the file. SaveLocal
 * writes the whole list back and stores a new hash; it runs at quit and on every pass of
 * RegularSaveCoroutine. Events let listeners add their own work before each save or load, after a
 * statement is queued, and when the queue is full. All of this state lives on one persistent
 * singleton.
 */
using System.IO;
using System.Collections.Generic;
using Newtonsoft.Json;
using UnityEngine;
using System.Runtime.Serialization;
using System;
using Newtonsoft.Json.Linq;

namespace Misalia.Xapi
{
    public class StatementManager : Singleton<StatementManager>
    {
        public static string StatementPath { get { return Path.Combine(Application.streamingAssetsPath, "Statements.json"); } }
        public static string DATAPATH { get { return Path.Combine(Application.persistentDataPath, "PlayersData/"); } }

        [HideInInspector]
        public int maxNbWaitingStatementsToSend = 100;

        [HideInInspector]
        public List<Statement> listStatements = new List<Statement>();
        /// <summary>
        /// In the code shown, this list is only ever emptied, together with the waiting list, when
        /// sending is not authorized.
        /// </summary>
        private List<Statement> listStatementsSent = new List<Statement>();

        private Dictionary<string, string> dictionaryGUID = new Dictionary<string, string>();

        /// <summary>
        /// Awake sets a new value, so every application run gets its own session id.
        /// </summary>
        [HideInInspector]
        public Guid currentSessionGUID;



        #region Events
        public delegate void OnAddNewStatementHandler();
        public event OnAddNewStatementHandler OnAddNewStatement;

        public delegate void OnMaxStatementsReachedHandler();
        public event OnMaxStatementsReachedHandler OnMaxStatementsReached;

        public delegate void OnSaveLocalLADataHandler();
        /// <summary>
        /// Raised at the start of SaveLocal, before the list is serialized, so listeners can save
        /// their own data at the same time.
        /// </summary>
        public event OnSaveLocalLADataHandler OnSaveLocalLAData;

        public delegate void OnLoadLocalLADataHandler();
        /// <summary>
        /// Raised at the start of LoadLocal, before LA.dat is read.
        /// </summary>
        public event OnLoadLocalLADataHandler OnLoadLocalLAData;
        #endregion



        private Coroutine currentRegularSaveCoroutine;

        [HideInInspector]
        public bool isReadyToSendData;

        [HideInInspector]
        public bool authorizeToSendData;

        void Awake()
        {
            // The queue and its event subscriptions outlive scene loads, because the object is
            // never destroyed when a new scene loads.
            DontDestroyOnLoad(gameObject);
            isReadyToSendData = false;
            authorizeToSendData = true;
            currentSessionGUID = Guid.NewGuid();
        }
        
        void Start()
        {
            LoadLocal();
        }

        void OnApplicationQuit()
        {
            SaveLocal();
        }

        /// <summary>
        /// Coroutine for saving the statement waiting list every 3 seconds.
        /// </summary>
        /// <returns></returns>
        public System.Collections.IEnumerator RegularSaveCoroutine()
        {
            // Each pass saves right away, waits 3 seconds, and then starts a new copy of itself;
            // the field always holds the newest copy's handle.
            SaveLocal();
            yield return new WaitForSeconds(3);
            currentRegularSaveCoroutine = StartCoroutine(RegularSaveCoroutine());
        }

        #region SaveManager
        /// <summary>
        /// Loaded statements are added after whatever listStatements already holds; they do not
        /// replace it.
        /// </summary>
        public void LoadLocal()
        {
            if(OnLoadLocalLAData != null)
            {
                OnLoadLocalLAData.Invoke();
            }

            if (File.Exists(Path.Combine(DATAPATH, "LA.dat")))
            {
                FileStream fileStream = new FileStream(Path.Combine(DATAPATH, "LA.dat"), FileMode.Open);

                try
                {
                    BinaryReader reader = new BinaryReader(fileStream);
                    string json = reader.ReadString();
                    List<Statement> fileList = new List<Statement>();

                    // If an earlier SaveLocal stored a hash, the file is accepted only when
                    // XAPITools.Encrypt of its text matches that hash. On a mismatch fileList
                    // stays empty, so the saved statements are dropped. If no hash was ever
                    // stored, the file is accepted as it is.
                    if(PlayerPrefs.HasKey("LAHashKey"))
                    {
                        if (PlayerPrefs.GetString("LAHashKey") != XAPITools.Encrypt(json))
                        {
                            Debug.Log("Différences dans les statements, delete des statements... :(");
                            Debug.Log(PlayerPrefs.GetString("LAHashKey"));
                            Debug.Log(XAPITools.Encrypt(json));
                        }
                        else
                        {
                            fileList = JsonConvert.DeserializeObject<List<Statement>>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });

                        }
                    }
                    else
                    {
                        fileList = JsonConvert.DeserializeObject<List<Statement>>(json, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });
                    }

                    foreach (Statement s in fileList)
                    {
                        listStatements.Add(s);
                    }

                }
                catch (Exception e) when (e is SerializationException || e is IOException || e is JsonException)
                {
                    Debug.Log("Failed to deserialize. Reason: " + e.Message);
                }
                finally
                {
                    // The file is closed and deleted in every case: loaded, rejected or failed.
                    // The statements then exist only in memory until the next SaveLocal.
                    fileStream.Close();

                    File.Delete(Path.Combine(DATAPATH, "LA.dat"));
                }
            }
            else
            {
                // There is no file yet, so one is written now from the current list (which may be
                // empty). This also stores a hash that matches it.
                SaveLocal();
            }
        }

        /// <summary>
        /// Overwrites LA.dat with the whole waiting list as JSON that carries type names.
        /// BinaryWriter writes it as a length-prefixed string, so LoadLocal's ReadString reads back
        /// exactly that text. The hash of the same JSON is then stored for LoadLocal to check.
        /// </summary>
        public void SaveLocal()
        {
            if (OnSaveLocalLAData != null)
            {
                OnSaveLocalLAData.Invoke();
            }

            Directory.CreateDirectory(DATAPATH);
            string json = JsonConvert.SerializeObject(listStatements, new JsonSerializerSettings { TypeNameHandling = TypeNameHandling.All });

            FileStream fileStream = File.Create(Path.Combine(DATAPATH, "LA.dat"));
            BinaryWriter writer = new BinaryWriter(fileStream);
            writer.Write(json);
            writer.Flush();
            fileStream.Close();

            PlayerPrefs.SetString("LAHashKey", XAPITools.Encrypt(json));
        }

        public void DeleteLocal()
        {
            if (File.Exists(Path.Combine(DATAPATH, "LA.dat")))
            {
                File.Delete(Path.Combine(DATAPATH, "LA.dat"));
            }
        }
        #endregion

        /// <summary>
        /// Configure the statement and add directly in the waiting list.
        /// </summary>
        /// <param name="statement"></param>
        public void AddStatementToWaitingList(Statement statement)
        {
            // OnAddNewStatement fires only when the statement was actually added to the list.
            if (CheckRightStatement(statement))
            {
                listStatements.Add(statement);

                if (OnAddNewStatement != null)
                {
                    OnAddNewStatement.Invoke();
                }
            }
            else
            {
                Debug.LogError("Statement non validé !");
            }
        }

        /// <summary>
        /// The checks run in this order: authorization, actor, verb, capacity. When sending is not
        /// authorized, both lists are emptied as well, so statements already queued are thrown away
        /// too, not just the new one.
        /// </summary>
        private bool CheckRightStatement(Statement statement)
        {
            if (!authorizeToSendData)
            {
                if (listStatements.Count > 0)
                {
                    listStatements.Clear();
                }

                if (listStatementsSent.Count > 0)
                {
                    listStatementsSent.Clear();
                }

                Debug.LogError("Statement non authorisé à être envoyé !");
                return false;
            }

            if (statement.actor == null)
            {
                Debug.LogError("Actor null");
                return false;
            }

            if (statement.verb == null)
            {
                Debug.LogError("Verb null");
                return false;
            }

            if (listStatements.Count >= maxNbWaitingStatementsToSend)
            {
                // If an OnMaxStatementsReached handler throws, the error is logged, and the
                // statement is still refused.
                try
                {
                    OnMaxStatementsReached?.Invoke();
                }
                catch (Exception)
                {
                    Debug.LogError("Error on LA Main : Can't process Max Statements Reached");
                }
                return false;
            }
            return true;
        }

        /// <summary>
        /// Empties only the waiting list. The sent list and LA.dat are left as they are.
        /// </summary>
        public void WipeStatements()
        {
            listStatements.Clear();
        }
    }
}
