/*
 * Adds copy and JSON helpers to the Employ model: clone makes a shallow copy or falls back to an
 * empty Employ, ToJson uses EmployDict names, and toJSON uses Newtonsoft.
 */
using System;

using CloudPublish.Base;
using Newtonsoft.Json;
using CloudPublish.Dict;

namespace CloudPublish.Model
{
	/// <summary>
	/// Employ 的摘要说明
	/// </summary>
	[Serializable]
	public class Employ : EmployBase
	{
		public Employ()
		{
		}
		//  Clone方法
		public Employ clone()
		{
			try
			{
				return (Employ)this.MemberwiseClone();
			}
			catch (Exception)
			{
				
				return new Employ();
			}
		}
		public string ToJson()
		{
			return base.ToJson(this, typeof(EmployDict));
		}
		public string toJSON()
		{
			return JavaScriptConvert.SerializeObject(this);
		}
	}
}
