/*
 * Entity for one row of the table named in its summary, with a Guid key and three string
 * properties over private fields. The constructor assigns every field, so no string property reads
 * null before a caller sets it.
 */
using System;

namespace CloudPublish.Base
{
    #region 基础实体

    ///<summary>
    ///表名:cpp_LanguageType
    ///</summary>
    public class LanguageTypeBase : Framework.Base.ModelBase
    {
		public LanguageTypeBase()
		{
			ID = Guid.Empty;
			Name = "";
			Remark = "";
			Code = "";
		}
		#region Model
		private Guid _id;
		private string _name;
		private string _remark;
		private string _code;

		public virtual Guid ID
		{
			get{ return this._id; }
			set{ this._id = value; }
		}
		public virtual string Name
		{
			get{ return this._name; }
			set{ this._name = value; }
		}
		public virtual string Remark
		{
			get{ return this._remark; }
			set{ this._remark = value; }
		}
		public virtual string Code
		{
			get{ return this._code; }
			set{ this._code = value; }
		}
		#endregion
	}    
    #endregion
}
