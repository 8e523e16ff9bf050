using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Networking;
using LorvaTor;
using System;

public class WWWHelper : MonoBehaviour
{
    UnityWebRequest m_WWW;

    public void GetFacebookVersion(Action<string> i_Callback)
    {
        StartCoroutine(GetText("http://www.studio-site.example/Version.txt", i_Callback));
    }

    /// <summary>
    /// Network and HTTP errors are logged as failures; a successful response passes its body to the
    /// callback. The request is disposed when done.
    /// </summary>
    private IEnumerator GetText(string i_URL, Action<string> i_Callback)
    {
        m_WWW = UnityWebRequest.Get(i_URL);

        yield return m_WWW.SendWebRequest();

        if (m_WWW.isNetworkError || m_WWW.isHttpError)
            Debug.LogError(m_WWW.error);

        else
        {
            // The received text is written to the error log on success as well.
            Debug.LogError(m_WWW.downloadHandler.text);
            i_Callback.InvokeSafe(m_WWW.downloadHandler.text);
        }

        m_WWW.Dispose();
    }
}
