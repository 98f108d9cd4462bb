// Stand-in for the UniWebView plugin (an in-app web view component): records and prints the pages it is asked to load and show; the back key (host) closes a shown page.
using Services;
using UnityEngine;

public class UniWebView : MonoBehaviour
{
	public string url { get; set; }

	public bool toolBarShow { get; set; }

	public void Load()
	{
		ServiceLog.Write("[UniWebView] Load " + url);
	}

	public void Show()
	{
		ServiceLog.Write("[UniWebView] Show " + url + (toolBarShow ? " (toolbar)" : ""));
		shown = this;
	}

	static UniWebView shown;

	// The player closes the shown page (the back key or the toolbar's Done): the plugin hides and destroys the web view.
	// False when no page is shown.
	public static bool Host_Close()
	{
		if (shown == null)
			return false;
		ServiceLog.Write("[UniWebView] Closed " + shown.url);
		Destroy(shown);
		shown = null;
		return true;
	}
}
