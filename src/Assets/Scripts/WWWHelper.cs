/*
 * Runs HTTP GET and POST requests through Unity's WWW on one lazily created helper object, waits
 * in a coroutine until each request finishes, then passes the caller's id and the finished WWW to
 * every OnHttpRequest subscriber, so callers tell their replies apart by the id they chose.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

//* HTTP helper: get / post through WWW, then raises OnHttpRequest with the request id
public class WWWHelper : MonoBehaviour
{
    public delegate void HttpRequestDelegate(int id, WWW www);
    public event HttpRequestDelegate OnHttpRequest;

    static WWWHelper current = null;
    static GameObject container = null;

    /// <summary>
    /// The first read creates a new GameObject and adds this component to it, and later reads
    /// return that same component.
    /// </summary>
    public static WWWHelper Instance
    {
        get
        {
            if (current == null)
            {
                container = new GameObject("WWWHelper");
                current = container.AddComponent<WWWHelper>();
            }
            return current;
        }
    }

    public void get(int id, string url)
    {
        WWW www = new WWW(url);
        StartCoroutine(WaitForRequest(id, www));
    }

    public void post(int id, string url, IDictionary<string, string> data)
    {
        WWWForm form = new WWWForm();
        foreach (KeyValuePair<string, string> post_arg in data)
        {
            form.AddField(post_arg.Key, post_arg.Value);
        }
        WWW www = new WWW(url, form);
        StartCoroutine(WaitForRequest(id, www));
    }

    private IEnumerator WaitForRequest(int id, WWW www)
    {
        yield return www;

        if (OnHttpRequest != null)
        {
            OnHttpRequest(id, www);
        }
    }
}
