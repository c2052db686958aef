/*
 * Holds the success flag and message from a JSON reply, which stay false and empty when the JSON
 * leaves them out.
 */
using Newtonsoft.Json;

namespace CloudPublisher
{
    public class JsonReturn
    {
        private bool m_success = false;
        public bool success
        {
            get
            {
                return m_success;
            }
            set
            {
                m_success = value;
            }
        }
        private string m_msg = "";
        public string msg
        {
            get
            {
                return m_msg;
            }
            set
            {
                m_msg = value;
            }
        }

        /// <summary>
        /// Fills a new instance from the JSON's success and msg properties using the Newtonsoft
        /// converter.
        /// </summary>
        public static JsonReturn parse(string json)
        {
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }
    }
}
