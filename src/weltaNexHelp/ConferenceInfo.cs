/*
 * Holds one conference's settings as plain settable properties with no checks; StartTime is stored
 * as text, not as a date.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 会议信息
    /// </summary>
    public class ConferenceInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }

        public string Theme { get; set; }

        /// <summary>
        /// 会议类型（0开放会议，1密码会议，2预约会议）
        /// </summary>
        public int Type { get; set; }

        public int VideoCount { get; set; }

        /// <summary>
        /// 发言控制模式（0自由模式，1主持人控制模式）
        /// </summary>
        public int SpeakMode { get; set; }

        public string StartTime { get; set; }
    }
}
