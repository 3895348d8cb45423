/*
 * Every 60 seconds, starting from Awake, asks gameCore to run FunctionRefreshController once the
 * player's refresh time is set (year not 1) and PublicStaticFunction reports a refresh is due.
 */
using UnityEngine;

public class HeartBeatTick : MonoBehaviour {
    private void Awake()
    {
        InvokeRepeating("Heartbeat", 0, 60);
    }
	// Use this for initialization
	void Start () {
	
	}

    void Heartbeat()
    {
        if (MainPlayer.mainPlayer.functionLastRefreshTime.Year != 1 && Globe.gameCore != null && PublicStaticFunction.IsActionNeedRefresh(MainPlayer.mainPlayer.functionLastRefreshTime))
        {
            Globe.gameCore.SendMessage("FunctionRefreshController");
        }
    }
}
