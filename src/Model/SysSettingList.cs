/*
 * A list of system settings that adds toJSON, which serializes the whole list with Newtonsoft's
 * JavaScriptConvert.
 */
using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.Base;
using dorvara.data.sql;

namespace CloudPublish.Model
{
	/// <summary>
	/// SysSettingList List
	/// </summary>
	public class SysSettingList : SysSettingListBase 
	{
        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
	}
}
