// Test harness: fresh engine host, game statics, temp folders and GameServer data for each test.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class GameTest : IDisposable
{
    static readonly GameServer.Server server = StartServer();
    readonly string root = Directory.CreateTempSubdirectory("game-test-").FullName;

    protected GameTest()
    {
        Host.Reset();
        ResetStatics();
        Host.persistentDataPath = Directory.CreateDirectory(Path.Combine(root, "persistent")).FullName;
        Host.streamingAssetsPath = Directory.CreateDirectory(Path.Combine(root, "streaming")).FullName;
        Globe.serverIP = "http://127.0.0.1:8011/";
        Globe.clientIP = Globe.serverListIp = "http://127.0.0.1";
        server.DataRoot = Path.Combine(root, "server");
        server.ClearRequests();
    }

    public void Dispose()
    {
        Directory.Delete(root, true);
    }

    static GameServer.Server StartServer()
    {
        GameServer.Server s = new GameServer.Server();
        s.Start(Path.GetTempPath());
        return s;
    }

    // The game keeps its state in statics: back to their initial values, as at a fresh start.
    static void ResetStatics()
    {
        foreach (Type type in typeof(Globe).Assembly.GetTypes())
        {
            if (type.ContainsGenericParameters) continue;
            foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                if (!field.IsLiteral && !field.IsInitOnly) field.SetValue(null, null);
            }
            if (type.TypeInitializer == null) continue;
            // Reflection's Invoke does not re-run a type initializer that has run; a direct call does.
            DynamicMethod init = new DynamicMethod("init", null, Type.EmptyTypes, typeof(GameTest).Module, true);
            ILGenerator il = init.GetILGenerator();
            il.Emit(OpCodes.Call, type.TypeInitializer);
            il.Emit(OpCodes.Ret);
            init.CreateDelegate<Action>()();
        }
    }

    /// <summary>Serves text at a port and path of the GameServer stand-in.</summary>
    protected static void Serve(int port, string path, string text)
    {
        string file = Path.Combine(server.DataRoot, port.ToString(), path);
        Directory.CreateDirectory(Path.GetDirectoryName(file));
        File.WriteAllText(file, text);
    }

    /// <summary>Serves what the GameServer stand-in serves for the Player, where the test has not served a file itself.</summary>
    protected static void ServePlayersData()
    {
        string data = Path.Combine(AppContext.BaseDirectory, "ServerData");
        foreach (string file in Directory.GetFiles(data, "*", SearchOption.AllDirectories))
        {
            string target = Path.Combine(server.DataRoot, Path.GetRelativePath(data, file));
            Directory.CreateDirectory(Path.GetDirectoryName(target));
            if (!File.Exists(target)) File.Copy(file, target);
        }
    }

    /// <summary>Serves the reply of a game API (Globe.serverIP + "index.php/home/index/" + api).</summary>
    protected static void Reply(string api, string json)
    {
        Serve(8011, "index.php/home/index/" + api, json);
    }

    /// <summary>The form fields of the last request to a game API.</summary>
    protected static Dictionary<string, string> Sent(string api)
    {
        GameServer.Request request = server.Requests.FindLast(r => r.Path == "/index.php/home/index/" + api);
        Assert.True(request != null, api + " was not requested");
        return request.Form;
    }

    /// <summary>The game core as the start scene holds it.</summary>
    protected static GameObject CreateGameCore()
    {
        GameObject core = new GameObject("GameCore");
        core.AddComponent<HttpRequrstController>();
        core.AddComponent<HttpRequestModel>();
        core.AddComponent<MyResourceManager>();
        core.AddComponent<HeartBeatTick>();
        return core;
    }

    /// <summary>The OpereteTips that reach the main screen from now on (their own panel destroys itself after two seconds).</summary>
    protected static List<List<string>> TipsOf(MainView main)
    {
        return main.gameObject.AddComponent<TipsTaken>().tips;
    }

    class TipsTaken : MonoBehaviour
    {
        public List<List<string>> tips = new List<List<string>>();
        void OpereteTips(List<string> tip) { tips.Add(tip); }
    }

    /// <summary>A pet as the game API sends it: the fields SyncPet reads, at 1 (grade, items and extras at 0) unless given as "name=value".</summary>
    protected static string Pet(int id, int type, params string[] fields)
    {
        Dictionary<string, string> pet = new Dictionary<string, string> { ["pet_id"] = id.ToString(), ["pet_type"] = type.ToString() };
        foreach (string f in "quality lv exp hpmax physicalattack physicaldef magicattack magicdef hit dodge crit toughness attackspeed tactical".Split(' '))
            pet["pet_" + f] = "1";
        pet["pet_grade"] = "0";
        for (int i = 1; i <= 4; i++) pet["item_id" + i] = pet["grade" + i] = pet["add_attribute" + i] = "0";
        foreach (string f in fields) pet[f.Split('=')[0]] = f.Split('=')[1];
        return "{\"" + string.Join("\",\"", pet.Select(p => p.Key + "\":\"" + p.Value)) + "\"}";
    }

    /// <summary>Player 42 signed in: the start scene's UI camera with its tips panel, the game core, the GameServer
    /// answering as it does for the Player (where the test has not replied itself), and the UI bundle's MainPanel
    /// instantiated as LoginView does, run until its Start has shown the activity notice and the first heartbeat came back.</summary>
    protected static MainView CreateMainScreen()
    {
        MainPlayer.mainPlayer.charID = 42;
        MainPlayer.mainPlayer.loginMark = "mark";
        ServePlayersData();
        Globe.UICamera = new GameObject("UICamera");
        Globe.LoadingPanel = new GameObject("LoadingPanel");
        Globe.LoadingPanel.SetActive(false);
        Globe.BackGroundAudio = new GameObject("BackGroundAudio").AddComponent<AudioSource>();
        Globe.BackGroundAudio.gameObject.AddComponent<AudioManager>();
        Player.TipsPanel(Globe.tipsPanel = new GameObject(), Globe.UICamera.transform);
        CreateGameCore();
        _BaseData.BaseData.dict_vipPrivilegeConfig[0] = new _BaseData.VipPrivilegeConf(); // the config bundle's level 0 that the refresh reads
        Globe.filePath = "file://" + Player.StreamingAssets + "/";
        WWW ui = new WWW(Globe.filePath + Globe.StringEncryption("UIResource") + ".unity3d");
        RunUntil(() => ui.isDone);
        MainView main = ((GameObject)UnityEngine.Object.Instantiate(ui.assetBundle.Load("MainPanel"))).GetComponent<MainView>();
        RunUntil(() => main.activityNoticePanel.activeSelf && main.isHaveNewEmail.activeSelf);
        return main;
    }

    /// <summary>A tap on the tips dialog's confirm button (the CancelButton, which MainView binds to TipsOKButtonClick).</summary>
    protected static void Confirm()
    {
        Player.Click(Globe.tipsPanel.transform.Find("CancelButton").gameObject);
    }

    /// <summary>Runs frames until done holds; fails the test if it never does.</summary>
    protected static void RunUntil(Func<bool> done, int maxFrames = 2000)
    {
        Assert.True(Host.RunUntil(done, maxFrames), "condition not reached within " + maxFrames + " frames");
    }
}
