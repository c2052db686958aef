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

        public LanguageType Find(Guid iD)
        {
			LanguageType rt=null;
			for(int i=0; i<this.Count; i++)
			{
				if (this[i].ID==iD)
				{
				    rt=this[i];
				    break;
				}
			}
		
			return rt;
        }

	}


}
