/*
 * Holds one user's data as plain settable properties with no checks; OnlineStatus and ImgId are
 * raw numbers whose meaning this type does not define.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 用户信息
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// 服务器分配的用户ID
        /// </summary>
        public int ServicesId { get; set; }

        public int GroupId { get; set; }

        public string Name { get; set; }

        public int OnlineStatus { get; set; }

        public int ImgId { get; set; }

        /// <summary>
        /// 身份（Settings.xml中identity的id）
        /// </summary>
        public int Identity { get; set; }
    }
}
