/*
 * Concrete charge record list. toJSON serialises the whole list with
 * JavaScriptConvert.SerializeObject and returns that text.
 */
using Framework.Base;
using dorvara.data.sql;
using CloudPublish.Model;
using CloudPublish.Base;
using Newtonsoft.Json;

namespace CloudPublish.Model
{
    /// <summary>
    /// 充值记录_集合
    /// </summary>
    public class ChargeRecordList : ChargeRecordListBase
    {
        public string toJSON()
        {
            return JavaScriptConvert.SerializeObject(this);
        }
    }
}
