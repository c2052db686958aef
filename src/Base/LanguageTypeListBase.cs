/*
 * A list of language types whose Find walks the entries in order and returns the first one whose
 * ID equals the given Guid, or null when none does.
 */
using System;
using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.List;
using dorvara.data.sql;

namespace CloudPublish.Base
{
	/// <summary>
	///     List
	/// </summary>
	public class LanguageTypeListBase :List<LanguageType>
	{

        public LanguageType Find(Guid id)
        {
			LanguageType rt=null;
			for(int i=0; i<this.Count; i++)
			{
				if (this[i].ID==id)
				{
				    rt=this[i];
				    break;
				}
			}
		
			return rt;
        }

	}


}
