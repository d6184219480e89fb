/*
 * Wraps a single WebViewObject on a shared GameObject, created lazily together with a
 * WebViewAnalyzer. Initialize must run before Open, Close, SetFrame, SetMargins and
 * UseCloseButton, which do nothing while no WebViewObject is attached; messages from the page
 * reach the callback event split into two strings.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

namespace Donuts
{
	public class WebView : MonoBehaviour
	{
		private static WebView instance;

		private WebViewObject webview;

		public static WebView Instance
		{
			get
			{
				// Reading Instance creates the object when none exists.
				return WebView.Create();
			}
		}

		public event Action<string, string> callback;

		static WebView()
		{
		}

		public WebView()
		{
		}

		public static WebView Create()
		{
			if (instance == null)
			{
				GameObject gameObject = new GameObject("WebViewObject");
				gameObject.AddComponent<WebViewObject>();
				gameObject.AddComponent<WebViewAnalyzer>();
				instance = gameObject.AddComponent<WebView>();
			}
			return instance;
		}

		public static void iOSBasicAuthentication(string pass, string url)
		{
			WebViewObject.iOSBasicAuthentication(pass, url);
		}

		public void Initialize()
		{
			// Runs once per instance; later calls are ignored.
			if (instance == null || webview != null)
			{
				return;
			}
			webview = instance.GetComponent<WebViewObject>();
			webview.Init((string msg) => {
				// A message such as close:now becomes the pair close and now, split at the first
				// colon.
				int num = msg.IndexOf(':');
				callback(msg.Substring(0, num), msg.Substring(num + 1));
			});
		}

		public void Release()
		{
			if (instance == null)
			{
				return;
			}
			UnityEngine.Object.Destroy(instance.gameObject);
			// Clearing the reference lets the next Create build a fresh object.
			instance = null;
		}

		private void OnDestroy()
		{
			Release();
		}

		public void Open(string url)
		{
			if (webview == null)
			{
				return;
			}
			webview.LoadURL(url);
			webview.SetVisibility(true);
		}

		public void Close()
		{
			if (webview == null)
			{
				return;
			}
			webview.SetVisibility(false);
		}

		public void SetFrame(int px, int py, int width, int height)
		{
			if (webview == null)
			{
				return;
			}
			webview.SetFrame(px, py, width, height);
		}

		public void SetMargins(int left, int top, int right, int bottom)
		{
			if (webview == null)
			{
				return;
			}
			webview.SetMargins(left, top, right, bottom);
		}

		public void UseCloseButton(float k = 1f)
		{
			if (webview == null)
			{
				return;
			}
			webview.UseCloseButton(k);
		}
	}
}
