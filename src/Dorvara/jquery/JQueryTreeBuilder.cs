using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace dorvara.jquery
{
    /// <summary>
    /// jQuery EasyUI 树: 一个根节点, 数据集的每一行是它的子节点
    /// </summary>
    public class JQueryTreeBuilder
    {
        /// <summary>
        /// 是否把整行作为节点的 attributes 输出
        /// </summary>
        public bool isPutoutItem = false;
        public string IdField = "";
        /// <summary>
        /// 节点文字的列; 为空时用主键
        /// </summary>
        public string NameFiled = "";
        public string rootId = "";

        public string ToString(DataSet ds, string rootName)
        {
            List<object> children = new List<object>();
            if (ds != null)
            {
                foreach (DataRow row in ds.Tables[0].Rows)
                {
                    Dictionary<string, object> node = new Dictionary<string, object>();
                    node["id"] = row[IdField];
                    node["text"] = row[NameFiled == "" ? IdField : NameFiled];
                    if (isPutoutItem)
                    {
                        node["attributes"] = RowValues(row);
                    }
                    children.Add(node);
                }
            }
            return JsonConvert.SerializeObject(new[] { new { id = rootId, text = rootName, children = children } });
        }

        private static Dictionary<string, object> RowValues(DataRow row)
        {
            Dictionary<string, object> values = new Dictionary<string, object>();
            foreach (DataColumn column in row.Table.Columns)
            {
                values[column.ColumnName] = row[column];
            }
            return values;
        }
    }
}
