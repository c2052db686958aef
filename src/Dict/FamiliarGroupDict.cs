/*
 * Maps each FamiliarGroup property name to its Group_-prefixed database column.
 */
namespace CloudPublish.Dict 
{
    public class FamiliarGroupDict
    {

	//IdId
		public const string Id = "Group_Id";
	//NameName
		public const string Name = "Group_Name";
	//LanguageLanguage
		public const string Language = "Group_Language";
	
	}
} 
