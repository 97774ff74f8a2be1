/*
 * Checks that a fresh start lands on the login window, shows the client version on screen and
 * plays the login-page music.
 */
using UnityEngine;
using Xunit;

public class StartTests
{
	[Fact]
	public void FirstSceneShowsTheLoginWindowWithTheVersion()
	{
		Scene.Start(false);
		Assert.Equal(Window.LOGIN, WindowManagerBeh.curWindow);
		Assert.Contains("Version: v" + GameBeh.Instance().ClientVersion, Player.Screen());
		Assert.Equal(config.Config.Instance().GetConfigStringValue("BGMLoginPage"), GameBeh.Instance().MusicName);
		Assert.Empty(Host.Exceptions);
	}
}
