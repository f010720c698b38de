/*
 * Holds a group's id and name as plain settable properties.
 */
namespace weltaNexHelp
{
    /// <summary>
    /// 分组信息
    /// </summary>
    public class GroupInfo
    {
        public int Id { get; set; }

        public string Name { get; set; }
    }
}
