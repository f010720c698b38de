/*
 * Passes SDK text messages on to the current screen: TextMessage_CallBack matches the SDK's text
 * callback signature and hands each message to whatever handler a screen last stored in the static
 * Text_OnReceive.
 */
namespace galraLix
{
    /// <summary>
    /// 文字消息回调委托
    /// </summary>
    public delegate void TextReceivedHandler(int fromuserId, int touserId, string message, bool isserect);

    /// <summary>
    /// SDK文字消息回调与界面之间的衔接
    /// </summary>
    public class SystemSetting
    {
        /// <summary>
        /// 当前界面的文字消息处理
        /// </summary>
        public static TextReceivedHandler Text_OnReceive;

        /// <summary>
        /// 注册给SDK的文字消息回调
        /// </summary>
        public static void TextMessage_CallBack(int fromUserId, int toUserId, bool bSecret, string message, int len, int userValue)
        {
            if (Text_OnReceive != null)
            {
                // The len and userValue arguments are dropped, and the secret flag moves to the
                // last position.
                Text_OnReceive(fromUserId, toUserId, message, bSecret);
            }
        }
    }
}
