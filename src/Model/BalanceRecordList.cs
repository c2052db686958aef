/*
 * Serializable list of balance records; toJSON serializes the entire list with Newtonsoft's
 * JavaScriptConvert.
 */
using System;
using dorvara.data.sql;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    [Serializable()]
    public class BalanceRecordList : CloudPublish.Base.BalanceRecordListBase
    {
       public String toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
