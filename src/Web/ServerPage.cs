/*
 * Base page for the JSON handlers. On load it calls the subclass's Serve and writes the returned
 * value.
 */
using System;
using System.Web.UI;
using dorvara.Common;
using dorvara.http;
using Newtonsoft.Json;

namespace CloudPublish.Web
{
    /// <summary>
    /// 服务页基类: 按 mode 参数交给外观或管理类, 把返回值写出。
    /// Result 写出其 JSON 消息, 字符串原样写出, 实体与列表写出其 JSON。
    /// </summary>
    public abstract class ServerPage : Page
    {
        protected string Mode
        {
            get { return PageHelper.GetParameter(Request, "mode"); }
        }

        protected string Param(string name)
        {
            return PageHelper.GetParameter(Request, name);
        }

        protected void Page_Load(object sender, EventArgs e)
        {
            // Serve runs first, and the content type is set to JSON even when nothing is written.
            object reply = Serve();
            Response.ContentType = "application/json";
            // A Result is checked first and written through getJsonMessage. A string is written
            // raw, other objects are serialized, and null leaves the body empty.
            if (reply is Result)
            {
                Response.Write(((Result)reply).getJsonMessage());
            }
            else if (reply is string)
            {
                Response.Write((string)reply);
            }
            else if (reply != null)
            {
                Response.Write(JsonConvert.SerializeObject(reply));
            }
        }

        /// <summary>
        /// 处理请求, 返回要写出的内容
        /// </summary>
        protected abstract object Serve();
    }
}
