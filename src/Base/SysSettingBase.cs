/*
 * Defines a settings record with a string Id and two decimal amounts, InfoPrice and InfoCost, each
 * a plain virtual property over its own field.
 */
namespace CloudPublish.Base
{
    /// <summary>
    /// SysSetting base class
    /// </summary>
    public class SysSettingBase : Framework.Base.ModelBase
    {
        #region Members
        
        private string _id;
        private decimal _infoprice;
        private decimal _infocost;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Starts Id as an empty string and both amounts at zero; nothing later limits their sign
        /// or scale.
        /// </summary>
        public SysSettingBase() 
        {
            Id = "";
InfoPrice = 0;
InfoCost = 0;

        }

        #endregion
        #region Properties


        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public virtual decimal InfoPrice
        {
            get { return _infoprice; }
            set { _infoprice = value; }
        }
        public virtual decimal InfoCost
        {
            get { return _infocost; }
            set { _infocost = value; }
        }

        #endregion
    }
}
