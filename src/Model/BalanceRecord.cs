/*
 * Extends the balance record columns with two extra in-memory values, an AdminUser reference and a
 * display user name, and adds cloning and two JSON forms: ToJson goes through the base helper with
 * BalanceRecordDict, while toJSON serializes the whole object with Newtonsoft.
 */
using System;
using dorvara.Json;
using CloudPublish.Dict;
using CloudPublish.Base;
namespace CloudPublish.Model
{
    /// <summary>
    /// 充值记录
    /// </summary>
    [Serializable]
    public class BalanceRecord : BalanceRecordBase
    {
        #region private key
        /// <summary>
        /// Neither value is set by the constructor; User starts null and UserName starts empty.
        /// </summary>
        private AdminUser user = null;
        private string userName = "";
        #endregion  

        #region initial
        public BalanceRecord()
        {
        }
        #endregion

        #region Clone Method
        public BalanceRecord clone()
        {
            try
            {
              // A shallow copy, so the clone shares the same AdminUser object; an empty record is
              // returned if cloning throws.
              return (BalanceRecord)this.MemberwiseClone();
            }
            catch (Exception)
            {
                return new BalanceRecord();;          
            };
        }
        #endregion

        #region Attributes
        public string ToJson()
        {
            return base.ToJson(this, typeof(BalanceRecordDict));
        }

        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }

        public AdminUser User
        {
            get { return user; }
            set { user = value; }
        }

        public string UserName
        {
            get { return userName; }
            set { userName = value; }
        }
        #endregion

    }
}
