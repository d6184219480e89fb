// Stand-in for the unity-webview native web view (WebViewObject): no page is shown; it records (and logs) the URL, frame, margins and visibility.
// Its native close button takes a tap on the object while the view shows, and sends "close:" as the page's close does.
using System;
using UnityEngine;
using UnityEngine.EventSystems;

public class WebViewObject : MonoBehaviour, IPointerClickHandler
{
	Action<string> onJS;

	public static string BasicAuthenticationUser { get; private set; }
	public static string BasicAuthenticationPassword { get; private set; }

	public string Url { get; private set; }
	public bool Visible { get; private set; }
	// x, y, width, height as last set by SetFrame.
	public int[] Frame { get; private set; }
	// left, top, right, bottom as last set by SetMargins.
	public int[] Margins { get; private set; }
	public float CloseButtonScale { get; private set; }

	public static void iOSBasicAuthentication(string user, string password)
	{
		BasicAuthenticationUser = user;
		BasicAuthenticationPassword = password;
	}

	public void Init(Action<string> cb)
	{
		onJS = cb;
		enabled = false;
	}

	// What the page sends ("key:value") reaches the Init callback through here, as with the plugin's native side.
	public void CallFromJS(string message)
	{
		if (onJS != null) onJS(message);
	}

	public void LoadURL(string url)
	{
		Url = url;
		Debug.Log("[WebView] " + url);
	}

	public void SetVisibility(bool v)
	{
		Visible = v;
		enabled = v && CloseButtonScale > 0f;
	}

	public void OnPointerClick(PointerEventData eventData)
	{
		CallFromJS("close:");
	}

	public bool GetVisibility()
	{
		return Visible;
	}

	public void SetFrame(int x, int y, int width, int height)
	{
		Frame = new[] { x, y, width, height };
	}

	public void SetMargins(int left, int top, int right, int bottom)
	{
		Margins = new[] { left, top, right, bottom };
	}

	public void UseCloseButton(float scale)
	{
		CloseButtonScale = scale;
		enabled = Visible && scale > 0f;
	}
}
