/*
 * Turns the rows of a DataSet's first table into tree nodes, taking id and text from the named
 * columns and giving every node the same iconCls. A null DataSet gives "[]", and a column name
 * absent from the table makes the row indexer throw.
 */
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;

namespace dorvara.Json
{
    /// <summary>
    /// 数据集的行转为树节点数组 [{"id":…,"text":…,"iconCls":…},…]
    /// </summary>
    public class JSONTreeBuilder
    {
        public static string convert(DataSet data, string nameField, string idField, string iconCls)
        {
            List<object> nodes = new List<object>();
            if (data != null)
            {
                foreach (DataRow row in data.Tables[0].Rows)
                {
                    nodes.Add(new { id = row[idField], text = row[nameField], iconCls = iconCls });
                }
            }
            return JsonConvert.SerializeObject(nodes);
        }
    }
}
