/*
 * Holds one quick-fill entry, tying a bound field to a label text, a label code and a control id,
 * grouped by GroupId, with a creation time and an integer validity flag. Each property wraps a
 * private field, and the constructor sets the strings to empty and IsValid to 0.
 */
using Framework.Base;
namespace CloudPublish.Base
{
    /// <summary>
    /// 快速填写字段基类
    /// </summary>
    public class FamiliarBase : ModelBase
    {
        #region private member
        private string _Id; 
        /// <summary>
        /// The INI importer fills BindField and Label from the same ItemN key, LabelCode from
        /// LabelN and IdCode from NameN.
        /// </summary>
        private string _BindField; 
        private string _Label; 
        private string _LabelCode; 
        private string _IdCode; 
        /// <summary>
        /// The importer copies the Id of the group it has just saved into this value, so all
        /// entries of one import share a GroupId.
        /// </summary>
        private string _GroupId; 
        private string _CreateTime; 
        /// <summary>
        /// An int rather than a bool; it is 0 after construction, and the importer leaves it at
        /// that value.
        /// </summary>
        private int _IsValid; 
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
        /// 绑定字段 
        /// </summary>
        public virtual string BindField
        {
            get { return this._BindField; }
            set { this._BindField = value; }
        }
        /// <summary>
        /// 标签名 
        /// </summary>
        public virtual string Label
        {
            get { return this._Label; }
            set { this._Label = value; }
        }
        /// <summary>
        /// 标签字段 
        /// </summary>
        public virtual string LabelCode
        {
            get { return this._LabelCode; }
            set { this._LabelCode = value; }
        }
        /// <summary>
        /// 控件ID 
        /// </summary>
        public virtual string IdCode
        {
            get { return this._IdCode; }
            set { this._IdCode = value; }
        }
        /// <summary>
        /// GroupId 
        /// </summary>
        public virtual string GroupId
        {
            get { return this._GroupId; }
            set { this._GroupId = value; }
        }
        /// <summary>
        /// CreateTime 
        /// </summary>
        public virtual string CreateTime
        {
            get { return this._CreateTime; }
            set { this._CreateTime = value; }
        }
        /// <summary>
        /// IsValid 
        /// </summary>
        public virtual int IsValid
        {
            get { return this._IsValid; }
            set { this._IsValid = value; }
        }
        #endregion

        #region Constructor
        public FamiliarBase()
        {
            Id="";
            BindField="";
            Label="";
            LabelCode="";
            IdCode="";
            GroupId="";
            // CreateTime stays empty unless a caller sets it; the importer does not.
            CreateTime="";
            IsValid=0;
                    }
        #endregion
    }
    
}
