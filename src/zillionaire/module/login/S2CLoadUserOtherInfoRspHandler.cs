/*
 * Handles the server's reply that carries the player's secondary data after login. It fills the
 * shared DataModule stores with friends, invitations, mail, the rank-record refresh time and the
 * weekly battle and cup figures, then passes the user to the SDK. After that it saves the login
 * data locally and resets the window stack so the main window opens, finishing with hero-card
 * setup.
 */
using zillionaire.module.herocard;

namespace zillionaire.module.login
{
    public class S2CLoadUserOtherInfoRspHandler : IMessageHandler
    {
		public S2CLoadUserOtherInfoRspHandler ()
    	{
    	}
		 

        /// <summary>
        /// The message must be a ReceiverMessage whose payload is S2CLoadUserOtherInfo; if
        /// UserOtherDTO is null, the first DAO load throws before any window change happens.
        /// </summary>
        public void HandleMessage(AbsMessage Message)
        {
            ReceiverMessage m = (ReceiverMessage)Message;
            protocol.S2CLoadUserOtherInfo userOtherInfo = (protocol.S2CLoadUserOtherInfo)m.Base;
            DataModule.Instance().MyFriendDAO.LoadData(userOtherInfo.UserOtherDTO.FriendInfos);
			DataModule.Instance().MyFriendDAO.LoadInvitation(userOtherInfo.UserOtherDTO.Invitations);
			DataModule.Instance().MyMailDAO.LoadData(userOtherInfo.UserOtherDTO.Mails, userOtherInfo.UserOtherDTO.CloverMail);
			DataModule.Instance().MySelfDAO.Population = userOtherInfo.Population;
			DataModule.Instance().MySelfDAO.LastWeekRank = userOtherInfo.UserOtherDTO.LastWeekRank;
			DataModule.Instance().MySelfDAO.LaskWeekTotalCup = userOtherInfo.UserOtherDTO.LastWeekTotalCup;
			DataModule.Instance().MySelfDAO.RewardNumber = userOtherInfo.RewardNumber;
			DataModule.Instance().MyRankDAO.LoadRecordRefresh(userOtherInfo.NextRecordLeftTime);
			DataModule.Instance().MySelfDAO.WeekTeamFightNum = userOtherInfo.UserOtherDTO.WeekTeamFightNum;
			DataModule.Instance().MySelfDAO.WeekTeamFightWin = userOtherInfo.UserOtherDTO.WeekTeamFightWin;
			DataModule.Instance().MySelfDAO.WeekSingleFightNum = userOtherInfo.UserOtherDTO.WeekSingleFightNum;
			DataModule.Instance().MySelfDAO.WeekSingleFightWin = userOtherInfo.UserOtherDTO.WeekSingleFightWin;
			DataModule.Instance().MySelfDAO.WeekCup = userOtherInfo.UserOtherDTO.WeekCup;
			DataModule.Instance().MySelfDAO.WeekSingleCup = userOtherInfo.UserOtherDTO.WeekSingleCup;
			DataModule.Instance().MySelfDAO.HasReceivedReward = userOtherInfo.UserOtherDTO.HasReceivedReward;
			
			//SDK
			SDKManager.SetUserInfo();

			// IsIndex is copied across as a plain flag; both branches just mirror the incoming
			// value.
			if (userOtherInfo.IsIndex) {
				DataModule.Instance().MySelfDAO.IsIndex = true;
			}else{
				DataModule.Instance().MySelfDAO.IsIndex = false;
			}
			
			// Login data is saved only after every DAO is filled, passing the module's own havePwd
			// flag.
			LoginModule.Instance().SaveUserData(LoginModule.Instance().havePwd);
			// All windows are closed and the current window is set to LOGIN before MAIN is pushed,
			// so the push always starts from the same state, whatever was open before.
			WindowManagerBeh.Instance().CloseAllWindow();
			WindowManagerBeh.curWindow = Window.LOGIN;
			WindowManagerBeh.Instance().PushWindow(Window.MAIN);

		
			//麻烦放下这里面。拿到玩家数据后，进主界面
			HeroCardModule.Instance().InitQualityEmbedHeroList();
			
        }
    }
}
