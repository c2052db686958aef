/*
 * A list of anonymous column objects, each carrying header, dataIndex, width, sortable and hidden,
 * in the order added; hidden defaults to false.
 */
using System.Collections.Generic;

namespace dorvara.ext
{
    /// <summary>
    /// Ext 表格的列
    /// </summary>
    public class ExtGridColumns : List<object>
    {
        public void AddColumn(string header, string dataIndex, int width, bool sortable, bool hidden = false)
        {
            Add(new { header = header, dataIndex = dataIndex, width = width, sortable = sortable, hidden = hidden });
        }
    }
}
