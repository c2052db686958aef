/*
 * Holds a grid's identifiers, its data url and its columns. url defaults to an empty string, and
 * columnSet starts as an empty ExtGridColumns to be filled through AddColumn.
 */
namespace dorvara.ext
{
    /// <summary>
    /// Ext 表格的定义
    /// </summary>
    public class ExtGridPanel
    {
        public string id;
        public string renderTo;
        public string divId;
        public string url;
        public ExtGridColumns columnSet = new ExtGridColumns();

        public ExtGridPanel(string id, string renderTo, string divId, string url = "")
        {
            this.id = id;
            this.renderTo = renderTo;
            this.divId = divId;
            this.url = url;
        }
    }
}
