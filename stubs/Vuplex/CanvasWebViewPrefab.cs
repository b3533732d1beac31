// Stands in for Vuplex's Vuplex.WebView.CanvasWebViewPrefab: the UI prefab that holds a web view.
// No browser: its web view (a StandaloneWebView) is created when the prefab starts.
using System.Threading.Tasks;
using UnityEngine;

namespace Vuplex.WebView
{
    public class CanvasWebViewPrefab : MonoBehaviour
    {
        [System.NonSerialized] TaskCompletionSource<bool> initialized;

        public IWebView WebView { get; private set; }
        public bool Visible { get; set; } = true;
        public DragMode DragMode { get; set; }
        public float Resolution { get; set; } = 1f;
        public bool KeyboardEnabled { get; set; } = true;
        public bool NativeOnScreenKeyboardEnabled { get; set; }

        /// <summary>Completes once the prefab has started and created its web view.</summary>
        public Task WaitUntilInitialized() => (initialized ?? (initialized = new TaskCompletionSource<bool>())).Task;

        void Start()
        {
            WebView = new StandaloneWebView();
            (initialized ?? (initialized = new TaskCompletionSource<bool>())).TrySetResult(true);
        }
    }
}
