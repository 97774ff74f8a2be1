using System;
using UnityEngine;
using zillionaire.common;

/// <summary>
/// The first scene's object: the server connection, scene loading and music. Each frame it hands
/// the server's messages to Logic and runs the timers.
/// </summary>
public class GameBeh : MonoBehaviour
{
    private static GameBeh instance;

    public string ServerIP;
    public int ServerPort;
    public bool isIP;
    public string ClientVersion = "1.0.0";
    public string Source = "standalone";

    /// <summary>
    /// The last scene asked for (scenes are not part of this client).
    /// </summary>
    public string LoadedLevel;
    public string MusicName;

    public static GameBeh Instance()
    {
        return instance;
    }

    /// <summary>
    /// The server address comes from env ZILLIONAIRE_SERVER ("host:port"), else this machine.
    /// </summary>
    void Awake()
    {
        instance = this;
        string[] server = (Environment.GetEnvironmentVariable("ZILLIONAIRE_SERVER") ?? "127.0.0.1:8083").Split(':');
        ServerIP = server[0];
        ServerPort = int.Parse(server[1]);
    }

    void Update()
    {
        Net.Instance().DispatchMessages();
        Logic.Instance().DispatchLocalMessages();
        TimerModule.Instance().Update();
    }

    /// <summary>
    /// Connects to the server and, when MySelfDAO holds a name (an account or the SDK's), sends the
    /// login with that name and password.
    /// </summary>
    public void StartConnection()
    {
        Net.Instance().Connect(ServerIP, ServerPort);
        SelfDAO self = DataModule.Instance().MySelfDAO;
        if (string.IsNullOrEmpty(self.UserName))
        {
            return;
        }
        Net.Instance().SendChannelMessage(new protocol.LoginReq { UserName = self.UserName, Password = self.Pwd }, protocol.LoginReq.GetProtocolType());
    }

    public void LoadLevel(string sceneName)
    {
        LoadedLevel = sceneName;
        LogModule.Log("Load level: " + sceneName);
    }

    public void PlayMainBackgroundMusic(string musicName, bool loop)
    {
        MusicName = musicName;
        LogModule.Log("Play music: " + musicName);
    }
}
