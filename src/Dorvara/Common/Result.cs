/*
 * Carries an operation's outcome: a success flag that starts false, a message, and an object the
 * caller must cast. The JSON produced holds only the flag and the message and never returnObject,
 * and getJQueryMessage returns exactly the same text as getJsonMessage.
 */
using Newtonsoft.Json;

namespace dorvara.Common
{
    /// <summary>
    /// 操作结果: 成功标志、提示信息和返回对象
    /// </summary>
    public class Result
    {
        public bool returnResult = false;
        public string returnMessage = "";
        public object returnObject = null;

        /// <summary>
        /// {"success":…,"msg":…}
        /// </summary>
        public string getJsonMessage()
        {
            return JsonConvert.SerializeObject(new { success = returnResult, msg = returnMessage });
        }

        public string getJQueryMessage()
        {
            return getJsonMessage();
        }
    }
}
