/*
 * Moves request parameters into query conditions and entity properties by reflection. GetQuery
 * reads the public static string fields of a dictionary type, using each field's name as the
 * parameter name and its value as the column name. GetModel copies parameters onto the public
 * properties of the same name, converting each value to the property's type.
 */
using System;
using System.Globalization;
using System.Reflection;
using System.Web;
using dorvara.data.sql;

namespace dorvara.http
{
    /// <summary>
    /// 请求参数与实体、查询条件之间的转换。参数名为实体的属性名 (即数据字典的字段名), 如 Name、FolderId。
    /// </summary>
    public class ReflectionObject
    {
        /// <summary>
        /// 数据字典中每个在请求里有非空值的字段, 成为 列名 = 值 的条件
        /// </summary>
        public static QueryBuilder GetQuery(HttpRequest request, Type dictType)
        {
            QueryBuilder query = new QueryBuilder();
            // For a field FolderId that holds a column name, a request with FolderId=7 adds the
            // condition column = 7, while FolderId= adds nothing.
            foreach (FieldInfo field in dictType.GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                string value = PageHelper.GetParameter(request, field.Name);
                if (field.FieldType == typeof(string) && value != "")
                {
                    query.AddQuery((string)field.GetValue(null), value);
                }
            }
            return query;
        }

        /// <summary>
        /// 请求中带有的属性写入实体, 其余属性保持不变
        /// </summary>
        public static object GetModel(object model, Type type, HttpRequest request)
        {
            foreach (PropertyInfo property in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                // The form is read only when the query string has no such key, so the query string
                // wins.
                string value = request.QueryString[property.Name] ?? request.Form[property.Name];
                if (value == null || !property.CanWrite || property.GetIndexParameters().Length > 0)
                {
                    continue;
                }
                // Nullable properties are set through their underlying type, so an int? is parsed
                // as an int.
                Type target = Nullable.GetUnderlyingType(property.PropertyType) ?? property.PropertyType;
                if (target == typeof(string))
                {
                    property.SetValue(model, value, null);
                }
                else if (value != "" && (target.IsPrimitive || target == typeof(decimal) || target == typeof(DateTime)))
                {
                    // An empty value for a non-string property is skipped and the old value stays.
                    // Parsing uses the invariant culture, so "3.5" reads as 3.5, and text that
                    // does not parse makes ChangeType throw.
                    property.SetValue(model, Convert.ChangeType(value, target, CultureInfo.InvariantCulture), null);
                }
                else if (value != "" && target == typeof(Guid))
                {
                    property.SetValue(model, new Guid(value), null);
                }
            }
            return model;
        }
    }
}
