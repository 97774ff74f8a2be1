/*
 * Drives the login screen. It looks up its panels by name, shows or hides them as the player picks
 * a login method, and hands either the typed account or an SDK login to GameBeh's connection code.
 * When the window is enabled, it sets up the background, music, clear-account button, saved
 * credentials and version label. It also lets the player clear the stored account through a
 * confirm dialog and switch the target server from a popup list. Other callbacks close common
 * alerts or open the shop.
 */
using System;
using UnityEngine;
using zillionaire.uicommon;
using zillionaire.module.login;
using protocol;


namespace zillionaire.module.login
{
	public class UILoginScript : AbsUIWindow
	{

		GameObject AccountInput;
		GameObject PasswordInput;
		GameObject LoginMethodPanel;
		GameObject LoginButton;
		GameObject LoginPanel;
		GameObject MaskPanel;
		GameObject PopupList;



		public GameObject Top;
		public GameObject Effect;
		public GameObject Bottom;
		public GameObject loginBg;
		public GameObject clearAccountBtn;
		public UIInput input;
		public UIPopupList pp;
		public UILabel version;


	
		/// <summary>
		/// GameObject.Find returns only active objects, so each named panel must be active when the
		/// window wakes; otherwise its field stays null and later SetActive calls throw.
		/// </summary>
		public override void OnAwake ()
		{
			AccountInput = GameObject.Find("AccountInput");
			PasswordInput = GameObject.Find("PasswordInput");
			LoginMethodPanel = GameObject.Find("LoginMethodPanel");
			LoginButton = GameObject.Find("LoginButton");
			LoginPanel = GameObject.Find("LoginPanel");
			MaskPanel = GameObject.Find("MaskPanel");
			PopupList = GameObject.Find("PopupList");
		
		}

		void  Start(){
			TrackerSender.TutorialTracker( "WelcomePage" );
		}



		/// <summary>
		/// Switches from the method chooser to the account form, and fills the form from locally
		/// saved data when any exists.
		/// </summary>
		void ClickNormalLogin ()
		{
			LoginMethodPanel.SetActive(false);
			LoginPanel.SetActive(true);
			UICommon.SetTween(LoginPanel,TweenType.Scale);

			if (LoginModule.Instance().LocalDataExist())
			{
				LoginModule.Instance().SetLocalUserData();
			}
		}
		
		/// <summary>
		/// CloseLoginMethod and CloseLoginPanel hide the same three panels, so either one also
		/// removes the mask.
		/// </summary>
		void CloseLoginMethod()
		{
			LoginMethodPanel.SetActive(false);
			MaskPanel.SetActive(false);
			LoginPanel.SetActive(false);
		}
		
		void ChooseMethodClick()
		{
			// SDK login is used only when the SDK switch has arrived and enables it; otherwise a
			// fresh connection is started.
			if(PlatformLoginModule.Instance().HasReceiveSDKSwitcher()&&PlatformLoginModule.Instance().HasEnableSDKLogin()){
				Debug.Log ("already connect use sdk relogin");
				SDKManager.Login();
			}else{
				Debug.Log ("not connect , start to connect");
				GameBeh.Instance().StartConnection();
			}
		}

		void CloseLoginPanel()
		{
			LoginPanel.SetActive(false);
			MaskPanel.SetActive(false);
			LoginMethodPanel.SetActive(false);
		}

		void AccountLoginListener()
		{
			// The account name is read from the label on the input's first child, while the
			// password comes from the UIInput value; both are stored and AccountLogin is set
			// before StartConnection runs.
			DataModule.Instance().MySelfDAO.UserName = AccountInput.transform.GetChild(0).GetComponent<UILabel>().text;
			DataModule.Instance().MySelfDAO.Pwd = PasswordInput.GetComponent<UIInput>().value;
			LoginModule.Instance().AccountLogin = true;

			GameBeh.Instance().StartConnection();
		}
	
		public override void OnMonoEnable()
		{

			 

			this.loginBg.SetActive(true);

			this.Top.SetActive(false);
			this.Bottom.SetActive(false);
			this.Effect.SetActive(false);

			// The clear-account button is shown only when the player data flag allows it.
			this.clearAccountBtn.SetActive(DataModule.Instance().MySelfDAO.ClearAccountIsOpen);

			GameBeh.Instance().PlayMainBackgroundMusic(config.Config.Instance().GetConfigStringValue("BGMLoginPage"), true);

			// Saved credentials are reloaded on every enable, not only when the account form
			// opens; the version label that follows shows just "v" when ClientVersion is null.
			if (LoginModule.Instance().LocalDataExist())
			{
				LoginModule.Instance().SetLocalUserData();
			}


			//显示客户端版本号
			version.text = "v" + GameBeh.Instance().ClientVersion;
		}

		public override void OnMonoDisable() 
		{

			if(loginBg != null){
				loginBg.SetActive(false);
			}
			
		}
		
		void ClearAccountListener()
		{

			// The dialog receives this gameObject together with the names "ClearAccountClose" and
			// "ClearAccountConfirm" as strings, so those two methods must keep exactly these
			// names.
			WindowCommonUI.Instance().TipsTextSureCancleNoTitleAlert(this.transform,config.Config.Instance().GetTransateConfig("1000006").Description,this.gameObject,"ClearAccountClose","ClearAccountConfirm",string.Empty,config.Config.Instance().GetTransateConfig("2020017").Description,config.Config.Instance().GetTransateConfig("2020016").Description,false);
		}

		void ClearAccountClose(){
			WindowCommonUI.Instance().TipsTextSureCancleNoTitleClose();
		}

		void ClearAccountConfirm()
		{
			// Logout comes first, then the login window is pushed again and the dialog is closed.
			LoginModule.Instance().LogOut();
			WindowManagerBeh.Instance().PushWindow(Window.LOGIN);
			WindowCommonUI.Instance().TipsTextSureCancleNoTitleClose();
		}

		/// <summary>
		/// Each listed popup entry sets a fixed address, port 8083 and isIP true; any other text is
		/// used as the server address itself with isIP false, and the port is left as it was.
		/// </summary>
		public void IpChange(){
			if (PopupList.GetComponent<UIPopupList>().value.Equals("Meilan")){
				GameBeh.Instance().ServerIP="172.16.60.43";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}else if (PopupList.GetComponent<UIPopupList>().value.Equals("203.0.113.10"))
			{
				GameBeh.Instance().ServerIP="203.0.113.10";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}else if(PopupList.GetComponent<UIPopupList>().value.Equals("203.0.113.24"))
			{
				GameBeh.Instance().ServerIP="203.0.113.24";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}else if (PopupList.GetComponent<UIPopupList>().value.Equals("203.0.113.43"))
			{
				GameBeh.Instance().ServerIP="203.0.113.43";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}else if(PopupList.GetComponent<UIPopupList>().value.Equals("203.0.113.28"))
			{
				GameBeh.Instance().ServerIP="203.0.113.28";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}else if(PopupList.GetComponent<UIPopupList>().value.Equals("172.16.60.77"))
			{
				GameBeh.Instance().ServerIP="172.16.60.77";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}
			else if(PopupList.GetComponent<UIPopupList>().value.Equals("172.16.60.47"))
			{
				GameBeh.Instance().ServerIP="172.16.60.47";
				GameBeh.Instance().ServerPort=8083;
				GameBeh.Instance().isIP = true;
			}
			else
			{
				GameBeh.Instance().ServerIP=PopupList.GetComponent<UIPopupList>().value;
				GameBeh.Instance().isIP = false;
			}
		}

	
		public void SetWindow()
		{
	
		}

		/// <summary>
		/// Alert callbacks that open the gold or diamond page of the shop.
		/// </summary>
		void TipsTextNoTitleMessageGold(string id)
		{
			zillionaire.module.shop.ShopModule.Instance().EnterGold(true);
		}
		void TipsTextNoTitleMessageDiamond(string id)
		{
			zillionaire.module.shop.ShopModule.Instance().EnterDiamond(true);
		}

		void TipsTextNoTitleClose(){
			WindowCommonUI.Instance().TipsTextNoTitleCloseBtnClose();
		}
		void TipsTextSureCancleNoTitleAlertClose(){
			WindowCommonUI.Instance ().TipsTextSureCancleNoTitleClose ();
		}
		void TipsTextNoTitleCloseBtnClose(){

			WindowCommonUI.Instance().TipsTextNoTitleCloseBtnClose();
		}

		void CloseAllAlert(){
			// WindowCommonUI may have no instance, so alerts are closed only when it exists.
			if ( WindowCommonUI.Instance() != null )
			{
				WindowCommonUI.Instance().CloseAllAlert();
			}
		}
	}
}
