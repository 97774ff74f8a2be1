using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine;
using Xunit;

/// <summary>
/// Starts the client as the example does, on a fresh state, with the server stand-in on a free
/// loopback port when a test needs it.
/// </summary>
public static class Scene
{
	public static GameServer.Server Server;

	/// <summary>
	/// dataPath: the saved-data folder of an earlier start, for a restart; else a new one.
	/// </summary>
	public static void Start(bool withServer = true, string dataPath = null)
	{
		if (Server != null) Server.Stop();
		Server = null;
		zillionaire.common.Net.Instance().Close();
		foreach (Type type in typeof(RoomModule).Assembly.GetTypes().Where(t => !t.IsGenericTypeDefinition && t != typeof(config.Config) && t.Namespace != "UnityEngine"))
		{
			foreach (FieldInfo field in type.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
			{
				if (!field.IsLiteral && !field.IsInitOnly && (field.FieldType == type || typeof(Delegate).IsAssignableFrom(field.FieldType)))
					field.SetValue(null, null);
			}
		}
		dataPath ??= Path.Combine(Path.GetTempPath(), "zillionaire-test-" + Guid.NewGuid().ToString("N"));
		Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dataPath);
		if (withServer)
		{
			Server = new GameServer.Server();
			Server.Start(0);
			Environment.SetEnvironmentVariable("ZILLIONAIRE_SERVER", "127.0.0.1:" + Server.Port);
		}
		Player.StartFirstScene();
	}

	/// <summary>
	/// Runs frames until the condition holds (the server answers on its own thread).
	/// </summary>
	public static void RunUntil(Func<bool> done, string what)
	{
		for (int i = 0; i < 300 && !done(); i++)
		{
			Host.Step();
			Thread.Sleep(5);
		}
		Assert.True(done(), "timed out waiting for " + what);
	}

	public static void Login(string name = "alice", string password = "secret")
	{
		Player.Click("ClickNormalLogin");
		Player.Type("AccountInput", name);
		Player.Type("PasswordInput", password);
		Player.Click("AccountLoginListener");
		RunUntil(() => WindowManagerBeh.curWindow == global::Window.MAIN, "MAIN");
	}

	public static T Current<T>() where T : Component
	{
		return WindowManagerBeh.Instance().GetCurrentUIWindow<T>();
	}

	public static SelfDAO Me => DataModule.Instance().MySelfDAO;

	public static string Text(string key) => config.Config.GetTranslateDescription(key);

	/// <summary>
	/// The requests of type T that the server has received, in order.
	/// </summary>
	public static T[] Sent<T>()
	{
		lock (Server.Received) return Server.Received.OfType<T>().ToArray();
	}

	/// <summary>
	/// Runs frames until the server has received a request of type T; the last one.
	/// </summary>
	public static T WaitSent<T>()
	{
		RunUntil(() => Sent<T>().Length > 0, typeof(T).Name);
		return Sent<T>().Last();
	}
}
