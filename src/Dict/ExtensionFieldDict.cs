/*
 * Constant column names for the extension-field table, all prefixed with ef_, for code that needs
 * those names as strings.
 */
namespace CloudPublish.Dict {
	public class ExtensionFieldDict{
		//ef_Id
        public const string Id = "ef_Id";

//ef_FieldName
        public const string FieldName = "ef_FieldName";

//ef_FieldType
        public const string FieldType = "ef_FieldType";

//ef_Length
        public const string Length = "ef_Length";

//ef_Default
        public const string Default = "ef_Default";

//ef_RelationId
        public const string RelationId = "ef_RelationId";

	}
}
