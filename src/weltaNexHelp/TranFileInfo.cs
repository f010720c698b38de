/*
 * Holds the state of one file transfer as plain settable properties. Nothing here enforces the
 * status codes or keeps the user and task ids consistent.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 文件传输信息
    /// </summary>
    public class TranFileInfo
    {
        public string Guid { get; set; }

        /// <summary>
        /// 发送方的本地路径
        /// </summary>
        public string FileName { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// Because Size is an int, it holds lengths only up to int.MaxValue bytes.
        /// </summary>
        public int Size { get; set; }

        /// <summary>
        /// 1已发出申请，2收到申请等待答复，3传输中，4失败，5完成
        /// </summary>
        public int TranFileStatus { get; set; }

        /// <summary>
        /// true为发送，false为接收
        /// </summary>
        public bool Aspect { get; set; }

        public int Suserid { get; set; }

        public int Tuserid { get; set; }

        public int Taskid { get; set; }

        public string OldPath { get; set; }

        public string NewPath { get; set; }
    }
}
