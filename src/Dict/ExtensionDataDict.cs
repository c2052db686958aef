/*
 * Constant keys for ExtensionData properties, each the short prefix ed_ plus the property name,
 * such as ed_FieldId.
 */
namespace CloudPublish.Dict
{
    /// <summary>
    /// ExtensionData对应属性枚举
    /// </summary>
    public class ExtensionDataDict
    { 
        
		public const string Id = "ed_Id";
        
		public const string FieldId = "ed_FieldId";
        
		public const string ObjectId = "ed_ObjectId";
        
		public const string Value = "ed_Value";
    }
}
