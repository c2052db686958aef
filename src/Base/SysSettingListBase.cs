/*
 * A list of system settings whose Find returns the first entry whose Id string matches exactly
 * (case-sensitive), or null if none matches.
 */
using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.List;
using dorvara.data.sql;

namespace CloudPublish.Base
{
	/// <summary>
	///     List
	/// </summary>
	public class SysSettingListBase :List<SysSetting>
	{

        public SysSetting Find(string id)
        {
			SysSetting rt=null;
			for(int i=0; i<this.Count; i++)
			{
				if (this[i].Id==id)
				{
				    rt=this[i];
				    break;
				}
			}
		
			return rt;
        }

	}


}
