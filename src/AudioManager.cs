/*
 * Plays background music through one shared AudioSource stored in Globe, switching between a
 * randomly chosen city track and a battle track chosen from scene data. Clips come from asset
 * bundles downloaded once through Connect and StartConnect. StartConnect hands the finished WWW to
 * a load callback, which fills Globe's clip collections, unloads the bundle and starts playback.
 * Every switch fades volume to 0 with iTween, waits out the fade, swaps the clip, and fades back
 * in unless PlayerPrefs "IsMute" holds something other than "false". The isInBattle flag and the
 * repeating OnTimeChangeAudio invoke keep city rotation from running during battle.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AudioManager : MonoBehaviour
{
    /// <summary>
    /// Callback signature StartConnect uses; it receives the completed WWW and the customParam
    /// given to Connect.
    /// </summary>
    public delegate void downFinishDelegate(WWW wwwObj, object customParam);

    /// <summary>
    /// True from ChangeToBattleAudio until music returns to normal; LoadAudioComplete reads it so a
    /// city bundle finishing mid-battle does not replace battle music.
    /// </summary>
    private bool isInBattle;

    public AudioManager()
    {
    }
    // Use this for initialization
    void Start()
    {
        // Must run before any playback method, since every one of them dereferences
        // Globe.BackGroundAudio.
        Globe.BackGroundAudio = GetComponent<AudioSource>();
    }

    void StartLoadAudio()
    {
        // Downloads only when no city clips exist yet, so a repeat call does not add the same
        // clips twice.
        if (Globe.AllBackGroundAudio.Count == 0)
        {
            Connect(Globe.filePath + Globe.StringEncryption("AllAudio") + ".unity3d", LoadAudioComplete);
        }
    }

    void LoadAudioComplete(WWW www, object _obj)
    {
        // The loop runs once and loads the single clip "city1".
        for (int i = 1; i <= 1; i++)
        {
            Globe.AllBackGroundAudio.Add((AudioClip)www.assetBundle.Load("city" + i));
        }
        // Unload(false) releases the bundle but keeps clips already loaded from it, so the list
        // entries stay playable.
        www.assetBundle.Unload(false);
        if (!isInBattle)
        {
            StartCoroutine("ChangeAudio");
        }
    }

    IEnumerator ChangeAudio()
    {
        if (Globe.AllBackGroundAudio.Count == 0)
        {
            yield break;
        }
        // Drops any earlier repeat schedule so restarting city music never leaves two timers
        // running.
        CancelInvoke("OnTimeChangeAudio");
        // Fades to volume 0 over 2 seconds; the wait below matches it, so the clip swap happens in
        // silence.
        iTween.AudioTo(gameObject, 0, 1, 2);
        yield return new WaitForSeconds(2);
        // Integer Random.Range excludes its max; with one clip this is Range(0, 0), which returns
        // 0.
        Globe.BackGroundAudio.clip = Globe.AllBackGroundAudio[Random.Range(0, Globe.AllBackGroundAudio.Count - 1)];
        Globe.BackGroundAudio.Play();
        // Schedules the next swap at the end of this clip and then every clip length after. A
        // 90-second clip gives a swap every 90 seconds even if later clips differ in length,
        // because ChangeAudioOnTime does not reschedule.
        InvokeRepeating("OnTimeChangeAudio", Globe.BackGroundAudio.clip.length, Globe.BackGroundAudio.clip.length);
        // Any stored value other than "false" counts as muted and leaves volume at 0 after the
        // fade-out.
        if (PlayerPrefs.GetString("IsMute", "false") == "false")
        {
            iTween.AudioTo(gameObject, 1, 1, 2);
        }
    }


    /// <summary>
    /// Target of the InvokeRepeating timer; it starts a coroutine because the fade needs a wait.
    /// </summary>
    void OnTimeChangeAudio()
    {
        StartCoroutine("ChangeAudioOnTime");
    }


    IEnumerator ChangeAudioOnTime()
    {
        // Same fade, swap and fade as ChangeAudio, but the existing repeat timer is left in place.
        if (Globe.AllBackGroundAudio.Count != 0)
        {
            
            iTween.AudioTo(gameObject, 0, 1, 2);
            yield return new WaitForSeconds(2);
            Globe.BackGroundAudio.clip = Globe.AllBackGroundAudio[Random.Range(0, Globe.AllBackGroundAudio.Count - 1)];
            Globe.BackGroundAudio.Play();
            if (PlayerPrefs.GetString("IsMute", "false") == "false")
            {
                iTween.AudioTo(gameObject, 1, 1, 2);
            }

        }
    }

    public void Connect(string url, downFinishDelegate cbFun, object customParam = null)
    {
        // Returns at once; the download runs as a coroutine on this component.
        StartCoroutine(StartConnect(url, cbFun, customParam));
    }

    IEnumerator StartConnect(string url, downFinishDelegate callBackFun, object param = null)
    {
        WWW www = new WWW(url);
        yield return www;
        // On error the failure is only logged and the callback never runs, so the clip collection
        // stays empty and a later call retries the download.
        if (www.error != null)
        {
            Debug.LogError("Load failed: " + url + " " + www.error);
        }
        else
        {
            callBackFun(www, param);
        }
    }

    void ChangeToBattleAudio()
    {
        // Set before the download starts, so LoadAudioComplete will not start city music while
        // battle audio loads.
        isInBattle = true;
        CancelInvoke("OnTimeChangeAudio");
        // The battle bundle is fetched once; later battles reuse the cached dictionary.
        if (Globe.AllBattleAudio.Count == 0)
        {
            Connect(Globe.filePath + Globe.StringEncryption("AllBattleSound") + ".unity3d", LoadBattleAudioComplete);
        }
        else
        {
            StartCoroutine("AudioToBattle");
        }

    }
    void LoadBattleAudioComplete(WWW www, object _obj)
    {
        // Dictionary.Add throws on a duplicate key. Any exception is swallowed and loading stops
        // at that key, yet the bundle is still unloaded and playback still starts.
        try
        {
            // Adds keys attack_0 to attack_5; with damage_1 to damage_3 and the named clips below,
            // 15 entries in all.
            for (int i = 0; i < 6; i++)
            {
                Globe.AllBattleAudio.Add("attack_" + i, (www.assetBundle.Load("attack_" + i) as AudioClip));
            }
            for (int i = 1; i < 4; i++)
            {
                Globe.AllBattleAudio.Add("damage_" + i, (www.assetBundle.Load("damage_" + i) as AudioClip));
            }
            Globe.AllBattleAudio.Add("cure", (www.assetBundle.Load("cure") as AudioClip));

            Globe.AllBattleAudio.Add("battle_a", (www.assetBundle.Load("battle_a") as AudioClip));
            Globe.AllBattleAudio.Add("battle_b", (www.assetBundle.Load("battle_b") as AudioClip));
            Globe.AllBattleAudio.Add("battle_c", (www.assetBundle.Load("battle_c") as AudioClip));

            Globe.AllBattleAudio.Add("fail", (www.assetBundle.Load("fail") as AudioClip));
            Globe.AllBattleAudio.Add("succeed", (www.assetBundle.Load("succeed") as AudioClip));
        }
        catch (System.Exception)
        {
        }


        www.assetBundle.Unload(false);
        StartCoroutine("AudioToBattle");
    }

    /// <summary>
    /// Fades out over 1 second, then takes the clip key from the scene config for the current
    /// battle type; any other battle type falls back to "battle_c".
    /// </summary>
    IEnumerator AudioToBattle()
    {
        iTween.AudioTo(gameObject, 0, 1, 1);
        yield return new WaitForSeconds(1);

        if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Adventure)
        {
            Globe.BackGroundAudio.clip = Globe.AllBattleAudio[_BaseData.BaseData.dict_SceneInfo_AdventureConfig[MainPlayer.mainPlayer.currentSelectSceneId].scene_audio];
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.Reward)
        {
            Globe.BackGroundAudio.clip = Globe.AllBattleAudio[_BaseData.BaseData.dict_SceneInfo_RewardConfig[MainPlayer.mainPlayer.rewardBattleHeId].scene_audio];
        }
        else if (MainPlayer.mainPlayer.currentBattleType == _BaseData.battleType.SectionTest)
        {
            Globe.BackGroundAudio.clip = Globe.AllBattleAudio[_BaseData.BaseData.dict_Sceneinfo_SectionTestConfig[MainPlayer.mainPlayer.sectionTestMark].scene_audio];
        }
        else
        {
            Globe.BackGroundAudio.clip = Globe.AllBattleAudio["battle_c"];
        }
        Globe.BackGroundAudio.Play();
        if (PlayerPrefs.GetString("IsMute", "false") == "false")
        {
            // Battle music fades up only to 0.3 volume, against 1.0 for city tracks.
            iTween.AudioTo(gameObject, 0.3f, 1, 1);
        }
    }

    IEnumerator ChangeAudioToNormal()
    {
        // Silences at once with no fade, then waits 6 seconds before city music resumes.
        Globe.BackGroundAudio.volume = 0;
        yield return new WaitForSeconds(6);
        isInBattle = false;
        StartCoroutine("ChangeAudio");
    }

    void AccountCloseChangeAudioToNormal()
    {
        // StopCoroutine by name cancels a pending ChangeAudioToNormal only if that coroutine was
        // started by name; city music then restarts at once instead of after the 6-second delay.
        StopCoroutine("ChangeAudioToNormal");
        isInBattle = false;
        StartCoroutine("ChangeAudio");
    }
}
