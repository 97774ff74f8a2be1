/*
 * Drives the login screen through its handler names and typed inputs, then checks the server
 * settings on GameBeh, the login and system info messages sent, and the saved account file under
 * the persistent data path. It also checks the shared dialogs and the shop entry. BackToLogin
 * pushes the login window after a login, so a test can act on the login screen while a saved
 * account exists. Scene.Start with a dataPath reuses the earlier data directory, which stands for
 * a restart on the same device.
 */
using System;
using System.IO;
using System.Linq;
using protocol;
using UnityEngine;
using Xunit;
using zillionaire.module.login;
using zillionaire.module.shop;
using static Scene;

public class LoginTests
{
	static UILoginScript Login() => Scene.Current<UILoginScript>();

	/// <summary>
	/// Finds a child of the login screen by its path under the screen's root.
	/// </summary>
	static GameObject Panel(string name) => Login().transform.Find(name).gameObject;

	/// <summary>
	/// Back to LOGIN, as the main screen's logout (outside this part) would.
	/// </summary>
	static void BackToLogin()
	{
		WindowManagerBeh.Instance().PushWindow(Window.LOGIN);
		Host.Step();
	}

	[Fact]
	public void IpChangeSetsTheChosenServer()
	{
		Scene.Start(false);
		GameBeh game = GameBeh.Instance();
		int port = game.ServerPort;
		// A typed address changes only ServerIP: the port stays as it was and isIP stays false.
		Login().pp.value = "127.0.0.2";
		Player.Click("IpChange");
		Assert.Equal(("127.0.0.2", port, false), (game.ServerIP, game.ServerPort, game.isIP));
		// A known server name instead replaces both address and port and sets isIP.
		Login().pp.value = "Meilan";
		Player.Click("IpChange");
		Assert.Equal(("172.16.60.43", 8083, true), (game.ServerIP, game.ServerPort, game.isIP));
	}

	[Fact]
	public void AccountLoginSendsTheAccountSavesItAndOpensMain()
	{
		Scene.Start();
		// Before the first login nothing is saved, so the clear account button is hidden.
		Assert.False(Login().clearAccountBtn.activeSelf);
		Scene.Login("alice", "secret");
		LoginReq req = Sent<LoginReq>().Single();
		Assert.Equal(("alice", "secret"), (req.UserName, req.Password));
		// The UserData file holds the account on its first line and the password on its second.
		Assert.Equal(new[] { "alice", "secret" }, File.ReadAllLines(Path.Combine(Application.persistentDataPath, "UserData")));
		// The login window is replaced by BlankWindow under the main screen, so Back cannot return
		// to the login.
		Assert.Equal(Window.BlankWindow, WindowManagerBeh.Instance().GetLastWindow());
		Assert.Equal(Window.MAIN, WindowManagerBeh.curWindow);

		// A restart on the same data shows the saved account, and Login sends it.
		Scene.Start(dataPath: Application.persistentDataPath);
		Assert.Equal("alice", Panel("LoginPanel/AccountInput/Label").GetComponent<UILabel>().text);
		Player.Click("AccountLoginListener");
		Assert.Equal("alice", WaitSent<LoginReq>().UserName);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void SavedAccountFillsTheLoginPanelWithThePasswordOnlyWhenKept()
	{
		Scene.Start();
		// With havePwd off the saved password is not kept, so the login panel gets the saved
		// account but an empty password even after one was typed.
		LoginModule.Instance().havePwd = false;
		Scene.Login("alice", "secret");
		BackToLogin();
		// The account input is emptied first so the saved account's return to the label can be
		// seen.
		Player.Type("AccountInput", "");
		Player.Type("PasswordInput", "typed");
		Player.Click("ClickNormalLogin");
		Assert.Equal("alice", Panel("LoginPanel/AccountInput/Label").GetComponent<UILabel>().text);
		Assert.Equal("", Panel("LoginPanel/PasswordInput").GetComponent<UIInput>().value);
	}

	[Fact]
	public void WrongPasswordIsLoggedAndLoginStays()
	{
		Scene.Start();
		Scene.Login("alice", "secret");
		BackToLogin();
		// The wrong password is only reported on the console, so output is captured while waiting
		// and restored in finally so later tests print normally.
		StringWriter log = new StringWriter();
		TextWriter stdout = Console.Out;
		Console.SetOut(log);
		try
		{
			Player.Type("PasswordInput", "wrong");
			Player.Click("AccountLoginListener");
			Scene.RunUntil(() => log.ToString().Contains("PWD_WRONG!!!"), "PWD_WRONG");
		}
		finally
		{
			Console.SetOut(stdout);
		}
		Assert.Equal(Window.LOGIN, WindowManagerBeh.curWindow);
		// The only user data request is the one from the first, successful login; the rejected
		// login sends none.
		Assert.Single(Sent<LoadUserInfoReq>());
	}

	[Fact]
	public void SystemInfoGoesOutWithThisMachinesValuesBeforeTheDataRequest()
	{
		Scene.Start();
		Scene.Login("alice", "secret");
		// The system info goes out between the login request and the user data request.
		Assert.Equal(new[] { typeof(LoginReq), typeof(C2SSystemInfo), typeof(LoadUserInfoReq) }, Sent<object>().Select(m => m.GetType()));
		C2SSystemInfo sys = Sent<C2SSystemInfo>().Single();
		// Email carries the account name and Telephone stays empty; the resolution is width x
		// height, for example 800x600.
		Assert.Equal(new[] { GameBeh.Instance().ClientVersion, "alice", SystemInfo.deviceUniqueIdentifier, GameBeh.Instance().Source,
			SystemInfo.operatingSystem, SystemInfo.deviceModel, "", SystemInfo.deviceName, Screen.width + "x" + Screen.height },
			new[] { sys.ClientVersion, sys.Email, sys.Mac, sys.Source, sys.System, sys.SystemVersion, sys.Telephone, sys.Device, sys.DeviceResolution });
	}

	[Fact]
	public void ChooseMethodWithoutTheSdkSwitchOnlyConnects()
	{
		Scene.Start();
		Player.Click("ChooseMethodClick");
		// A request on the connection: a login sent before it would arrive first.
		zillionaire.common.Net.Instance().SendChannelMessage(new C2SGetFriendStatus(), C2SGetFriendStatus.GetProtocolType());
		Scene.RunUntil(() => Sent<object>().Length > 0, "the request");
		// Only the probe request arrived, so the click connected without sending a login.
		Assert.IsType<C2SGetFriendStatus>(Sent<object>().Single());
		Assert.Equal(Window.LOGIN, WindowManagerBeh.curWindow);
	}

	[Fact]
	public void ChooseMethodWithSdkLoginOnSignsInThroughTheSdk()
	{
		Scene.Start();
		// The variable turns the SDK path on for this test alone and is removed in finally; the
		// SDK login then signs in under the machine's user name.
		Environment.SetEnvironmentVariable("ZILLIONAIRE_SDK_LOGIN", "on");
		try
		{
			Player.Click("ChooseMethodClick");
			Scene.RunUntil(() => WindowManagerBeh.curWindow == Window.MAIN, "MAIN");
		}
		finally
		{
			Environment.SetEnvironmentVariable("ZILLIONAIRE_SDK_LOGIN", null);
		}
		Assert.Equal(Environment.UserName, Sent<LoginReq>().Single().UserName);
	}

	[Fact]
	public void ClearAccountAsksFirstAndOnlyConfirmRemovesTheSavedAccount()
	{
		Scene.Start();
		Scene.Login();
		BackToLogin();
		Assert.True(Login().clearAccountBtn.activeSelf);
		WindowCommonUI ui = WindowCommonUI.Instance();
		Player.Click("ClearAccountListener");
		Assert.True(ui.sureCancleAlert.activeSelf);
		// The confirm dialog's question and both button labels come from the translate config.
		Assert.Equal(new[] { "1000006", "2020017", "2020016" }.Select(id => config.Config.Instance().GetTransateConfig(id).Description),
			new[] { ui.sureCancleText.text, ui.sureBtnLabel.text, ui.cancleBtnLabel.text });
		Player.Click("OnAlertCancleClick");
		Assert.False(ui.sureCancleAlert.activeSelf);
		// Cancel leaves the saved account in place; only confirm removes it.
		Assert.True(LoginModule.Instance().LocalDataExist());

		Player.Click("ClearAccountListener");
		Player.Click("OnAlertSureClick");
		Assert.False(ui.sureCancleAlert.activeSelf);
		Assert.False(LoginModule.Instance().LocalDataExist());
		Assert.Equal(Window.LOGIN, WindowManagerBeh.curWindow);
		Assert.Empty(Host.Exceptions);
	}

	[Fact]
	public void PanelHandlersShowAndHideTheLoginPanels()
	{
		Scene.Start(false);
		GameObject method = Panel("LoginMethodPanel"), panel = Panel("LoginPanel"), mask = Panel("MaskPanel");
		Player.Click("ClickNormalLogin");
		Assert.Equal((false, true), (method.activeSelf, panel.activeSelf));
		Player.Click("CloseLoginPanel");
		Assert.Equal((false, false, false), (method.activeSelf, panel.activeSelf, mask.activeSelf));
		// Both panels are shown again so the test can see CloseLoginMethod hide all three.
		method.SetActive(true);
		mask.SetActive(true);
		Player.Click("CloseLoginMethod");
		Assert.Equal((false, false, false), (method.activeSelf, panel.activeSelf, mask.activeSelf));
	}

	[Fact]
	public void DialogHandlersCloseTheSharedDialogs()
	{
		Scene.Start(false);
		WindowCommonUI ui = WindowCommonUI.Instance();
		foreach ((string handler, GameObject dialog) in new[] { ("TipsTextNoTitleClose", ui.noTitleCloseAlert),
			("TipsTextNoTitleCloseBtnClose", ui.noTitleCloseAlert), ("TipsTextSureCancleNoTitleAlertClose", ui.sureCancleAlert) })
		{
			dialog.SetActive(true);
			Player.Click(handler);
			Assert.False(dialog.activeSelf, handler);
		}
		ui.noTitleCloseAlert.SetActive(true);
		ui.sureCancleAlert.SetActive(true);
		// CloseAllAlert hides both shared dialogs at once.
		Player.Click("CloseAllAlert");
		Assert.Equal((false, false), (ui.noTitleCloseAlert.activeSelf, ui.sureCancleAlert.activeSelf));
	}

	[Fact]
	public void GoldAndDiamondMessagesOpenTheShopOnTheirTab()
	{
		Scene.Start(false);
		// Each message handler opens the shop with its own FunEnter; the diamond entry also shows
		// the diamond tab.
		Player.Click("TipsTextNoTitleMessageGold", "1");
		Assert.Equal((Window.SHOP, Enter.Gold), (WindowManagerBeh.curWindow, ShopModule.Instance().FunEnter));
		WindowManagerBeh.Instance().PopWindow();
		Player.Click("TipsTextNoTitleMessageDiamond", "1");
		Assert.Equal((Window.SHOP, Enter.Diamond), (WindowManagerBeh.curWindow, ShopModule.Instance().FunEnter));
		Assert.True(Scene.Current<UIShopScript>().diamondTab.activeSelf);
	}
}
