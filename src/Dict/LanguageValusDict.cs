using System;

namespace CloudPublish.Dict
{
    /// <summary>
    /// 多语言字段名称
    /// </summary>
    public class LanguageValusDict
    {
        /// <summary>
        /// ID
        /// </summary>
        public const string ID = "Lan_ID";
        /// <summary>
        /// Lan_Key
        /// </summary>
        public const string Key = "Lan_Key";
        /// <summary>
        /// Lan_Value
        /// </summary>
        public const string Value = "Lan_Value";
        /// <summary>
        /// Lan_type
        /// </summary>
        public const string Type = "Lan_type";
        /// <summary>
        /// Lan_Remark
        /// </summary>
        public const string Remark = "Lan_Remark";
    }
}
