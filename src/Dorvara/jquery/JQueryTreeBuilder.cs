/*
 * Builds the JSON for an EasyUI tree: a single root node with rootId and rootName, whose children
 * are one node per row of the first table of the data set, each with an id and a text.
 */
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
        /// 是否输出整行 (调用者都为 false)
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
                    // When NameFiled is empty, the IdField column also supplies the text. A null
                    // data set gives a root with an empty children array.
                    children.Add(new { id = row[IdField], text = row[NameFiled == "" ? IdField : NameFiled] });
                }
            }
            return JsonConvert.SerializeObject(new[] { new { id = rootId, text = rootName, children = children } });
        }
    }
}
