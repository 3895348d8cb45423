/*
 * Posts a form to a URL in a coroutine on this component and, when the request finishes, passes
 * the WWW and the caller's parameter to the callback. On error it only logs, and the callback is
 * never called.
 */
using UnityEngine;
using System.Collections;

public class ConnectRequest : MonoBehaviour
{

    public delegate void downFinishDelegate(WWW wwwObj, object customParam);

    public void Connect(string url, WWWForm form, downFinishDelegate cbFun, object customParam = null)
    {
        StartCoroutine(StartConnect(url, form, cbFun, customParam));


    }

    IEnumerator StartConnect(string url, WWWForm form, downFinishDelegate callBackFun, object param = null)
    {
        WWW www = new WWW(url, form);
        yield return www;
        if (www.error != null)
        {
            Debug.Log(www.error);
        }
        else
        {
            callBackFun.Invoke(www, param);
        }
    }
}
