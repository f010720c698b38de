/*
 * Integer codes for which list the main window shows: unknown, online users, a group, a full
 * search or a search within a group.
 */
namespace galraLix
{
    /// <summary>
    /// 主界面列表状态
    /// </summary>
    public class DivMainUIStatus
    {
        public const int DIVMAINUI_UNKNOW = 0;
        public const int DIVMAINUI_ONLINEUSERS = 1;
        public const int DIVMAINUI_GROUP = 3;
        public const int DIVMAINUI_ALLSEARCH = 4;
        public const int DIVMAINUI_GROUPSEARCH = 7;
    }
}
