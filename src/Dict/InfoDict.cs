using System;
using Framework;

namespace CloudPublish.Dict {


/// <summary>
/// 信息表 数据字典定义
/// </summary>
   public class InfoDict {
      /// <summary>
      /// ID Field:Info_Id
      /// </summary>
      public const string Id = "Info_Id";

      /// <summary>
      /// 信息标题 Field:Info_Title
      /// </summary>
      public const string Title = "Info_Title";

      /// <summary>
      /// 内容 Field:Info_Content
      /// </summary>
      public const string Content = "Info_Content";

      /// <summary>
      /// 创建时间 Field:Info_CreateTime
      /// </summary>
      public const string CreateTime = "Info_CreateTime";

      /// <summary>
      /// 用户ID Field:Info_UserId
      /// </summary>
      public const string UserId = "Info_UserId";

      /// <summary>
      /// 文件夹ID Field:Info_FolderId
      /// </summary>
      public const string FolderId = "Info_FolderId";

      /// <summary>
      /// 是否已经发布 Field:Info_Price
      /// </summary>
      public const string Price = "Info_Price";

      /// <summary>
      /// 内容分类 Field:Info_Category
      /// </summary>
      public const string Category = "Info_Category";

      /// <summary>
      /// 类型 Field:Info_Type
      /// </summary>
      public const string Type = "Info_Type";

      /// <summary>
      /// 发布时间 Field:Info_PublishTime
      /// </summary>
      public const string PublishTime = "Info_PublishTime";

   } // end of CloudPublish
}
