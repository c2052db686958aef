/*
 * Adds JSON output to the SysLog collection: toJSON serializes the whole list, element by element,
 * through Newtonsoft's JavaScriptConvert.
 */
using System.Collections.Generic;
using CloudPublish.DAL;
using CloudPublish.Dict;
using CloudPublish.Model;
using CloudPublish.Base;

using Newtonsoft.Json;
namespace CloudPublish.List 
{
	/// <summary>
	/// SysLog集合
	/// </summary>
	public class SysLogList:SysLogListBase
	{ 
		/// <summary>
		/// 转化为 JSON
		/// </summary>
		/// <returns></returns>
		public string toJSON()
		{
			return JavaScriptConvert.SerializeObject(this);
		}
		 
	} 
}
