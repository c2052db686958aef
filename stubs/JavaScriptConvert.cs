// Stand-in for JavaScriptConvert, the old name of Newtonsoft.Json's JsonConvert that the
// models and the client call; the NuGet package Newtonsoft.Json does the work.
using System;

namespace Newtonsoft.Json
{
    public static class JavaScriptConvert
    {
        public static string SerializeObject(object value)
        {
            return JsonConvert.SerializeObject(value);
        }

        public static object DeserializeObject(string value, Type type)
        {
            return JsonConvert.DeserializeObject(value, type);
        }
    }
}
