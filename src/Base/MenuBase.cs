/*
 * Defines the data of a menu entry as plain virtual get/set properties over private backing
 * fields, with no checks or derived values. The constructor gives every string property an empty
 * string and every integer property zero, so a new instance holds no null text until a caller
 * assigns one. Menu extends this class and adds its child list, a copy method and JSON output.
 */
using System;

namespace CloudPublish.Base
{
    /// <summary>
    /// Menu base class
    /// </summary>
    public class MenuBase : Framework.Base.ModelBase
    {
        #region Members
        
        private string _id;
        private string _name;
        private string _icon;
        private string _pageurl;
        private string _parentmenu;
        private string _title;
        private int _type;
        private int _order;
        private int _status;
        private string _right;
        private string _css;
        private string _productline;
        private int _shopmenu;

        #endregion
        
        #region Constructor

        /// <summary>
        /// Assigns through the properties rather than the fields, so a subclass that overrides one
        /// of these virtual setters has its override run here, before its own constructor body.
        /// </summary>
        public MenuBase() 
        {
            Id = "";
Name = "";
Icon = "";
PageUrl = "";
ParentMenu = "";
Title = "";
Type = 0;
Order = 0;
Status = 0;
Right = "";
Css = "";
ProductLine = "";
ShopMenu = 0;

        }

        #endregion
        #region Properties


        /// <summary>
        /// Each property only reads or writes its backing field; nothing is trimmed, validated or
        /// range-checked, so Type, Order, Status and ShopMenu accept any int, negatives included.
        /// </summary>
        public virtual string Id
        {
            get { return _id; }
            set { _id = value; }
        }
        public virtual string Name
        {
            get { return _name; }
            set { _name = value; }
        }
        public virtual string Icon
        {
            get { return _icon; }
            set { _icon = value; }
        }
        public virtual string PageUrl
        {
            get { return _pageurl; }
            set { _pageurl = value; }
        }
        public virtual string ParentMenu
        {
            get { return _parentmenu; }
            set { _parentmenu = value; }
        }
        public virtual string Title
        {
            get { return _title; }
            set { _title = value; }
        }
        public virtual int Type
        {
            get { return _type; }
            set { _type = value; }
        }
        public virtual int Order
        {
            get { return _order; }
            set { _order = value; }
        }
        public virtual int Status
        {
            get { return _status; }
            set { _status = value; }
        }
        public virtual string Right
        {
            get { return _right; }
            set { _right = value; }
        }
        public virtual string Css
        {
            get { return _css; }
            set { _css = value; }
        }
        public virtual string ProductLine
        {
            get { return _productline; }
            set { _productline = value; }
        }
        public virtual int ShopMenu
        {
            get { return _shopmenu; }
            set { _shopmenu = value; }
        }

        #endregion
    }
}
