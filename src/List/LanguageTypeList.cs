using System.Collections.Generic;
using CloudPublish.Model;
using CloudPublish.Base;
using dorvara.data.sql;

namespace CloudPublish.List
{
	/// <summary>
	/// LanguageTypeList List
	/// </summary>
	public class LanguageTypeList : LanguageTypeListBase 
	{ 
	}
}
