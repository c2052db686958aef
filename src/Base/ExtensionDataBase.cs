/*
 * Holds one extension value: an identifier, the field it fills, the object it belongs to and the
 * value itself, each a virtual string property backed by a private field.
 */
using Framework.Base;
namespace CloudPublish.Base 
{
    public class ExtensionDataBase :ModelBase
    {

		private string _Id;
		private string _FieldId;
		private string _ObjectId;
		private string _Value;
        /// <summary>
        /// Every property starts as an empty string rather than null, so a new instance can be read
        /// without null checks.
        /// </summary>
        public ExtensionDataBase()
        {	
		Id="";
		FieldId="";
		ObjectId="";
		Value="";
		}

		public virtual string Id
		{
			get { return _Id; }
			set { _Id = value; }
		}


		public virtual string FieldId {
			get {
				return _FieldId;
			}
			set {
				_FieldId = value;
			}
		}


		public virtual string ObjectId {
			get {
				return _ObjectId;
			}
			set {
				_ObjectId = value;
			}
		}


		public virtual string Value {
			get {
				return _Value;
			}
			set {
				_Value = value;
			}
		}
	}
}
