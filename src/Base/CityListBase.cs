/*
 * A list of City objects searchable by Id: Find scans in order and returns the first City whose Id
 * matches, or null when none does.
 */
using System.Collections.Generic;
using CloudPublish.Model;

namespace CloudPublish.Base
{
    public class CityListBase : List<City>
    {
        public City Find(int id)
        {
            City rt = null;
            for (int i = 0; i < this.Count; i++)
            {
                if (this[i].Id == id)
                {
                    rt = this[i];
                    break;
                }
            }

            return rt;
        }
    }
}
