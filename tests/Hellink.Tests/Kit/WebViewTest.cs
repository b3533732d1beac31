/*
 * Drives the web-view manager through a canvas built like the scene's, with a background holding
 * the web view, a close button, waiting and error panels, and a log label. The manager's static
 * events are recorded as text in the order they are raised. Each test can therefore compare the
 * whole sequence of loads, loaded URLs, HTML loads, messages and closes. Opening and posting
 * return tasks that are awaited by running frames.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Misalia.WebView.Tools;
using Misalia.WebView.VuplexWV;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Vuplex.WebView;
using Xunit;
using static Misalia.WebView.VuplexWV.WebViewManager_Vuplex;

namespace Hellink.Tests.Kit
{
	public class WebViewTest : KitTest
	{
		/// <summary>
		/// Holds one entry per manager event, in order; a load call also shows its Authorization
		/// header when headers were passed.
		/// </summary>
		private readonly List<string> _events = new List<string>();
		private WebViewManager_Vuplex _manager;
		private GameObject _background;
		private Button _close;
		private ErrorPanelHandler _errorPanel;

		/// <summary>
		/// The web view's canvas as the scene holds it: a background with the prefab, the close
		/// button, the waiting and error panels.
		/// </summary>
		public WebViewTest()
		{
			GameObject canvas = Ui("WebViewCanvas");
			canvas.AddComponent<Canvas>();
			_background = Ui("Background", canvas);
			_close = Ui("Close", _background).AddComponent<Button>();
			GameObject error = Ui("Error", _background);
			error.SetActive(false);
			_errorPanel = Wake<ErrorPanelHandler>(error, ("_closeButton", Ui("Close", error).AddComponent<Button>()));
			_manager = Wake<WebViewManager_Vuplex>(canvas, ("_background", _background), ("_closeButton", _close),
				("_canvasWebView", Ui("WebView", _background).AddComponent<CanvasWebViewPrefab>()),
				("_waitingPanel", Ui("Waiting", _background)), ("_errorPanel", _errorPanel),
				("_logLabel", Ui("Log", canvas).AddComponent<TextMeshProUGUI>()));
			OnUrlLoadCall += (url, headers) => _events.Add("load " + url + (headers == null ? "" : " " + headers["Authorization"]));
			OnUrlLoaded += url => _events.Add("url " + url);
			OnHtmlLoadCall += html => _events.Add("html " + html);
			OnMessageReceived += (sender, message) => _events.Add("message " + message.Value);
			OnWebViewClosed += () => _events.Add("closed");
		}

		/// <summary>
		/// Completes a manager task by running frames until it is done.
		/// </summary>
		private static void Await(Task task) => RunUntil(() => task.IsCompleted);

		[Fact]
		public void OpensPagesPostsAndReceivesMessagesThenCloses()
		{
			Assert.Same(_manager, WebViewManager_Vuplex.Instance);
			Await(_manager.OpenWebView_Url("https://example.org/", new Dictionary<string, string> { { "Authorization", "Bearer t" } }));
			Assert.Equal(WebViewState.Opened, _manager.State);
			Assert.True(_manager.CanvasWebView.Visible);
			StandaloneWebView page = (StandaloneWebView)_manager.CanvasWebView.WebView;
			// Headers passed with a URL reach the page, and a later load without headers leaves
			// none behind.
			Assert.Equal("Bearer t", page.Headers["Authorization"]);
			Await(_manager.OpenWebView_Url("https://example.org/next"));
			Assert.Null(page.Headers);
			Await(_manager.OpenWebView_Html("<p>hi</p>"));
			Await(_manager.PostMessageToWebView("ping"));
			page.EmitMessage("pong");
			// Clicking close ends the session and raises the closed event last.
			_close.onClick.Invoke();

			Assert.Equal(new[] { "ping" }, page.PostedMessages);
			Assert.Equal(new[] { "load https://example.org/ Bearer t", "url https://example.org/", "load https://example.org/next",
				"url https://example.org/next", "html <p>hi</p>", "message pong", "closed" }, _events);
			Assert.Equal(WebViewState.Closed, _manager.State);
			Assert.False(_background.activeSelf);
		}

		[Fact]
		public void ClosingDuringALoadEndsTheOpenAndAPostThenShowsTheViewAgain()
		{
			Task open = _manager.OpenWebView_Url("https://example.org/");
			// Close is clicked while the page is still loading, and the open task still completes.
			RunUntil(() => _manager.State == WebViewState.Loading);
			_close.onClick.Invoke();
			Await(open);
			Assert.False(_background.activeSelf);

			// Posting after a close opens the view again and delivers the message.
			Await(_manager.PostMessageToWebView("ping"));
			Assert.Equal(WebViewState.Opened, _manager.State);
			Assert.True(_background.activeSelf);
			Assert.True(_manager.CanvasWebView.Visible);
			Assert.Equal(new[] { "ping" }, ((StandaloneWebView)_manager.CanvasWebView.WebView).PostedMessages);
		}

		[Fact]
		public void AFailedLoadShowsTheErrorPanelWhoseButtonCloses()
		{
			// A string that is not a URL ends the load in the Failed state rather than leaving it
			// loading.
			Await(_manager.OpenWebView_Url("not a url"));
			Assert.Equal(WebViewState.Failed, _manager.State);
			Assert.True(_errorPanel.gameObject.activeSelf);

			// The error panel's own close button closes the whole view.
			_errorPanel.CloseButton.onClick.Invoke();
			Assert.Equal(WebViewState.Closed, _manager.State);
			Assert.False(_background.activeSelf);
		}
	}
}
