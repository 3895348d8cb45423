/*
 * Registers a log handler at Start; the handler checks whether a message was logged as an
 * exception.
 */
using UnityEngine;

public class ExceptionCallBack : MonoBehaviour {
	void Start () {
		Application.RegisterLogCallback(HandleLog);
	}
	
  void  HandleLog (string logString,string stackTrace,LogType type)
    {
		
		if(type==LogType.Exception)
		{
   		 }
    }
	
	void Update () {
	
	}
}
