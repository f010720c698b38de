/*
 * Turns commands into text and back. GenerateCommand writes a command, and ResolveCommand reads
 * back either its number or its parameter list. GetParamInfoByParams then picks one parameter from
 * that list by name, and parsing depends on the escaping done when the text is generated.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace weltaNexHelp
{
    /// <summary>
    /// 透明通道指令的生成与解析。指令文本为“命令号|名称=值|名称=值…”，名称和值都经过百分号编码，
    /// 所以任何值（空格、分隔符、中文）都能原样往返，且文本只含ASCII字符。
    /// </summary>
    public class AnyChatTransBufferHelp
    {
        /// <summary>
        /// 指令参数名称
        /// </summary>
        public enum ParamEnum
        {
            指令, 操作类型, 房间号, 状态, sendFromId, sendToId, transStepNum, UserID, UID, Guid, Taskid, FileName, Type,
            Name, GroupId, ImgId, Identity, OnlineStatus, MeetingId, Theme, VideoCount, SpeakMode, Password, StartTime
        }

        private const char Separator = '|';

        /// <summary>
        /// 生成指令文本
        /// </summary>
        public static string GenerateCommand(int cmd, params ParamInfo[] os)
        {
            StringBuilder sb = new StringBuilder(cmd.ToString());
            foreach (ParamInfo p in os)
            {
                // A null value is written as empty, so it comes back as "" and not as null. For
                // example, name Theme with value "a b" appends "|Theme=a%20b".
                sb.Append(Separator).Append(Uri.EscapeDataString(p.Name)).Append('=').Append(Uri.EscapeDataString(p.Value ?? ""));
            }
            return sb.ToString();
        }

        /// <summary>
        /// 解析指令号（文本的第一段）
        /// </summary>
        public static string ResolveCommand(string str)
        {
            return str.Split(Separator)[0];
        }

        /// <summary>
        /// 解析指令参数
        /// </summary>
        public static List<ParamInfo> ResolveCommand(int cmd, string str)
        {
            List<ParamInfo> list = new List<ParamInfo>();
            string[] parts = str.Split(Separator);
            // The loop starts at 1 to skip the command number. A part with no '=' or with an empty
            // name is skipped. Splitting at the first '=' is enough, because an encoded value
            // holds no '='.
            for (int i = 1; i < parts.Length; i++)
            {
                int eq = parts[i].IndexOf('=');
                if (eq > 0)
                {
                    list.Add(new ParamInfo(Uri.UnescapeDataString(parts[i].Substring(0, eq)), Uri.UnescapeDataString(parts[i].Substring(eq + 1))));
                }
            }
            return list;
        }

        /// <summary>
        /// 按名称取参数，没有时返回null
        /// </summary>
        public static ParamInfo GetParamInfoByParams(List<ParamInfo> list, string name)
        {
            // Names are compared case-sensitively; if a name occurs twice, the first one in the
            // list wins.
            return list.Find(p => p.Name == name);
        }
    }
}
