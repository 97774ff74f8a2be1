/*
 * Reacts to the server's login reply. On success it gathers client and device details into a
 * system-info message, sends it, and then requests the user's data. Each failure code is only
 * logged. Status values outside the five handled cases pass through the switch with no action.
 */
using UnityEngine;
using zillionaire.module.login;
using zillionaire.common;

namespace zillionaire.module.login
{
public class LoginRspHandler : IMessageHandler
{
	public LoginRspHandler ()
	{
	}



	
	/// <summary>
	/// Casts the message to ReceiverMessage and its payload to LoginRsp; a message of another type
	/// throws InvalidCastException rather than being skipped.
	/// </summary>
	public void HandleMessage(AbsMessage Message)
	{

		ReceiverMessage m = (ReceiverMessage)Message;
		protocol.LoginRsp rsp = (protocol.LoginRsp)m.Base;
			

		switch (rsp.LoginStatus) {
		case protocol.ResponseCode.OK :
				
				protocol.C2SSystemInfo sys=new protocol.C2SSystemInfo();
				// A missing client version is sent as the literal "Empty", so this field is never
				// null in the outgoing message.
				if (GameBeh.Instance().ClientVersion == null)
				{
					sys.ClientVersion = "Empty";
				}else{
					sys.ClientVersion = GameBeh.Instance().ClientVersion;

				}
			
				Debug.Log ("systemInfo.ClientVersion: "+sys.ClientVersion);
				//邮箱信息,手机号码信息, test
				if(sys.Email == null){
					sys.Email = "Empty";
				}
				else{
					sys.Email = PlatformLoginModule.Instance().GetName();

				}
				Debug.Log ("systemInfo.Email: "+sys.Email);
				if (sys.Mac == null){
				sys.Mac="Empty";
				}
				else{
					sys.Mac=SystemInfo.deviceUniqueIdentifier;
				}

				Debug.Log ("systemInfo.Mac: "+sys.Mac);
				if(sys.Source == null){
					sys.Source = "Empty";
				}
				else{
					sys.Source = GameBeh.Instance().Source;
				}
				Debug.Log ("systemInfo.Source: "+sys.Source);
				if(sys.System == null){
					sys.System = "Empty";
				}
				else{
					sys.System = SystemInfo.operatingSystem;
				}
				Debug.Log ("systemInfo.System: "+sys.System);
				if(sys.SystemVersion == null){
					sys.SystemVersion = "Empty";
				}
				else{
					sys.SystemVersion=SystemInfo.deviceModel;
				}
				Debug.Log ("systemInfo.SystemVersion: "+sys.SystemVersion);
			
				// Telephone is always sent as an empty string, whatever the device.
				sys.Telephone=string.Empty;
				if(sys.Device == null){
					sys.Device = "Empty";
				}
				else{
					sys.Device = SystemInfo.deviceName;
				}

				Debug.Log ("systemInfo.Device: "+sys.Device);
				// Resolution is the current screen size written as width x height; for example, a
				// 1920 by 1080 screen gives "1920x1080".
				sys.DeviceResolution=Screen.width +"x"+Screen.height;
				Debug.Log ("systemInfo.DeviceResolution: "+sys.DeviceResolution);
			
				// System info goes out before the user-data request, so the server receives the
				// device details ahead of the load request.
				Net.Instance().SendChannelMessage(sys, protocol.C2SSystemInfo.GetProtocolType());
				
                protocol.LoadUserInfoReq req = new protocol.LoadUserInfoReq();
                Net.Instance().SendChannelMessage(req, protocol.LoadUserInfoReq.GetProtocolType());
			break;
		// Failure codes only write a log line; nothing here tells the player or retries the login.
		case protocol.ResponseCode.PWD_WRONG :
			LogModule.Log("PWD_WRONG!!!");
			break;
		case protocol.ResponseCode.NO_USER :
			LogModule.Log("NO_USER!!!");
			break;
		case protocol.ResponseCode.PWD_EXCEPTION :
			LogModule.Log("PWD_EXCEPTION!!!");
			break;
		case protocol.ResponseCode.SERVER_FAILED :
			LogModule.Log("ServerFailed!!!");
			break;
	    }
    }


}
}
