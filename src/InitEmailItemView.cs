/*
 * Copies an email's subject, sender and send-time strings straight onto three labels, with no
 * formatting applied.
 */
using UnityEngine;

public class InitEmailItemView : MonoBehaviour {

    public UILabel emailName;

    public UILabel emailSendName;

    public UILabel emailSendTime;
	// Use this for initialization
	void Start () {
	
	}

    public void InitEmailItem ( string _emailName , string _emailSendName , string _emailSendTime)
    {
        emailName.text = _emailName;
        emailSendName.text = _emailSendName;
        emailSendTime.text = _emailSendTime;
    }

}
