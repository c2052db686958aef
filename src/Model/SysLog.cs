/*
 * The log entity read and written by SysLogDAL and SysLogManager, adding a shallow copy and JSON
 * output to the SysLogBase fields. clone returns a MemberwiseClone, or a new default SysLog if
 * that throws. ToJson passes this object and SysLogDict to the base helper.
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
	/// 系统日志
	/// </summary>
	[Serializable()]
	public class SysLog:SysLogBase
	{
		public SysLog()
		{
			
		}

		/// <summary>
        /// 复制
        /// </summary>
        /// <returns></returns>
        public SysLog clone()
        {
            try
            {
                return (SysLog)this.MemberwiseClone();
            }
            catch (System.Exception e)
            {
                
            }
            return new SysLog();

        }

        /// <summary>
        /// Json对象化
        /// </summary>
        /// <returns></returns>
        public string ToJson()
        {
            return base.ToJson(this, typeof(Dict.SysLogDict));
        }
	}
}
