/*
 * Collects pending xAPI statements from StatementManager into batches and posts each batch as one
 * JSON body to every configured record store address, then reports a combined outcome. A batch
 * starts from Update, which forces a check every maxTimeSendData seconds, or from
 * NewStatementAdded, which sends early when the queue is long or the last attempt is old.
 * CreateRequestStatements copies the queue into listStatementsSent and starts one SendStatements
 * coroutine per valid address, recording each in dictionnayCoroutines. EndCallBackSendCoroutine
 * marks each slot as it finishes. When no slot is still in progress, it raises
 * OnAllResultsCallbackReceived and removes the copied statements from the queue. No new batch
 * starts while slots remain or CreateRequestsCoroutine is set.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Newtonsoft.Json;
using UnityEngine.Networking;
using System.Linq;

namespace Misalia.Xapi
{
    public class StatementSender : Singleton<StatementSender>
    {
        /// <summary>
        /// Seconds between forced checks in Update. A new statement also triggers a send once the
        /// last attempt is older than this.
        /// </summary>
        protected float maxTimeSendData = 5.0f;

        /// <summary>
        /// A new statement triggers a send once the queue holds more than this many, so with 5 the
        /// sixth pending statement starts a batch.
        /// </summary>
        protected int maxNbSendData = 5;

        /// <summary>
        /// Filled in Awake from the LRSAdresses text resource. An entry lacking url or authKey is
        /// skipped when sending.
        /// </summary>
        [HideInInspector]
        public List<LRSAdresseData> LRSAdresses = new List<LRSAdresseData>();

        public delegate void OnBeforeSendStatementsHandler();
        /// <summary>
        /// Raised before the queue is copied, so statements that handlers add here go into this
        /// batch.
        /// </summary>
        public event OnBeforeSendStatementsHandler OnBeforeSendStatement;

        private enum RequestState
        {
            InProgress,
            Failed,
            Succeed
        }

        public enum ResultState
        {
            PartialSucceed,
            AllFailed,
            AllSucceed
        }

        public delegate void OnAllResultsCallbackReceivedHandler(ResultState resultState);
        public event OnAllResultsCallbackReceivedHandler OnAllResultsCallbackReceived;

        /// <summary>
        /// One slot per address that got a request, keyed by its index in LRSAdresses. A non-empty
        /// dictionary means a batch is still awaiting replies.
        /// </summary>
        private Dictionary<int, KeyValuePair<Coroutine, RequestState>> dictionnayCoroutines = new Dictionary<int, KeyValuePair<Coroutine, RequestState>>();

        protected float lastTrySendTimeStamp;

        /// <summary>
        /// Copy of the queue taken when a batch starts, so statements added while requests are in
        /// flight survive the later removal.
        /// </summary>
        protected List<Statement> listStatementsSent;

        /// <summary>
        /// Non-null while requests are still being started. It blocks new batches and holds every
        /// SendStatements coroutine back from reporting.
        /// </summary>
        private Coroutine CreateRequestsCoroutine;

        /// <summary>
        /// Subscribes to StatementManager, so that singleton must be reachable when this object
        /// wakes.
        /// </summary>
        void Awake()
        {
            Singleton<StatementManager>.Instance.OnAddNewStatement += NewStatementAdded;

            dictionnayCoroutines = new Dictionary<int, KeyValuePair<Coroutine, RequestState>>();

            listStatementsSent = new List<Statement>();

            lastTrySendTimeStamp = Time.time;

            // A missing resource makes the text read throw, and the catch logs an error and keeps
            // an empty list. A JSON null leaves the default list as it is.
            try
            {
                if (JsonConvert.DeserializeObject<List<LRSAdresseData>>(Resources.Load<TextAsset>("LRSAdresses").text) != null)
                {
                    LRSAdresses = JsonConvert.DeserializeObject<List<LRSAdresseData>>(Resources.Load<TextAsset>("LRSAdresses").text);
                }
            }
            catch (System.Exception)
            {
                Debug.LogError("Aucune adresse défini pour les LA!");
                if (LRSAdresses == null)
                {
                    LRSAdresses = new List<LRSAdresseData>();
                }
            }
        }

        void Update()
        {
            // The stamp is reset even when nothing is sent, so a forced check runs about every
            // maxTimeSendData seconds.
            if (Time.time - lastTrySendTimeStamp > maxTimeSendData)
            {
                lastTrySendTimeStamp = Time.time;
                if (CheckShouldSendStatements(true))
                {
                    CreateRequestsCoroutine = StartCoroutine(CreateRequestStatements());
                }
            }
        }

        void NewStatementAdded()
        {
            if (CheckShouldSendStatements())
            {
                CreateRequestsCoroutine = StartCoroutine(CreateRequestStatements());
            }
        }

        IEnumerator CreateRequestStatements()
        {
            if (OnBeforeSendStatement != null)
                OnBeforeSendStatement();

            dictionnayCoroutines.Clear();
            // GetRange over the whole list returns a separate list, so later queue changes do not
            // alter the copy.
            listStatementsSent = Singleton<StatementManager>.Instance.listStatements.GetRange(0, Singleton<StatementManager>.Instance.listStatements.Count);

            StatementRequestData dataToSend = new StatementRequestData();
            dataToSend.version = "0.1";
            dataToSend.anonym = !Singleton<StatementMisaliaConnection>.Instance.IsWeakAnonym;
            // The live queue is referenced here but serialized on the next line, before any yield,
            // so the body matches the copy.
            dataToSend.statements = Singleton<StatementManager>.Instance.listStatements;

            string jsonDataToSend = JsonConvert.SerializeObject(dataToSend);

            Debug.Log(jsonDataToSend);

            List<LRSAdresseData> localListAdresses = LRSAdresses;
            lock (localListAdresses)
            {
                for (int i = 0; i < LRSAdresses.Count; i++)
                {
                    // Addresses without url or authKey get no slot, so slot keys can have gaps.
                    if (string.IsNullOrEmpty(LRSAdresses[i].url) || string.IsNullOrEmpty(LRSAdresses[i].authKey))
                    {
                        Debug.LogError("url ou authkey pas set!");
                        continue;
                    }
                    string url = LRSAdresses[i].url;
                    // Appends the statements resource unless the URL already ends with
                    // /statements. A URL ending in /data or /data/ becomes /data/statements, and
                    // one ending in /statements is kept.
                    if (url.LastIndexOf("/statements") < url.Length - 1 && url.LastIndexOf("/statements") + "/statements".Length - 1 != url.Length - 1)
                    {
                        if (url.LastIndexOf("/") != url.Length - 1) url += "/";
                        url += "statements";
                    }
                    // Put attaches the JSON as the raw upload body, and switching the method then
                    // sends that body as a POST.
                    UnityWebRequest uwr = UnityWebRequest.Put(url, jsonDataToSend);
                    uwr.method = "POST";
                    uwr.useHttpContinue = false;
                    uwr.SetRequestHeader("X-Experience-API-Version", StatementMisaliaConnection.BASE_XAPI_VERSION);
                    uwr.SetRequestHeader("Content-Type", "application/json");
                    uwr.SetRequestHeader("Authorization", LRSAdresses[i].authKey);
                    Debug.Log(uwr.url);

                    // In debug mode no request starts and no slot is added.
                    if (!XAPIConfig.DEBUG_MODE)
                        dictionnayCoroutines.Add(i, new KeyValuePair<Coroutine, RequestState>(StartCoroutine(SendStatements(uwr, i)), RequestState.InProgress));

                    // Yields a frame per address, so CreateRequestsCoroutine stays set across
                    // several frames.
                    yield return null;
                }
            }
            // Debug mode drops the queued statements without sending them.
            if (XAPIConfig.DEBUG_MODE)
            {
                Singleton<StatementManager>.Instance.listStatements.Clear();
            }
            else
            {
                lastTrySendTimeStamp = Time.time;
            }
            // Clearing this releases the waiting SendStatements coroutines.
            CreateRequestsCoroutine = null;
        }

        /// <summary>
        /// Refuses when the manager is not ready, not authorized, offline, busy or empty. Otherwise
        /// it allows a send on force, on a queue longer than maxNbSendData, or on an attempt older
        /// than maxTimeSendData.
        /// </summary>
        bool CheckShouldSendStatements(bool force = false)
        {
            if (!Singleton<StatementManager>.Instance.isReadyToSendData)
            {
                return false;
            }

            // Without authorization the queue and any copy are discarded, not kept for later.
            if (!Singleton<StatementManager>.Instance.authorizeToSendData)
            {
                if (Singleton<StatementManager>.Instance.listStatements.Count > 0)
                {
                    Singleton<StatementManager>.Instance.listStatements.Clear();
                }

                if (listStatementsSent.Count > 0)
                {
                    listStatementsSent.Clear();
                }

                return false;
            }

            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                return false;
            }

            if (dictionnayCoroutines.Count > 0 || CreateRequestsCoroutine != null)
            {
                return false;
            }

            if (Singleton<StatementManager>.Instance.listStatements.Count == 0)
            {
                return false;
            }

            if (force)
            {
                return true;
            }

            if (Singleton<StatementManager>.Instance.listStatements.Count > maxNbSendData)
            {
                return true;
            }

            if (Time.time - lastTrySendTimeStamp > maxTimeSendData)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Sends one request and reports to EndCallBackSendCoroutine with the slot index assigned
        /// in CreateRequestStatements, once that has started the requests of every store.
        /// </summary>
        IEnumerator SendStatements(UnityWebRequest uwr, int index)
        {
            yield return uwr.SendWebRequest();
            // A reply arriving before every slot exists would find no slot in progress and close
            // the batch early, clearing slots still to come.
            while (CreateRequestsCoroutine != null)
                yield return null;

            // A 400 is also an HTTP error, so it is counted as failed below.
            if (uwr.responseCode == 400)
            {
                Debug.LogError("Statements envoyés invalide");
            }

            if (uwr.isNetworkError || uwr.isHttpError)
            {
                Debug.LogError("Erreur LRS : " + uwr.error);
                Debug.Log(uwr.downloadHandler.text);
            }
            else if (uwr.responseCode == 200)
            {
                Debug.Log(uwr.downloadHandler.text);
            }
            if (uwr.isDone)
            {
                EndCallBackSendCoroutine(index, uwr.isNetworkError || uwr.isHttpError);
                uwr.Dispose();
            }
        }

        void EndCallBackSendCoroutine(int index, bool IsNetworkError)
        {
            dictionnayCoroutines[index] = new KeyValuePair<Coroutine, RequestState>(null, IsNetworkError ? RequestState.Failed : RequestState.Succeed);
            // Only the last slot to report gets past here, raising the event and updating the
            // queue.
            if (dictionnayCoroutines.Any(x => x.Value.Value == RequestState.InProgress))
            {
                return;
            }

            // With three addresses, failed, failed and succeeded give PartialSucceed, while three
            // failures give AllFailed.
            if (dictionnayCoroutines.All(x => x.Value.Value == RequestState.Failed))
            {
                if (OnAllResultsCallbackReceived != null)
                {
                    OnAllResultsCallbackReceived(ResultState.AllFailed);
                }
            }
            else if (dictionnayCoroutines.All(x => x.Value.Value == RequestState.Succeed))
            {
                if (OnAllResultsCallbackReceived != null)
                {
                    OnAllResultsCallbackReceived(ResultState.AllSucceed);
                }
            }
            else
            {
                if (OnAllResultsCallbackReceived != null)
                {
                    OnAllResultsCallbackReceived(ResultState.PartialSucceed);
                }
            }
            // Copied statements are removed whatever the outcome, including AllFailed. Statements
            // added after the batch began stay queued.
            Singleton<StatementManager>.Instance.listStatements = Singleton<StatementManager>.Instance.listStatements.Except(listStatementsSent).ToList();
            listStatementsSent.Clear();

            // Emptying the slots ends the batch, so CheckShouldSendStatements can allow the next
            // one.
            dictionnayCoroutines.Clear();
        }
    }
}
