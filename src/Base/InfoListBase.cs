/*
 * A list of Info models with a linear lookup by Id added on top of List.
 */
using System.Collections.Generic;
namespace CloudPublish.Base
{
	/// <summary>
	/// 数据实体列表类：Info
	/// </summary>
	public class InfoListBase : List<CloudPublish.Model.Info>
	{
        /// <summary>
        /// Returns the first element whose Id equals id, or null when none matches.
        /// </summary>
        public CloudPublish.Model.Info Find(string id) {
            for (int i = 0; i < this.Count; i++) { 
                if(this[i].Id == id){
                    return this[i];
                }
            }
            return null;
        }


	}

}
