using System.Collections.Generic;

namespace CloudPublish.List
{
    /// <summary>
    /// 此类可用于Web中显示对象值列表
    /// </summary>
    public class MenuList : CloudPublish.Base.MenuListBase
    {
    }
}
