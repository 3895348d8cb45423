/*
 * Keeps one WWW download per URL and passes its result to every callback that asked for that URL.
 * AddDownRequest either starts a download, queues another callback and its parameter while the
 * download is running, or calls back at once if it has finished. Update polls each entry every
 * frame, fires its queued callbacks once when the download is done, and copies the UI resource
 * bundle's progress into the static loadUiPercent. Entries are never removed, so finished
 * downloads stay reusable.
 */
using UnityEngine;
using System.Collections.Generic;

public class MyResourceManager : MonoBehaviour
{


    public static float loadUiPercent = 0;

    public delegate void DownFinishDelegate(WWW wwwObj, object customParam);


    Dictionary<string, WWWRequest> m_WWWMap = new Dictionary<string, WWWRequest>();

    // Use this for initialization
    void Start()
    {

    }

    public void AddDownRequest(string url, DownFinishDelegate callBackFun, object customParam = null)
    {
        if (url != string.Empty)
        {
            if (!m_WWWMap.ContainsKey(url))
            {

                m_WWWMap.Add(url, new WWWRequest(url, callBackFun, customParam));
            }
            else if (!m_WWWMap[url].wwwObject.isDone)
            {
                // The invocation list and customParams grow together, so the i-th callback later
                // receives the i-th parameter.
                m_WWWMap[url].callbackFun += callBackFun;
                m_WWWMap[url].customParams.Add(customParam);
            }
            else
            {
                callBackFun.Invoke(m_WWWMap[url].wwwObject, customParam);
            }
        }
    }



    public class WWWRequest
    {

        //文件名称
        public string requestURL;

        public DownFinishDelegate callbackFun;

        public WWW wwwObject;

        /// <summary>
        /// Set after the callbacks run, so Update fires them only once per download.
        /// </summary>
        public bool bHasDeal;


        public List<object> customParams = new List<object>();

        public WWWRequest()
        {

        }

        public WWWRequest(string url, DownFinishDelegate cbFun, object customParam = null)
        {
            requestURL = url;
            callbackFun = new DownFinishDelegate(cbFun);
            wwwObject = new WWW(url);
            customParams.Add(customParam);
        }

    }



    // Update is called once per frame
    void Update()
    {
        foreach (KeyValuePair<string, WWWRequest> pair in new List<KeyValuePair<string, WWWRequest>>(m_WWWMap))
        {
            WWWRequest request = pair.Value;
            if (request.wwwObject.url == Globe.filePath + Globe.StringEncryption("UIResource") + ".unity3d")
            {
                loadUiPercent = request.wwwObject.progress;
            }
            if (!request.bHasDeal && request.wwwObject.isDone)
            {
                for (int i = 0; i < request.callbackFun.GetInvocationList().GetLength(0); i++)
                {
                    ((DownFinishDelegate)(request.callbackFun.GetInvocationList()[i]))(request.wwwObject, request.customParams[i]);
                }
                request.bHasDeal = true;

            }


        }

    }
}
