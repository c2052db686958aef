/*
 * Entity for one row of the table named in its summary, holding two Guid properties, ID and Type,
 * and three strings, Key, Value and Remark, each over a private field. The constructor assigns
 * every field, so no string property reads null before a caller sets it.
 */
using System;

namespace CloudPublish.Base
{
    #region 基础实体
    ///<summary>
    ///表名:cpp_LanguageValus
    ///</summary>
    public class LanguageValusBase : Framework.Base.ModelBase
    {
		public LanguageValusBase()
		{
			ID = Guid.Empty;
			Key = "";
			Value = "";
			Type = Guid.Empty;
			Remark = "";
		}
		#region Model
		private Guid _id;
		private string _key;
		private string _value;
		private Guid _type;
		private string _remark;

		public virtual Guid ID
		{
			get{ return this._id; }
			set{ this._id = value; }
		}
		public virtual string Key
		{
			get{ return this._key; }
			set{ this._key = value; }
		}
		public virtual string Value
		{
			get{ return this._value; }
			set{ this._value = value; }
		}
		public virtual Guid Type
		{
			get{ return this._type; }
			set{ this._type = value; }
		}
		public virtual string Remark
		{
			get{ return this._remark; }
			set{ this._remark = value; }
		}
		#endregion
	}    
    #endregion
}
