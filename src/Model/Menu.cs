/*
 * Adds to the menu fields a per-instance SubMenu list, a shallow copy, and a JSON form built by
 * the base class with the MenuDict type.
 */
using System;
using CloudPublish.List;

namespace CloudPublish.Model
{
	/// <summary>
    /// Menu model class
    /// </summary>
	[Serializable]
	public class Menu : CloudPublish.Base.MenuBase
	{
        #region Constructor

		public Menu() : base() 
		{

		}

        #endregion

        #region Methods

	    /// <summary>
		/// 克隆一个实例
		/// </summary>
		public Menu clone()
		{
		    try
		    {
		        // MemberwiseClone is shallow, so the copy shares the same SubMenu list object with
		        // the original.
		        return (Menu)MemberwiseClone();
		    }
		    catch (Exception)
		    {
				return new Menu();
		    }
		}

		/// <summary>
        /// to json
		/// </summary>
		public string ToJson()
		{ 
            return base.ToJson(this, typeof(CloudPublish.Dict.MenuDict));
		}

        #endregion

        #region Property

        private MenuList subMenu = new MenuList();

        /// <summary>
        /// 菜单下的子菜单
        /// </summary>
        public MenuList SubMenu
        {
            get { return subMenu; }
            set { subMenu = value; }
        }
        #endregion

        
    }
}
