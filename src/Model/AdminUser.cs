/*
 * Adds copying and two JSON forms to the AdminUserBase fields. clone makes a shallow
 * MemberwiseClone and returns a fresh empty AdminUser if copying throws. ToJson goes through the
 * base helper with AdminUserDict names, while toJSON serialises the object directly with
 * Newtonsoft's JavaScriptConvert.
 */
using System;
using dorvara.Common;
using dorvara.data.sql;
using dorvara.http;
using CloudPublish.Base;
using CloudPublish.Manager;
namespace CloudPublish.Model
{
	/// <summary>
	/// 管理员
	/// </summary>
	[Serializable()]
	public class AdminUser:AdminUserBase
    {
        #region Model
        public AdminUser()
        { }

        /// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public AdminUser clone()
        {
            try
            {
                return (AdminUser)this.MemberwiseClone();
            }
            catch (System.Exception e)
            {

            }
            return new AdminUser();

        }
        #endregion

        public string ToJson()
        {
            return base.ToJson(this, typeof(CloudPublish.Dict.AdminUserDict));
        }

        public string toJSON()
        {
            
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }
	}
}
