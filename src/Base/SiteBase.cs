/*
 * Holds one site record as ten string properties on top of ModelBase, each backed by its own
 * private field, with no checks in the accessors. The constructor sets every property to an empty
 * string, so a fresh instance never reports null until a caller assigns one.
 */
using dorvara.ext;
using dorvara.http;
using dorvara.Common;
using dorvara.Json;
using dorvara.data.sql;
using Framework.Base;

namespace CloudPublish.Base
{
	public class SiteBase:ModelBase
	{
		/// <summary>
		/// The properties are virtual, so an override in a subclass already runs inside this
		/// constructor, before that subclass's own constructor body.
		/// </summary>
		public SiteBase()	{
			Id="";
			Name="";
			Url="";
			Info="";
			UserId="";
			CreateTime="";
			FolderId="";
			RegisterUrl="";
			LoginUrl="";
			PublishUrl="";
		}
		private string _id;
		virtual public string Id {
			set { _id=value; }
			get { return _id; }
		}
		private string _name;
		virtual public string Name {
			set { _name=value; }
			get { return _name; }
		}
		private string _url;
		virtual public string Url {
			set { _url=value; }
			get { return _url; }
		}
		private string _info;
		virtual public string Info {
			set { _info=value; }
			get { return _info; }
		}
		private string _userid;
		virtual public string UserId {
			set { _userid=value; }
			get { return _userid; }
		}
		private string _createtime;
		virtual public string CreateTime {
			set { _createtime=value; }
			get { return _createtime; }
		}
		private string _folderid;
		virtual public string FolderId {
			set { _folderid=value; }
			get { return _folderid; }
		}
		private string _registerurl;
		virtual public string RegisterUrl {
			set { _registerurl=value; }
			get { return _registerurl; }
		}
		private string _loginurl;
		virtual public string LoginUrl {
			set { _loginurl=value; }
			get { return _loginurl; }
		}
		private string _publishurl;
		virtual public string PublishUrl {
			set { _publishurl=value; }
			get { return _publishurl; }
		}
	}
}
