/*
 * Holds one extension field as virtual string properties over private fields: its name, type,
 * value, and the user and object it belongs to. The constructor sets all six to empty strings so
 * no property starts null.
 */
using Framework.Base;
namespace CloudPublish.Base
{
    /// <summary>
    /// 扩展字段基类
    /// </summary>
    public class ExtFieldBase : ModelBase
    {
        #region private member
        private string _Id; 
        private string _Name; 
        private string _FieldType; 
        /// <summary>
        /// Value is plain text whatever FieldType says; no conversion happens in this class.
        /// </summary>
        private string _Value; 
        private string _UserId; 
        /// <summary>
        /// ObjectId and UserId are only stored here; nothing in this class checks that they refer
        /// to existing rows.
        /// </summary>
        private string _ObjectId; 
        #endregion

        #region  Attributes
        /// <summary>
        /// Id 
        /// </summary>
        public virtual string Id
        {
            get { return this._Id; }
            set { this._Id = value; }
        }
        /// <summary>
        /// Name 
        /// </summary>
        public virtual string Name
        {
            get { return this._Name; }
            set { this._Name = value; }
        }
        /// <summary>
        /// FieldType 
        /// </summary>
        public virtual string FieldType
        {
            get { return this._FieldType; }
            set { this._FieldType = value; }
        }
        /// <summary>
        /// Value 
        /// </summary>
        public virtual string Value
        {
            get { return this._Value; }
            set { this._Value = value; }
        }
        /// <summary>
        /// UserId 
        /// </summary>
        public virtual string UserId
        {
            get { return this._UserId; }
            set { this._UserId = value; }
        }
        /// <summary>
        /// ObjectId 
        /// </summary>
        public virtual string ObjectId
        {
            get { return this._ObjectId; }
            set { this._ObjectId = value; }
        }
        #endregion

        #region Constructor
        /// <summary>
        /// Assigning through the virtual properties means an override in a subclass runs while the
        /// object is being constructed.
        /// </summary>
        public ExtFieldBase()
        {
            Id="";
            Name="";
            FieldType="";
            Value="";
            UserId="";
            ObjectId="";
                    }
        #endregion
    }
    
}
