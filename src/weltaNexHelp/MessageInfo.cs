/*
 * Holds one text message for display; its time is kept as ready-made text in ShowTime.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 文字消息
    /// </summary>
    public class MessageInfo
    {
        public string Name { get; set; }

        public string GroupName { get; set; }

        public string ShowTime { get; set; }

        public string Message { get; set; }

        public bool IsShow { get; set; }

        public int UserId { get; set; }
    }
}
