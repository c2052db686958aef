/*
 * Table-name constants for five tables, usable wherever a builder takes a table string.
 */
namespace CloudPublish.Dict
{
    public class TableDict
    {
        public const string AdminUser = "cpp_AdminUser";
        public const string Info = "cpp_Info";
        public const string Site = "cpp_Site";
        public const string Task = "cpp_Task";
        public const string User = "cpp_User";
    }
}
