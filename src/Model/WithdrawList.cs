/*
 * A list of withdraw records whose toJSON serializes the whole list to JSON using Newtonsoft's
 * JavaScriptConvert.
 */
using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.Base;
using dorvara.data.sql;

namespace CloudPublish.Model
{
	/// <summary>
	/// WithdrawList List
	/// </summary>
	public class WithdrawList : WithdrawListBase 
	{
        public string toJSON() {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
	}
}
