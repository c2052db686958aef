/*
 * A list of LanguageValus items with a linear lookup by Guid ID.
 */
using CloudPublish.Model;
using CloudPublish.Base;
using System;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    public class LanguageValusListBase : List<LanguageValus>
    {
        /// <summary>
        /// Compares Guids by value and returns the first match, or null when none matches or the
        /// list is empty.
        /// </summary>
        public LanguageValus Find(Guid id)
        {
            LanguageValus item = null;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].ID == id)
                {
                    item = this[i];
                    break;

                }
            }
            return item;
        }
    }
}
