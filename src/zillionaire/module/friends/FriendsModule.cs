using zillionaire.common;

namespace zillionaire.module.friends
{
    /// <summary>
    /// The player's friend requests.
    /// </summary>
    public class FriendsModule
    {
        private static FriendsModule instance;

        public static FriendsModule Instance()
        {
            if (null == instance)
            {
                instance = new FriendsModule();
            }
            return instance;
        }

        /// <summary>
        /// A friend can be asked while the friend list is below the "FriendLimit" config value.
        /// </summary>
        public bool CanInviteFriend()
        {
            return DataModule.Instance().MyFriendDAO.FriendList.Count < config.Config.Instance().GetConfigIntValue("FriendLimit");
        }

        /// <summary>
        /// Sends the friend request to the player with that user id.
        /// </summary>
        public void InviteFriendReq(string userId)
        {
            protocol.C2SAddFriend req = new protocol.C2SAddFriend();
            req.FriendUserId = userId;
            Net.Instance().SendChannelMessage(req, protocol.C2SAddFriend.GetProtocolType());
        }
    }
}
