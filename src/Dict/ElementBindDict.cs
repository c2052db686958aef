/*
 * Column-name constants for element binding records, each one the property name prefixed with
 * "Element_". ElementBind.ToJson passes this type to the base ToJson, so these constants are the
 * column names that conversion receives.
 */
namespace CloudPublish.Dict
{
    public class ElementBindDict
    {
        public const string Id = "Element_Id"; 
       public const string ElementId = "Element_ElementId"; 
       public const string Name = "Element_Name"; 
       public const string Value = "Element_Value"; 
       public const string Src = "Element_Src"; 
       public const string TagName = "Element_TagName"; 
       public const string Type = "Element_Type"; 
       public const string BindField = "Element_BindField"; 
       public const string PageId = "Element_PageId"; 
       public const string IsClassify = "Element_IsClassify"; 
       public const string SiteId = "Element_SiteId";
       public const string ImgId = "Element_ImgId";

    }
}
