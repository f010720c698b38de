/*
 * Command numbers for messages sent over the transparent channel; the values 3 and 7 have no
 * member here.
 */
namespace galraLix
{
    /// <summary>
    /// 透明通道指令号（3为挂断，由CloseSession直接发给服务器）
    /// </summary>
    public enum cmdtransbuffer
    {
        登录 = 1,
        退出 = 2,
        重呼消息 = 4,
        被呼叫 = 5,
        呼叫反馈消息 = 6,
        发送文件消息 = 8,
        文件传输进度反馈消息 = 9,
        创建预约会议消息 = 10,
        多人选项消息 = 11
    }
}
