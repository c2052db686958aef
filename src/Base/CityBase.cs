/*
 * Entity for one row of the table named in its summary, holding eight properties each backed by a
 * private field. The constructor sets the integers to 0 and the strings to empty, so no string
 * property reads null until a caller assigns one.
 */
namespace CloudPublish.Base
{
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

		/// <summary>
		/// Every property is virtual, so a derived type can override any accessor.
		/// </summary>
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
