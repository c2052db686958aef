/*
 * Makes the Dictionary item list serialisable as a JSON array through Newtonsoft's
 * JavaScriptConvert.
 */
using System.Collections.Generic;

using CloudPublish.Base;

using Newtonsoft.Json;

namespace CloudPublish.List
{
    /// <summary>
	 /// 字典项表列表
	 /// </summary>	
	public class DictionaryList:DictionaryListBase
	{
        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
	}
}
