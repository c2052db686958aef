/*
 * Gives each ExtField property a constant key made of the prefix ExtField_ plus the property name,
 * so Name becomes ExtField_Name.
 */
namespace CloudPublish.Dict
{
    /// <summary>
    /// ExtField对应属性枚举
    /// </summary>
    public class ExtFieldDict
    { 
        
		public const string Id = "ExtField_Id";
        
		public const string Name = "ExtField_Name";
        
		public const string FieldType = "ExtField_FieldType";
        
		public const string Value = "ExtField_Value";
        
		public const string UserId = "ExtField_UserId";
        
		public const string ObjectId = "ExtField_ObjectId";
    }
}
