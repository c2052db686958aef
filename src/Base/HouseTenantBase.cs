using System;
using System.Xml.Serialization;
using Newtonsoft.Json;
using Framework.Base;
using dorvara.Json;

namespace CloudPublish.Base
{
	/// <summary>
	/// HouseTenantBase 的摘要说明
	/// </summary>
	public class HouseTenantBase : ModelBase
	{
		/// <summary>
		/// Every string starts as empty rather than null and every number at zero, so a new tenant
		/// can be read or serialized without null checks. The setters still store whatever they are
		/// given, null included.
		/// </summary>
		public HouseTenantBase()
		{
			Id="";
			TenantType="";
			AreaName="";
			Address="";
			Floor="";
			RoomCount=0;
			LivingRoom=0;
			BathRoom=0;
			Area=0;
			Decoration="";
			Type="";
			Direction="";
			DepositType="";
			Series="";
		}
		/// <summary>
		/// 租客Id
		/// @return Id
		/// </summary>
		private string _Id;

		/// <summary>
		/// All properties are virtual so a subclass can override them. Each one simply reads and
		/// writes its backing field.
		/// </summary>
		public virtual string Id
		{
			get{return _Id;}
			set{_Id=value;}
		}
		
		/// <summary>
		/// 租客类型
		/// @return TenantType
		/// </summary>
		private string _TenantType;

		public virtual string TenantType
		{
			get{return _TenantType;}
			set{_TenantType=value;}
		}
		
		/// <summary>
		/// 区域
		/// @return AreaName
		/// </summary>
		private string _AreaName;

		public virtual string AreaName
		{
			get{return _AreaName;}
			set{_AreaName=value;}
		}
		
		/// <summary>
		/// 地址
		/// @return Address
		/// </summary>
		private string _Address;

		public virtual string Address
		{
			get{return _Address;}
			set{_Address=value;}
		}
		
		/// <summary>
		/// 楼层
		/// @return Floor
		/// </summary>
		private string _Floor;

		public virtual string Floor
		{
			get{return _Floor;}
			set{_Floor=value;}
		}
		
		/// <summary>
		/// 室
		/// @return RoomCount
		/// </summary>
		private int _RoomCount;

		/// <summary>
		/// Room, living room and bathroom counts accept any int as given. Nothing here checks their
		/// range.
		/// </summary>
		public virtual int RoomCount
		{
			get{return _RoomCount;}
			set{_RoomCount=value;}
		}
		
		/// <summary>
		/// 厅
		/// @return LivingRoom
		/// </summary>
		private int _LivingRoom;

		public virtual int LivingRoom
		{
			get{return _LivingRoom;}
			set{_LivingRoom=value;}
		}
		
		/// <summary>
		/// 卫
		/// @return BathRoom
		/// </summary>
		private int _BathRoom;

		public virtual int BathRoom
		{
			get{return _BathRoom;}
			set{_BathRoom=value;}
		}
		
		/// <summary>
		/// 面积
		/// @return Area
		/// </summary>
		private decimal _Area;

		/// <summary>
		/// Area is decimal, so fractional areas such as 85.5 are kept exactly rather than rounded
		/// as binary floating point.
		/// </summary>
		public virtual decimal Area
		{
			get{return _Area;}
			set{_Area=value;}
		}
		
		/// <summary>
		/// 装修情况
		/// @return Decoration
		/// </summary>
		private string _Decoration;

		public virtual string Decoration
		{
			get{return _Decoration;}
			set{_Decoration=value;}
		}
		
		/// <summary>
		/// 租赁方式
		/// @return Type
		/// </summary>
		private string _Type;

		public virtual string Type
		{
			get{return _Type;}
			set{_Type=value;}
		}
		
		/// <summary>
		/// 朝向
		/// @return Direction
		/// </summary>
		private string _Direction;

		public virtual string Direction
		{
			get{return _Direction;}
			set{_Direction=value;}
		}
		
		/// <summary>
		/// 押金方式
		/// @return DepositType
		/// </summary>
		private string _DepositType;

		public virtual string DepositType
		{
			get{return _DepositType;}
			set{_DepositType=value;}
		}
		
		/// <summary>
		/// 房屋系列
		/// @return Series
		/// </summary>
		private string _Series;

		public virtual string Series
		{
			get{return _Series;}
			set{_Series=value;}
		}
		
	}
}
