/*
 * Attribute that carries a validation message string for a field or a property.
 */
using System;

namespace dorvara.validate
{
    /// <summary>
    /// 字段校验提示
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class validateAttribute : Attribute
    {
        public string message;

        public validateAttribute(string message)
        {
            this.message = message;
        }
    }
}
