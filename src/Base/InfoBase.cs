/*
 * Base model for an info record. Every property, including times and price, is a string. The
 * constructor sets all ten properties to "", so a new instance has no null fields. The properties
 * are virtual, so derived models can override them.
 */
using System;
using System.Xml.Serialization;
using Framework.Base;

namespace CloudPublish.Base
{
    public class InfoBase : ModelBase
    {
        /// <summary>
        /// Because every property starts as "" rather than null, string methods such as Trim or
        /// Equals can be called on a freshly built instance.
        /// </summary>
        public InfoBase()
            : base()
        {
            this.Id = "";
            this.Title = "";
            this.Content = "";
            this.CreateTime = "";
            this.UserId = "";
            this.FolderId = "";
            this.Price = "";
            this.Category = "";
            this.Type = "";
            this.PublishTime = "";
        }
        #region Properties
        private String id;
        public virtual String Id
        {
            set { this.id = value; }
            get { return id; }
        }

        private String title;
        public virtual String Title
        {
            set { this.title = value; }
            get { return title; }
        }

        private String content;
        public virtual String Content
        {
            set { this.content = value; }
            get { return content; }
        }

        private String createTime;
        public virtual String CreateTime
        {
            set { this.createTime = value; }
            get { return createTime; }
        }

        private String userId;
        public virtual String UserId
        {
            set { this.userId = value; }
            get { return userId; }
        }

        private String folderId;
        public virtual String FolderId
        {
            set { this.folderId = value; }
            get { return folderId; }
        }

        /// <summary>
        /// Price is kept as text. Nothing here parses it or checks that it is a number.
        /// </summary>
        private String price;
        public virtual String Price
        {
            set { this.price = value; }
            get { return price; }
        }

        private String category;
        public virtual String Category
        {
            set { this.category = value; }
            get { return category; }
        }

        private String type;
        public virtual String Type
        {
            set { this.type = value; }
            get { return type; }
        }

        private String publishTime;
        public virtual String PublishTime
        {
            set { this.publishTime = value; }
            get { return publishTime; }
        }
        #endregion
    }
}
