/*
 * Maps SDK return codes to Chinese messages for display. A code without its own case gets the
 * generic text with the number appended, so 5 gives "未知错误(5)" and the result is never null.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// SDK返回码的中文说明
    /// </summary>
    public class AnyChatError
    {
        public static string GetErrorString(int code)
        {
            switch (code)
            {
                case 0: return "成功";
                case 3: return "尚未连接服务器";
                case 100: return "连接服务器失败";
                case 200: return "密码错误";
                case 201: return "用户不存在";
                case 202: return "该用户已经登录";
                case 700: return "文件不存在或无法读取";
                case 701: return "传输任务不存在";
                case 800: return "设备不存在";
                default: return "未知错误(" + code + ")";
            }
        }
    }
}
