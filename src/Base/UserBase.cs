/*
 * Holds one user record on top of ModelBase: login and contact details, company details and an
 * account balance. Every member is a virtual property over a private field, and the accessors
 * store and return values unchanged, with no checks, trimming or conversion. The constructor gives
 * each string property an empty string and the balance zero, so a new instance never returns null
 * from any property until a caller assigns one.
 */
using System;
using dorvara.ext;
using dorvara.http;
using dorvara.Common;
using dorvara.Json;
using dorvara.data.sql;
using Framework.Base;

namespace CloudPublish.Base
{
	public class UserBase:ModelBase
	{
		/// <summary>
		/// Assigning through the virtual properties means a subclass override of any setter runs
		/// here, before the subclass constructor body; the order of these assignments does not
		/// matter because no setter reads another property.
		/// </summary>
		public UserBase()	{
			Id="";
			LoginName="";
			Password="";
			Status="";
			Mobile="";
			Email="";
			Money=0;
			Type="";
			CreateTime="";
			Source="";
			CompanyName="";
			CompanyUrl="";
			CompanyTel="";
			CompanyAddress="";
			CompanyZip="";
			ValidDate="";
			ReferId="";
			RealName="";
			Remark="";
			OnlineTime="";
			OffenName="";
			OffenPassword="";
			CompanyProvince="";
			CompanyCity="";
			CompanyBussiness="";
			CompanyEnglishName="";
			Country="";
		}
		private string _id;
		virtual public string Id {
			set { _id=value; }
			get { return _id; }
		}
		private string _loginname;
		virtual public string LoginName {
			set { _loginname=value; }
			get { return _loginname; }
		}
		/// <summary>
		/// Stores whatever string is assigned; nothing in this class hashes, encodes or compares
		/// it.
		/// </summary>
		private string _password;
		virtual public string Password {
			set { _password=value; }
			get { return _password; }
		}
		private string _status;
		virtual public string Status {
			set { _status=value; }
			get { return _status; }
		}
		private string _mobile;
		virtual public string Mobile {
			set { _mobile=value; }
			get { return _mobile; }
		}
		private string _email;
		virtual public string Email {
			set { _email=value; }
			get { return _email; }
		}
		/// <summary>
		/// Money is the only non-string property; as a decimal it keeps exact decimal fractions, so
		/// an amount such as 0.10 is held without binary rounding.
		/// </summary>
		private decimal _money;
		virtual public decimal Money {
			set { _money=value; }
			get { return _money; }
		}
		private string _type;
		virtual public string Type {
			set { _type=value; }
			get { return _type; }
		}
		/// <summary>
		/// CreateTime, like ValidDate and OnlineTime, is a plain string, so this class neither
		/// parses nor checks a date format; callers read back exactly the text they stored.
		/// </summary>
		private string _createtime;
		virtual public string CreateTime {
			set { _createtime=value; }
			get { return _createtime; }
		}
		private string _source;
		virtual public string Source {
			set { _source=value; }
			get { return _source; }
		}
		private string _companyname;
		virtual public string CompanyName {
			set { _companyname=value; }
			get { return _companyname; }
		}
		private string _companyurl;
		virtual public string CompanyUrl {
			set { _companyurl=value; }
			get { return _companyurl; }
		}
		private string _companytel;
		virtual public string CompanyTel {
			set { _companytel=value; }
			get { return _companytel; }
		}
		private string _companyaddress;
		virtual public string CompanyAddress {
			set { _companyaddress=value; }
			get { return _companyaddress; }
		}
		private string _companyzip;
		virtual public string CompanyZip {
			set { _companyzip=value; }
			get { return _companyzip; }
		}
		private string _validdate;
		virtual public string ValidDate {
			set { _validdate=value; }
			get { return _validdate; }
		}
		private string _referid;
		virtual public string ReferId {
			set { _referid=value; }
			get { return _referid; }
		}
		private string _realname;
		virtual public string RealName {
			set { _realname=value; }
			get { return _realname; }
		}
		private string _remark;
		virtual public string Remark {
			set { _remark=value; }
			get { return _remark; }
		}
		private string _onlinetime;
		virtual public string OnlineTime {
			set { _onlinetime=value; }
			get { return _onlinetime; }
		}
		private string _offenname;
		virtual public string OffenName {
			set { _offenname=value; }
			get { return _offenname; }
		}
		/// <summary>
		/// Held as text like Password, with no processing in the accessors.
		/// </summary>
		private string _offenpassword;
		virtual public string OffenPassword {
			set { _offenpassword=value; }
			get { return _offenpassword; }
		}
		private string _companyprovince;
		virtual public string CompanyProvince {
			set { _companyprovince=value; }
			get { return _companyprovince; }
		}
		private string _companycity;
		virtual public string CompanyCity {
			set { _companycity=value; }
			get { return _companycity; }
		}
		private string _companybussiness;
		virtual public string CompanyBussiness {
			set { _companybussiness=value; }
			get { return _companybussiness; }
		}
		private string _companyenglishname;
		virtual public string CompanyEnglishName {
			set { _companyenglishname=value; }
			get { return _companyenglishname; }
		}
		private string _country;
		virtual public string Country {
			set { _country=value; }
			get { return _country; }
		}
	}
}
