/*
 * Writes an entity as JSON keyed by column names. The dictionary type's public static string
 * fields are matched by name to the entity's properties.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Newtonsoft.Json;

namespace Framework.Base
{
    /// <summary>
    /// 实体基类
    /// </summary>
    [Serializable]
    public class ModelBase
    {
        /// <summary>
        /// 以数据字典中的列名为键输出实体的 JSON, 如 {"site_Id":"…","site_Name":"…"}
        /// </summary>
        public string ToJson(object model, Type dictType)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (FieldInfo field in dictType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                // A dictionary field with no property of the same name is left out. If two fields
                // hold the same column name, the later one overwrites the earlier.
                PropertyInfo property = model.GetType().GetProperty(field.Name);
                if (property != null && field.FieldType == typeof(string))
                {
                    values[(string)field.GetValue(null)] = property.GetValue(model, null);
                }
            }
            return JsonConvert.SerializeObject(values);
        }
    }
}
