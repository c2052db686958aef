/*
 * Serializable entity for cpp_LanguageValus built on LanguageValusBase, adding a shallow copy and
 * JSON output whose fields are described by LanguageValusDict.
 */
using System;
using CloudPublish.Base;
using CloudPublish.Dict;

namespace CloudPublish.Model
{
    ///<summary>
    ///表名:cpp_LanguageValus
    ///</summary>
    [Serializable]
    public class LanguageValus : LanguageValusBase
    {
        public LanguageValus()
        {
        }
        public LanguageValus clone() {
            try {
                // MemberwiseClone copies the fields shallowly, so reference-type fields are shared
                // with the original; if it throws, a new empty instance is returned instead.
                return (LanguageValus)this.MemberwiseClone();
            } catch (Exception e) {
                return new LanguageValus();
            }
        }
        //实体序列化
        public string ToJson() {
            return ToJson(this, typeof(LanguageValusDict));
        }
    }   
}
