using CloudPublish.Model;
using System;
using System.Collections.Generic;

namespace CloudPublish.Base
{
    public class HouseTenantListBase : List<HouseTenant>
    {
        public HouseTenant Find(String id)
        {
            HouseTenant item = null;
            for (int i = 0; i < Count; i++)
            {
                if (this[i].Id == id)
                {
                    item = this[i];
                    break;
                }
            }
            return item;
        }
    }
}
