/*
 * Reads and writes values in a Windows INI file through the kernel32 profile-string functions,
 * with the file path held in the public path field. GetValue is the base reader, and GetBoolean
 * and GetInteger pass the default in as text and parse the result. SetValue is the base writer:
 * ClearSection calls it with a null key, and ClearAllSection first reads every section name and
 * then clears each one.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;
using System.Data.OleDb;

namespace dorvara.ini
{
    public class INIFile
    {
        /// <summary>
        /// Every call passes this path to kernel32, so changing it makes later calls use the new
        /// file.
        /// </summary>
        public string path;
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key, string val, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string def, StringBuilder retVal, int size, string filePath);
        [DllImport("kernel32")]
        private static extern int GetPrivateProfileString(string section, string key, string defVal, Byte[] retVal, int size, string filePath);
        //构造函数
        public INIFile(string INIPath)
        {
            path = INIPath;
        }
        //写入INI文件值
        public void SetValue(string Section, string Key, string Value)
        {
            WritePrivateProfileString(Section, Key, Value, path);
        }
        //读取INI文件值
        public string GetValue(string Section, string Key)
        {
            // The buffer holds 255 characters, so a longer value comes back cut short.
            StringBuilder temp = new StringBuilder(255);
            GetPrivateProfileString(Section, Key, "", temp, 255, path);
            return temp.ToString();
        }
        //读取INI文件值(含默认值)
        public string GetValue(string Section, string Key,string defaultValue)
        {
            StringBuilder temp = new StringBuilder(255);
            // The API's default is left empty so that a missing key and a key with an empty value
            // both give length 0 and both return defaultValue.
            GetPrivateProfileString(Section, Key, "", temp, 255, path);
            if (temp.Length == 0)
                return defaultValue;
            else
               return temp.ToString();
        }

        //读取INI文件中布尔的值
        public bool GetBoolean(string Section,string Key, bool defaultValue)
        {
            string val = GetValue(Section, Key, defaultValue.ToString());
            // bool.Parse accepts only "true" or "false", ignoring case, and throws FormatException
            // for any other stored text.
            return bool.Parse(val);
        }

        public int parseInt(string s) {
            try
            {
                // Convert.ToInt32 returns 0 for null, and any exception (bad format or overflow)
                // is caught below, so the method never throws.
                return Convert.ToInt32(s);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        //读取INI文件中整数的值
        public int GetInteger(string Section, string Key, int defaultValue)
        {
            string val = GetValue(Section, Key, defaultValue.ToString());
            // A missing key turns defaultValue into text and back, but a stored value that is not
            // a number gives 0 rather than the default, e.g. "abc" returns 0 even with a default
            // of 5.
            return parseInt(val);
        }
        //返回指定小节下的值
        public Byte[] GetValues(string section, string key)
        {
            Byte[] inValue = new Byte[255];
            // The 255-byte array is returned whole, so the bytes after the value stay zero.
            GetPrivateProfileString(section, key, "", inValue, 255, path);
            return inValue;
        }

        //清除INI文件中所有小节
        public void ClearAllSection()
        {
            // A null section and key read the names of all sections, each ending in a zero byte.
            Byte[] names = new Byte[32767];
            GetPrivateProfileString(null, null, "", names, names.Length, path);
            // Encoding.Default decodes the names, and RemoveEmptyEntries drops the empty pieces
            // left by the zero bytes at the end of the buffer.
            foreach (string section in Encoding.Default.GetString(names).Split(new char[] { '\0' }, StringSplitOptions.RemoveEmptyEntries))
                ClearSection(section);
            SetValue(null, null, null);
        }

        //清除INI文件中指定小节的值
        public void ClearSection(string Section)
        {
            // A null key makes WritePrivateProfileString delete the whole section, keys included.
            SetValue(Section, null, null);
        }
       
    }
}
