/*
 * Data shapes carried inside messages: a player's seat entry in a room, a friend's card, the
 * fight's start state and a bundle of friends, mails and weekly figures.
 */
using System.Collections.Generic;

namespace protocol
{
    public class PlayerIntroDTO
    {
        public string UserId { get; set; }
        public string NickName { get; set; }
        public PlayerEnum PlayerIndex { get; set; }
        /// <summary>
        /// Preparing is the first member and the default, so a new entry counts as not ready for
        /// IsAllPrepared.
        /// </summary>
        public PlayerStatus Status { get; set; }
    }

    public class FriendUserInfoDTO
    {
        public string UserId { get; set; }
        public string NickName { get; set; }
        public string UserHeroConfig { get; set; }
        public bool IsVip { get; set; }
    }

    /// <summary>
    /// The fight's starting state, kept by FightModule for the fight scene.
    /// </summary>
    public class FightSnapshootDTO
    {
    }

    public class UserOtherDTO
    {
        /// <summary>
        /// Lists and CloverMail start empty, never null, on a new instance.
        /// </summary>
        public List<FriendUserInfoDTO> FriendInfos { get; set; } = new List<FriendUserInfoDTO>();
        public List<string> Invitations { get; set; } = new List<string>();
        public List<string> Mails { get; set; } = new List<string>();
        public string CloverMail { get; set; } = "";
        public int LastWeekRank { get; set; }
        /// <summary>
        /// SelfDAO names its copy LaskWeekTotalCup.
        /// </summary>
        public int LastWeekTotalCup { get; set; }
        public int WeekTeamFightNum { get; set; }
        public int WeekTeamFightWin { get; set; }
        public int WeekSingleFightNum { get; set; }
        public int WeekSingleFightWin { get; set; }
        public int WeekCup { get; set; }
        public int WeekSingleCup { get; set; }
        public bool HasReceivedReward { get; set; }
    }
}
