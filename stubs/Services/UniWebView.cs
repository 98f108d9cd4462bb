// Stand-in for the UniWebView plugin (an in-app web view component): records and prints the pages it is asked to load and show.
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
	}
}
