/*
 * Adds a shallow copy and two JSON forms to the settings fields: ToJson goes through the base
 * class with SysSettingDict, while toJSON serialises the whole object with Newtonsoft.
 */
using System;

namespace CloudPublish.Model
{
	/// <summary>
    /// SysSetting model class
    /// </summary>
	[Serializable]
	public class SysSetting : CloudPublish.Base.SysSettingBase
	{
        #region Constructor

		public SysSetting() : base() 
		{

		}

        #endregion

        #region Methods

	    /// <summary>
		/// 克隆一个实例
		/// </summary>
		public SysSetting clone()
		{
		    try
		    {
		        return (SysSetting)MemberwiseClone();
		    }
		    catch (Exception)
		    {
				// On any exception, a new instance with constructor defaults is returned instead
				// of a copy.
				return new SysSetting();
		    }
		}

		/// <summary>
        /// to json
		/// </summary>
		public string ToJson()
		{ 
            return base.ToJson(this, typeof(CloudPublish.Dict.SysSettingDict));
		}
        /// <summary>
        /// to json
        /// </summary>
        public string toJSON()
        {
            return Newtonsoft.Json.JavaScriptConvert.SerializeObject(this);
        }

        #endregion

	}
}
