/*
 * Translates text keys per language code through a process-wide cache that holds one key-to-text
 * dictionary per code, filled from LanguageValusManager. The static constructor and Reload load
 * the default language into both the cache and DefaultValues. GetString loads other languages on
 * first use and falls back to the defaults for unknown codes. A key missing from the chosen
 * dictionary is stored with itself as its text, so later lookups find it.
 */
using CloudPublish.Model;
using dorvara.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.SessionState;

namespace CloudPublish.Manager.Language
{
    public class LanguageManager
    {
        public const string LANGUAGE = "language";
        /// <summary>
        /// The same dictionary instance that is cached under the default code; left unassigned if
        /// GetDefaultType returns null.
        /// </summary>
        private static Dictionary<string, string> DefaultValues;
        private static Dictionary<string, Dictionary<string, string>> LanguageList;
        static LanguageManager()
        {
            LanguageList = new Dictionary<string, Dictionary<string, string>>();
            {

                LanguageType defaultType = LanguageTypeManager.getInstance().GetDefaultType();
                if (defaultType != null)
                {
                    DefaultValues = GetValues(defaultType.Code);
                    LanguageList.Add(defaultType.Code, DefaultValues);
                }
            }//Get Default LanguageType
        }
        public static Dictionary<string, string> GetDefaultValues()
        {
            return DefaultValues;
        }
        public static CloudPublish.List.LanguageTypeList GetLanguageList()
        {
            return LanguageTypeManager.getInstance().GetEntityList();
        }
        /// <summary>
        /// Copies each row for the code into a new dictionary; Dictionary.Add throws if two rows
        /// share a key, and no rows give an empty dictionary.
        /// </summary>
        public static Dictionary<string, string> GetValues(string code)
        {
            Dictionary<string, string> returnValue = new Dictionary<string, string>();
            CloudPublish.List.LanguageValusList entityList = LanguageValusManager.getInstance().GetEntityListByTypeCode(code);
            foreach (LanguageValus value in entityList)
            {
                returnValue.Add(value.Key, value.Value);
            }
            return returnValue;
        }
        public static LanguageType GetLanguageType(string code)
        {
            return LanguageTypeManager.getInstance().GetType(code);
        }
        public static string GetString(string value,string code)
        {
            // 缓存由各请求线程共用, 读写都在锁内
            lock (LanguageList)
            {
                Dictionary<string, string> dictionary = null;
                if (LanguageList.Keys.Contains(code))
                {
                    dictionary = LanguageList[code];
                }
                else
                {
                    LanguageType type = LanguageTypeManager.getInstance().GetType(code);
                    if(type!=null)
                    {
                        dictionary = GetValues(type.Code);
                        LanguageList.Add(type.Code, dictionary);
                    }
                    else
                    {
                        // An unknown code is not cached, so every call with it queries GetType
                        // again.
                        dictionary = DefaultValues;
                    }
                }
                if (dictionary.Keys.Contains(value))
                {
                    return dictionary[value];
                }
                else
                {
                    // For example, GetString("Save", "en") with no "Save" entry stores "Save" as
                    // its own text for en and returns "Save".
                    LanguageValus single = new LanguageValus();
                    single.ID = Guid.NewGuid();
                    single.Key = value;
                    single.Value = value;
                    LanguageType language = GetLanguageType(code);
                    if (language != null)
                    {
                        single.Type = language.ID;
                    }
                    Result result = LanguageValusManager.getInstance().AddEntity( single);
                    if(result.returnResult)
                    {
                        // The cache changes only after the store succeeds; on failure the key is
                        // still returned but stays uncached, so the next call tries again.
                        dictionary.Add(value, value);
                        if(dictionary!=DefaultValues)
                        {
                            // Reuses the same object with a fresh ID and the DEFAULT type so the
                            // default language also gains the key; skipped when the dictionary is
                            // DefaultValues itself.
                            single.ID= Guid.NewGuid();
                            single.Type=LanguageValusManager.DEFAULT;
                            result = LanguageValusManager.getInstance().AddEntity(single);
                            if (result.returnResult)
                            {
                                // Indexer assignment rather than Add, so a key already in the
                                // defaults does not throw.
                                DefaultValues[value] = value;
                            }
                        }
                    }
                    return value;
                }
            }
        }
        public static string GetString(string value,HttpSessionState session)
        {
            // Null or empty text is returned without reading the session; a missing session entry
            // gives an empty code.
            if(value!=null&&value!=string.Empty)
            {
                object language = session[LANGUAGE];
                string languageCode = string.Empty;
                if (language != null)
                {
                    languageCode = language.ToString();
                }
                return GetString(value,languageCode);
            }
            else
            {
                return value;
            }
        }
        public static Result Reload()
        {
            lock (LanguageList)
            {
                // Clearing drops every loaded language so each reloads on its next GetString; with
                // no default type, DefaultValues keeps its old dictionary.
                LanguageList.Clear();
                LanguageType defaultType = LanguageTypeManager.getInstance().GetDefaultType();
                if (defaultType != null)
                {
                    DefaultValues = GetValues(defaultType.Code);
                    LanguageList.Add(defaultType.Code, DefaultValues);
                }
            }//Get Default LanguageType
            Result returnResult = new Result();
            returnResult.returnResult = true;
            returnResult.returnMessage = "语言重新加载完成";
            return returnResult;
            
        }
    }
}
