/*
 * Holds one entry with a Guid ID, a Key and a Value. The constructor gives ID Guid.Empty and both
 * strings "", so no property starts as null.
 */
using System;
using Framework.Base;

using CloudPublish.Model;
using CloudPublish.Manager;

namespace CloudPublish.Base
{
	public class DictionaryBase:ModelBase
	{
		public DictionaryBase()
		{
			this.ID = Guid.Empty;
			this.Key = "";
			this.Value = "";
		}
		private Guid _id;
		public virtual Guid ID{
		get {return _id;}
		set {_id=value;}
		}
		private string _key;
		public virtual string Key{
		get {return _key;}
		set {_key=value;}
		}
		private string _value;
		public virtual string Value{
		get {return _value;}
		set {_value=value;}
		}
	}
}
