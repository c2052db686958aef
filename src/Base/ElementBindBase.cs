/*
 * Holds one element binding record as virtual string properties plus the integer IsClassify,
 * derived from ModelBase. The constructor is the only logic: it gives every field a starting
 * value. After that, each property simply reads or writes its private backing field with no
 * checks, so any value, including null, is accepted.
 */
using System;
using System.Collections.Generic;
using Framework.Base;

namespace CloudPublish.Base
{
    public class ElementBindBase : ModelBase
    {
        /// <summary>
        /// Starts every string property at the empty string and IsClassify at zero, so a freshly
        /// created instance never hands back null; assigning null through a setter later removes
        /// that guarantee for that property.
        /// </summary>
        public ElementBindBase()
        {
            this.Id = "";
            this.ElementId = "";
            this.Name = "";
            this.Value = "";
            this.Src = "";
            this.TagName = "";
            this.Type = "";
            this.BindField = "";
            this.PageId = "";
            this.IsClassify = 0;
            this.SiteId = "";
this.ImgId = "";
        }
        #region Properties

                private string _Id;

        /// <summary>
        /// Virtual so a subclass can override the accessor; the base version stores and returns the
        /// value unchanged, as every other property here does.
        /// </summary>
        public virtual string Id
        {
            get { return _Id; }
            set { _Id = value; }
        }
                private string _ElementId;

        public virtual string ElementId
        {
            get { return _ElementId; }
            set { _ElementId = value; }
        }
                private string _Name;

        public virtual string Name
        {
            get { return _Name; }
            set { _Name = value; }
        }
                private string _Value;

        public virtual string Value
        {
            get { return _Value; }
            set { _Value = value; }
        }
                private string _Src;

        public virtual string Src
        {
            get { return _Src; }
            set { _Src = value; }
        }
                private string _TagName;

        public virtual string TagName
        {
            get { return _TagName; }
            set { _TagName = value; }
        }
                private string _Type;

        public virtual string Type
        {
            get { return _Type; }
            set { _Type = value; }
        }
                private string _BindField;

        public virtual string BindField
        {
            get { return _BindField; }
            set { _BindField = value; }
        }
                private string _PageId;

        public virtual string PageId
        {
            get { return _PageId; }
            set { _PageId = value; }
        }
                private int _IsClassify;

        /// <summary>
        /// Stored as an int rather than a bool; the constructor sets it to 0 and the setter accepts
        /// any integer without a range check.
        /// </summary>
        public virtual int IsClassify
        {
            get { return _IsClassify; }
            set { _IsClassify = value; }
        }
                private string _SiteId;

        public virtual string SiteId
        {
            get { return _SiteId; }
            set { _SiteId = value; }
        }
                private string _ImgId;

        public virtual string ImgId
        {
            get { return _ImgId; }
            set { _ImgId = value; }
        }
        #endregion
    }
}
