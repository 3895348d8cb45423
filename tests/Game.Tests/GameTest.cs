// Test harness: fresh engine host, game statics, temp folders and GameServer data for each test.
using System;
using System.Collections.Generic;
using System.IO;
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
        Globe.serverIP = "http://127.0.0.1:8011/PHp/";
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

    /// <summary>Serves the reply of a game API (Globe.serverIP + "index.php/home/index/" + api).</summary>
    protected static void Reply(string api, string json)
    {
        Serve(8011, "PHp/index.php/home/index/" + api, json);
    }

    /// <summary>The form fields of the last request to a game API.</summary>
    protected static Dictionary<string, string> Sent(string api)
    {
        GameServer.Request request = server.Requests.FindLast(r => r.Path == "/PHp/index.php/home/index/" + api);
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
        return core;
    }

    /// <summary>Runs frames until done holds; fails the test if it never does.</summary>
    protected static void RunUntil(Func<bool> done, int maxFrames = 2000)
    {
        Assert.True(Host.RunUntil(done, maxFrames), "condition not reached within " + maxFrames + " frames");
    }
}
