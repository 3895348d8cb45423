/*
 * Counts allTime seconds down on a UILabel as the text plus minutes:seconds, ticking once a second
 * through InvokeRepeating, and calls the finish callback at the end. Calling start again while it
 * runs only resets the time, text and callback, because isCounting stops a second repeating invoke from
 * being scheduled.
 */
using UnityEngine;

public class TimeCount : MonoBehaviour {

    public int allTime = 300;//计时总时间
    private int minute = 0;
    private int second = 0;
    private string middle;
    public UILabel timeLable;
    private string desTxt;
    public delegate void TimeCountFinishDelegate(object customParam);

    private TimeCountFinishDelegate callBackFun;

    private bool isCounting = false;
    private int _timeCount=0;

    public void TimeCountStart(int timeCount, string txt, TimeCountFinishDelegate cbFun)
    {
        // A count of zero calls back at once and starts no timer.
        if (timeCount == 0)
        {
            if (cbFun != null)
            {
                cbFun.Invoke(null);
            }
            return;
        }
        _timeCount = 0;
        desTxt = txt;
        allTime = timeCount;
        callBackFun = cbFun;
        if (isCounting == false)
        {
            InvokeRepeating("TimeEvent", 0, 1f);
            isCounting = true;
        }
    }

    public void TimeEvent()
    {
        _timeCount++;
        // With Time.timeScale at 2, only every second call gets past here: 1 % 2 returns, 2 % 2
        // goes on.
        if (_timeCount % Time.timeScale != 0)
        {
            return;
        }
        _timeCount = 0;
        minute = allTime / 60;
        second = allTime % 60;

        // For 65 seconds this gives minute 1, second 5, and the label reads "1:05".
        if (second < 10)
        {
            middle = ":0";
        }
        else
        {
            middle = ":";
        }
        timeLable.text = desTxt + minute + middle + second;
        // At zero, the 0:00 just written is replaced at once by the dash text, so the callback
        // runs on the tick after 0:01 is shown.
        if (allTime > 0)
        {
            allTime--;
        }
        else
        {
            timeLable.text = desTxt + "- -";
            if (callBackFun != null)
            {
                callBackFun.Invoke(null);
            }
            CancelInvoke("TimeEvent");
            isCounting = false;

            Debug.Log("计时结束");

        }
    }
	// Update is called once per frame
	void Update () {
	
	}
}
