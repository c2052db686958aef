/*
 * Column-name constants for a dictionary table's ID, key and value fields.
 */
namespace CloudPublish.Dict
{
    public class DictionaryDict
    {
        public const string ID = "Dic_ID";
        public const string Key = "Dic_Key";
        public const string Value = "Dic_Value";

        #region 构造函数
        public DictionaryDict()
        {
        }
        #endregion
    }
}
