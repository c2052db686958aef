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
    #region 基础实体
    ///<summary>
    ///表名:cppCity
    ///</summary>
    public class CityBase : Framework.Base.ModelBase
    {
		public CityBase()
		{
			Id = 0;
			Parent = 0;
			Name = "";
			Phone = "";
			Zipcode = "";
			Order = 0;
			Del = "";
			Code = "";
		}
		#region Model
		private int _id;
		private int _parent;
		private string _name;
		private string _phone;
		private string _zipcode;
		private int _order;
		private string _del;
		private string _code;

		public virtual int Id
		{
			get{ return this._id; }
			set{ this._id = value; }
		}
		public virtual int Parent
		{
			get{ return this._parent; }
			set{ this._parent = value; }
		}
		public virtual string Name
		{
			get{ return this._name; }
			set{ this._name = value; }
		}
		public virtual string Phone
		{
			get{ return this._phone; }
			set{ this._phone = value; }
		}
		public virtual string Zipcode
		{
			get{ return this._zipcode; }
			set{ this._zipcode = value; }
		}
		public virtual int Order
		{
			get{ return this._order; }
			set{ this._order = value; }
		}
		public virtual string Del
		{
			get{ return this._del; }
			set{ this._del = value; }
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
