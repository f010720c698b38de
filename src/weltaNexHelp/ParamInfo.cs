/*
 * One name and value pair of a command; the constructor only stores both, and null is accepted.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 指令参数（名称与值）
    /// </summary>
    public class ParamInfo
    {
        public ParamInfo(string name, string value)
        {
            this.Name = name;
            this.Value = value;
        }

        public string Name { get; set; }

        public string Value { get; set; }
    }
}
