/*
 * Carries the descriptive fields of one extension field: its Id, column name, field type, length,
 * default value and relation Id. Each value sits in a private backing field behind a virtual
 * property, so subclasses such as ExtensionField can override access.
 */
using CloudPublish.Model;
using Framework.Base;

namespace CloudPublish.Base
{
    /// <summary>
	/// ExtensionField基类
	/// </summary>
    public class ExtensionFieldBase : ModelBase
    {
        #region Model
        private string _id;
        private string _fieldname;
        private string _fieldtype;
        private int _length;
        private string _default;
        private string _relationid;
        /// <summary>
        /// Gives every string property an empty value and Length 50, so a freshly built instance
        /// has no null strings until a caller assigns one.
        /// </summary>
        public ExtensionFieldBase()
        {
            Id = "";
            FieldName = "";
            FieldType = "";
            Length = 50;
            Default = "";
            RelationId = "";
        }
        /// <summary>
        /// 编号
        /// </summary>
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        /// <summary>
        /// 列名
        /// </summary>
        public virtual string FieldName
        {
            get { return _fieldname; }
            set { _fieldname = value; }
        }
        /// <summary>
        /// 字段类型
        /// </summary>
        public virtual string FieldType
        {
            get { return _fieldtype; }
            set { _fieldtype = value; }
        }
        /// <summary>
        /// 字段长度
        /// </summary>
        public virtual int Length
        {
            // Length is a plain int with no range check, so zero or negative values are stored as
            // given.
            get { return _length; }
            set { _length = value; }
        }
        /// <summary>
        /// 默认值
        /// </summary>
        public virtual string Default
        {
            get { return _default; }
            set { _default = value; }
        }
        /// <summary>
        /// 关联类型
        /// </summary>
        public virtual string RelationId
        {
            get { return _relationid; }
            set { _relationid = value; }
        }
        #endregion Model


    }

}
