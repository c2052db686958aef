/*
 * A list of ExtensionField with a lookup by Id: Find walks the list in order and returns the first
 * element whose Id equals the given string, or null when nothing matches or the list is empty.
 */
using System;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    public class ExtensionFieldListBase : List<Model.ExtensionField>
    {
        public Model.ExtensionField Find(String id)
        {
            Model.ExtensionField extensionField = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                    extensionField = this[i];
                    break;
                }
            }
            return extensionField;
        }
    }
}
