/*
 * Entity for a language type that adds a shallow copy and JSON output, keyed by the
 * LanguageTypeDict field names, to its base class.
 */
using System;
using CloudPublish.Base;
using CloudPublish.Dict;

namespace CloudPublish.Model
{
    /// <summary>
    /// 多语言类型实体
    /// </summary>
        [Serializable]
    public class LanguageType : LanguageTypeBase
    {
            public LanguageType()
    	{}
           public LanguageType clone()
           {
               try
               {
                  // MemberwiseClone copies fields shallowly, so reference members are shared with
                  // the original.
                  return this.MemberwiseClone() as LanguageType;
               }
               catch (Exception)
               {
                   return new LanguageType();
               }

           }

        /// <summary>
        /// 转换成json
        /// </summary>
        public string ToJson()
        {
            return base.ToJson(this,typeof(LanguageTypeDict));
        }
	}
}
