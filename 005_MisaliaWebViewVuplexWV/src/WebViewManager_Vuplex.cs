/*
 * Shows web content from a Vuplex canvas web view as a singleton overlay, with a background, a
 * waiting panel, an error panel and an optional on-screen log. Each public open call goes through
 * the private OpenWebView. It initializes the prefab on first use, applies an optional resolution
 * and runs one load action: a URL, HTML or a posted message. The Vuplex load-progress callback
 * then moves the shared WebViewState to Loading, Opened or Failed and toggles the panels to match.
 * Closing only hides the view and its background, so a later open reuses the initialized web view
 * and its handlers. Static events pass messages, URL changes and load calls on to listeners.
 */
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;
using System.Collections.Generic;
using System.Threading.Tasks;
using TMPro;
using Misalia.WebView.Tools;
using Cysharp.Threading.Tasks;
using Vuplex.WebView.Internal;

namespace Misalia.WebView.VuplexWV
{
    /// <summary>
    /// WebViewManager class: A singleton Web View that can be used for displaying web content inside of  your application.
    /// Use this Web View manager as follows:
    /// <para>i. OpenWebView_Url(string url, float resolution) or OpenWebView_Html(string html, float resolution) to open the Web View</para>
    /// <para>ii. CloseWebView() to close the Web View</para>
    /// </summary>
    public class WebViewManager_Vuplex : Singleton<WebViewManager_Vuplex>
    {
        /// <summary>
        /// Prefix put before every console line, colored with Unity rich-text tags.
        /// </summary>
        private const string NAME_FOR_LOG = "<color=#12bae9ff>[WebViewManager_Vuplex]</color>";

        #region UI elements
        /// <summary>
        /// Its active state also serves as the "closed" flag: the load-progress handler ignores
        /// Started, Finished and Updated events while the background is inactive.
        /// </summary>
        [SerializeField]
        private GameObject _background = null;

        [SerializeField]
        private Button _closeButton = null;

        [SerializeField]
        private CanvasWebViewPrefab _canvasWebView = null;

        /// <summary>
        /// Shown while initializing or while a load runs with the web view hidden; hidden again by
        /// a Finished or Failed event.
        /// </summary>
        [SerializeField]
        private GameObject _waitingPanel = null;

        /// <summary>
        /// Activated on a failed load; Init wires its close button to CloseWebView.
        /// </summary>
        [SerializeField]
        private ErrorPanelHandler _errorPanel;

        /// <summary>
        /// Written only when _logState is OnScreen; messages accumulate, and nothing in this class
        /// clears them.
        /// </summary>
        [SerializeField]
        private TextMeshProUGUI _logLabel;
        #endregion

        /* Constants */

        public enum WebViewState { NotInitialized, Initializing, Loading, Opened, Failed, Closed };

        /// <summary>
        /// NoLog silences everything, LogOnly writes to the console, and OnScreen also appends each
        /// message to _logLabel.
        /// </summary>
        private enum LogState { NoLog, LogOnly, OnScreen };

        /* Attributes */

        private WebViewState _state;
        /// <summary>
        /// Pairs a URL with optional extra HTTP headers; null headers select the plain LoadUrl
        /// overload.
        /// </summary>
        private class UrlContainer
        {
            public string Url;
            public Dictionary<string, string> AdditionalHttpHeaders;

            public UrlContainer(string url, Dictionary<string, string> additionalHttpHeaders)
            {
                Url = url;
                // Copies the caller's dictionary, so later edits by the caller do not change the
                // request; a null dictionary makes this constructor throw ArgumentNullException.
                AdditionalHttpHeaders = new Dictionary<string, string>(additionalHttpHeaders);
            }

            public UrlContainer(string url)
            {
                Url = url;
                AdditionalHttpHeaders = null;
            }
        }
        /// <summary>
        /// Set for the whole run of CloseWebView, including its await, so a second close request
        /// during that time returns at once.
        /// </summary>
        private bool _isClosing;

        [Header("Debug")]
        [SerializeField]
        private LogState _logState = LogState.LogOnly;
        /// <summary>
        /// Requires a debug build as well, so release builds log nothing whatever _logState is set
        /// to.
        /// </summary>
        private bool LogEnabled => _logState != LogState.NoLog && Debug.isDebugBuild;
        private string Yellowed(object s) => string.Format("<color=yellow>{0}</color>", s);
        private void Log(string message)
        {
            if (!LogEnabled)
                return;

            Debug.Log(NAME_FOR_LOG + " " + message);
            ShowLogOnScreen(message);
        }
        private void LogError(string message)
        {
            if (!LogEnabled)
                return;

            Debug.LogError(NAME_FOR_LOG + " " + message);
            ShowLogOnScreen(message);
        }
        private void LogWarning(string message)
        {
            if (!LogEnabled)
                return;

            Debug.LogWarning(NAME_FOR_LOG + " " + message);
            ShowLogOnScreen(message);
        }
        private void ShowLogOnScreen(string message)
        {
            if (_logState != LogState.OnScreen)
            {
                return;
            }

            // The first message replaces the empty label, and each later one is appended after a
            // newline.
            if (string.IsNullOrEmpty(_logLabel.text))
            {
                _logLabel.text = message;
            }
            else
            {
                _logLabel.text += ("\n" + message);
            }
        }

        /* Properties */

        public CanvasWebViewPrefab CanvasWebView => _canvasWebView;

        public WebViewState State
        {
            get => _state;
            private set 
            { 
                // Logs only on a real change, so setting the same state twice stays silent.
                if (_state != value) { _state = value; Log("State changed: " + Yellowed(value)); } 
            }
        }

        /// <summary>
        /// Desired visibility, stored by each OpenWebView(action, ...) call and applied when the
        /// load reports Finished.
        /// </summary>
        public bool Visible { get; set; }

        /* Events */

        public delegate void OnMessageReceivedEventhandler(object sender, EventArgs<string> eventArgs);
        /// <summary>
        /// Static, so listeners can subscribe before the singleton instance exists.
        /// </summary>
        public static event OnMessageReceivedEventhandler OnMessageReceived;

        public delegate void OnSimpleUrlLoadedEventHandler(string url);
        public static event OnSimpleUrlLoadedEventHandler OnHtmlLoadCall;

        public static event OnSimpleUrlLoadedEventHandler OnUrlLoaded;

        public delegate void OnComplexUrlLoadedEventHandler(string url, Dictionary<string, string> additionalHttpHeaders);
        public static event OnComplexUrlLoadedEventHandler OnUrlLoadCall;

        /// <summary>
        /// Invoked at the end of Init, once the prefab is ready and the handlers are wired.
        /// </summary>
        public static System.Action OnIntialized;
        public static System.Action OnWebViewClosed;

        /* Methods */

        void Start()
        {
            // Turns Chromium logging off for the standalone web view before any web view is
            // opened.
            StandaloneWebView.SetChromiumLogLevel(ChromiumLogLevel.Disabled);
        }

        /// <summary>
        /// Handlers are added here and are never removed by Close, so Init must run only from
        /// NotInitialized; a second run would subscribe every handler twice.
        /// </summary>
        private async Task Init(bool doSomethingAfter = true)
        {
            _background.SetActive(true);

            _canvasWebView.Visible = false;
            _waitingPanel.SetActive(true);

            _canvasWebView.DragMode = DragMode.DragWithinPage;

            State = WebViewState.Initializing;
            await _canvasWebView.WaitUntilInitialized();

            SetUpKeyboards();

            _canvasWebView.WebView.LoadProgressChanged += WebView_LoadProgressChanged;
            _canvasWebView.WebView.UrlChanged += WebView_UrlChanged;
            _canvasWebView.WebView.MessageEmitted += ReceiveMessage;
            _closeButton.onClick.AddListener(() => CloseWebView());
            _errorPanel.CloseButton.onClick.AddListener(() => CloseWebView());

            // With doSomethingAfter false (the parameterless open), no load follows, so the
            // waiting panel is hidden now. Otherwise it stays up until a Finished or Failed event
            // hides it.
            _waitingPanel.SetActive(doSomethingAfter);
            OnIntialized?.Invoke();
            // Going straight to Opened releases any IsOpen call waiting on this initialization.
            State = WebViewState.Opened;
        }

        /// <summary>
        /// Waits until the state settles on Opened, Failed or Closed and reports true only for
        /// Opened. If a load never finishes, fails or is closed, this never returns, and neither do
        /// the open and close calls that await it.
        /// </summary>
        private async Task<bool> IsOpen()
        {
            await UniTask.WaitUntil
            (() =>
            {
                return State == WebViewState.Opened || State == WebViewState.Failed || State == WebViewState.Closed;
            }
            );

            return State == WebViewState.Opened;
        }

        private void SetUpKeyboards()
        {
            // The prefab's own keyboard handling is disabled so that key input arrives only
            // through the native listener below.
            _canvasWebView.KeyboardEnabled = false;
            var nativeKeyboardListener = NativeKeyboardListener.Instantiate();

            nativeKeyboardListener.KeyDownReceived += (object sender, KeyboardEventArgs eventArgs) => {
                // Web views that implement IWithKeyDownAndUp get separate down and up events with
                // modifiers. Others get only SendKey on key down, so their key-up events are
                // dropped.
                var webViewWithKeyDownUp = _canvasWebView.WebView as IWithKeyDownAndUp;
                if (webViewWithKeyDownUp != null)
                {
                    webViewWithKeyDownUp.KeyDown(eventArgs.Key, eventArgs.Modifiers);
                } else
                {
                    _canvasWebView.WebView.SendKey(eventArgs.Key);
                }
            };

            nativeKeyboardListener.KeyUpReceived += (object sender, KeyboardEventArgs eventArgs) => {
                var webViewWithKeyDownUp = _canvasWebView.WebView as IWithKeyDownAndUp;
                if (webViewWithKeyDownUp != null)
                {
                    webViewWithKeyDownUp.KeyUp(eventArgs.Key, eventArgs.Modifiers);
                }
            };
        }

        //-------------- Actions --------------//

        private void ReceiveMessage(object sender, EventArgs<string> eventArgs)
        {
            Log("Message received: " + Yellowed(eventArgs.Value));
            OnMessageReceived?.Invoke(sender, eventArgs);
        }

        private void WebView_UrlChanged(object sender, UrlChangedEventArgs eventArgs)
        {
            Log("Url changed: " + Yellowed(eventArgs.Url));
            OnUrlLoaded?.Invoke(eventArgs.Url);
        }

        private void WebView_LoadProgressChanged(object sender, ProgressChangedEventArgs eventArgs)
        {
            // Treats an inactive background as closed and returns true to skip the state change.
            // Example: Close runs during a load, setting Closed and hiding the background. A
            // Finished event that arrives afterwards is only logged, and State stays Closed.
            bool StateNotChanged(WebViewState state)
            {
                var isClosed = !_background.activeInHierarchy;
                if (isClosed)
                {
                    Log("Web View was closed during loading: " + Yellowed($"State not changed to {state}"));
                }
                return isClosed;
            }
            switch (eventArgs.Type)
            {
                case ProgressChangeType.Started:
                    if (StateNotChanged(WebViewState.Loading)) return;
                    if (!_canvasWebView.Visible) _waitingPanel.SetActive(true);
                    State = WebViewState.Loading;
                    break;
                case ProgressChangeType.Finished:
                    if (StateNotChanged(WebViewState.Opened)) return;
                    // Example: after Init the view is hidden and Visible is true, so the waiting
                    // panel goes off and the view is shown. When the two values already match,
                    // both are left as they are.
                    if (Visible != _canvasWebView.Visible)
                    {
                        _waitingPanel.SetActive(false);
                        _canvasWebView.Visible = Visible;
                    }
                    State = WebViewState.Opened;
                    break;
                // Unlike the other cases there is no closed check here, so a failure always shows
                // the error panel and sets Failed.
                case ProgressChangeType.Failed:
                    _canvasWebView.Visible = false;
                    _waitingPanel.SetActive(false);
                    _errorPanel.gameObject.SetActive(true);
                    State = WebViewState.Failed;
                    break;
                // Handled the same way as Started.
                case ProgressChangeType.Updated:
                    Log("Progress Updated: should not happen");
                    if (StateNotChanged(WebViewState.Loading)) return;
                    if (!_canvasWebView.Visible) _waitingPanel.SetActive(true);
                    State = WebViewState.Loading;
                    break;
            }
        }

        //-------------- Private Methods --------------//

        private async Task OpenWebView(System.Action action, bool visible, float resolution = 0)
        {
            // Stored before branching because the Finished handler reads it later to decide the
            // view's visibility.
            Visible = visible;
            switch (State)
            {
                case WebViewState.NotInitialized:
                    await Init();
                    ApplyResolution();
                    action();
                    break;
                case WebViewState.Initializing:
                    // Another call is still running Init, so this waits for it to settle before
                    // loading into the same web view.
                    await IsOpen();
                    ApplyResolution();
                    action();
                    break;
                case WebViewState.Loading:
                    ApplyResolution();
                    action();
                    break;
                case WebViewState.Opened:
                    ApplyResolution();
                    action();
                    break;
                case WebViewState.Failed:
                    // Hides the previous error before the retry; a new failure shows it again.
                    _errorPanel.gameObject.SetActive(false);
                    ApplyResolution();
                    action();
                    break;
                // A closed view is only hidden, not destroyed, so reopening just reactivates the
                // background, shows the view and reuses the existing webview and its handlers.
                case WebViewState.Closed:
                    _background.gameObject.SetActive(true);
                    _waitingPanel.SetActive(false);
                    _canvasWebView.Visible = Visible;
                    State = WebViewState.Opened;
                    ApplyResolution();
                    action();
                    break;
            }
            // Every open path ends here, so the returned Task completes only after the load has
            // finished, failed or been closed, not when the load was merely started.
            await IsOpen();

            // Only a positive resolution is applied. The overloads without one pass 0, which keeps
            // the current prefab resolution.
            void ApplyResolution()
            {
                if (resolution > 0)
                {
                    _canvasWebView.Resolution = resolution;
                }
            }
        }

        // Async methods

        // Opens Web View and loads url
        public async Task OpenWebView_Url(string url)
        {
            await OpenWebView_Url(url, visible: true);
        }

        // Opens Web View and loads url
        public async Task OpenWebView_Url(string url, bool visible)
        {
            await OpenWebView(() => LoadUrl(url), visible: visible);
        }

        // Opens Web View and loads url (adjusting resolution)
        public async Task OpenWebView_Url(string url, float resolution)
        {
            await OpenWebView(() => LoadUrl(url), visible: true, resolution);
        }

        // Opens Web View and loads url (adjusting resolution)
        public async Task OpenWebView_Url(string url, bool visible, float resolution)
        {
            await OpenWebView(() => LoadUrl(url), visible: visible, resolution);
        }

        // Opens Web View and loads url
        public async Task OpenWebView_Url(string url, Dictionary<string, string> additionalHttpHeaders, bool visible = true, float resolution = 0)
        {
            // The container, and so the header copy, is built only when the action runs, which can
            // be after Init has been awaited rather than at call time.
            await OpenWebView(() => LoadUrl(new UrlContainer(url, additionalHttpHeaders)), visible, resolution);
        }

        // Opens Web View and loads html
        public async Task OpenWebView_Html(string html)
        {
            await OpenWebView(() => LoadHtml(html), visible: true);
        }

        // Opens Web View and loads html
        public async Task OpenWebView_Html(string html, bool visible)
        {
            await OpenWebView(() => LoadHtml(html), visible: visible);
        }

        // Opens Web View and loads html (adjusting resolution)
        public async Task OpenWebView_Html(string html, float resolution)
        {
            await OpenWebView(() => LoadHtml(html), visible: true, resolution);
        }

        // Opens Web View and loads html (adjusting resolution)
        public async Task OpenWebView_Html(string html, bool visible, float resolution)
        {
            await OpenWebView(() => LoadHtml(html), visible: visible, resolution);
        }

        // Close
        public async Task CloseWebView()
        {
            // A concurrent close, such as a second button press while waiting on Initializing,
            // returns a completed task without doing anything.
            if (_isClosing)
                return;
            _isClosing = true;

            switch (State)
            {
                case WebViewState.NotInitialized:
                case WebViewState.Closed:
                    Log($"State is {State}: {Yellowed("No need to close Web View")}");
                    break;
                case WebViewState.Initializing:
                    // Waits for Init in another call to finish so that Close does not run against
                    // a half-initialized view.
                    await IsOpen();
                    Close();
                    break;
                case WebViewState.Loading:
                    Close();
                    break;
                case WebViewState.Opened:
                    Close();
                    break;
                case WebViewState.Failed:
                    _errorPanel.gameObject.SetActive(false);
                    Close();
                    break;

            }
            // Reset after every branch, so a later close is accepted again.
            _isClosing = false;
        }

        // Post message to Web View
        public async Task PostMessageToWebView(string data)
        {
            // Goes through OpenWebView, so posting can initialize or reopen the view, set Visible
            // and wait until the state settles; resolution 0 keeps the current resolution.
            await OpenWebView(() => PostMessage(data), true, 0);
        }

        // Post message to Web View
        public async Task PostMessageToWebView(string data, bool visible)
        {
            await OpenWebView(() => PostMessage(data), visible, 0);
        }

        /// <summary>
        /// Opens without loading anything and without waiting on IsOpen. In the Loading, Opened and
        /// Failed states it does nothing, and in Initializing it returns before Init completes.
        /// </summary>
        public async Task OpenWebView()
        {
            switch (State)
            {
                case WebViewState.NotInitialized:
                    await Init(false);
                    break;
                case WebViewState.Initializing:
                    break;
                case WebViewState.Closed:
                    _background.gameObject.SetActive(true);
                    // Reuses the Visible value left by the last open call.
                    _canvasWebView.Visible = Visible;
                    State = WebViewState.Opened;
                    break;
            }
        }

        //-------------- WebView --------------//

        void LoadUrl(string url)
        {
            LoadUrl(new UrlContainer(url));
        }

        void LoadUrl(UrlContainer urlContainer)
        {
            Log("Load Url: " + Yellowed(urlContainer.Url) + (urlContainer.AdditionalHttpHeaders == null ? string.Empty : (" + " + JsonUtility.ToJson(urlContainer.AdditionalHttpHeaders))));
            if (urlContainer.AdditionalHttpHeaders != null)
                _canvasWebView.WebView.LoadUrl(urlContainer.Url, urlContainer.AdditionalHttpHeaders);
            else
                _canvasWebView.WebView.LoadUrl(urlContainer.Url);

            OnUrlLoadCall?.Invoke(urlContainer.Url, urlContainer.AdditionalHttpHeaders);
            // Enabled only after URL loads; LoadHtml leaves this setting as it is.
            _canvasWebView.NativeOnScreenKeyboardEnabled = true;
        }

        void LoadHtml(string html)
        {
            Log("Load Html: " + Yellowed(html));
            _canvasWebView.WebView.LoadHtml(html);
            // Listeners receive the full HTML string as the event argument.
            OnHtmlLoadCall?.Invoke(html);
        }

        void Close()
        {
            //Closing during loading leads to curosr staying when the
            //web content is clicked
            Cursor.SetCursor(null, Vector2.zero, CursorMode.Auto);

            // Deactivating the background is what makes the load-progress handler ignore later
            // Started, Finished and Updated events.
            _canvasWebView.Visible = false;
            _background.gameObject.SetActive(false);

            State = WebViewState.Closed;

            // Raised after State is already Closed, so listeners see the final state.
            OnWebViewClosed?.Invoke();
        }

        void PostMessage(string data)
        {
            Log("Post Message: " + Yellowed(data));
            // Sent without a state check; the OpenWebView callers make sure Init has run first.
            _canvasWebView.WebView.PostMessage(data);
        }

        /// <summary>
        /// Static, so it can be called without the singleton or the Vuplex view being present.
        /// </summary>
        public static void LogMissingVuplexError()
        {
            Debug.LogError("Some functionalities are disabled because Vuplex is not installed inside the project.\n" +
                "You should use the Additional Assets Importer inside Tools/Misalia.");
        }
    }
}
