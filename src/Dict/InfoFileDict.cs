/*
 * Column names with the "File_" prefix, used by InfoFileFacade.Query and InfoFile.ToJson.
 */
namespace CloudPublish.Dict{
	public class InfoFileDict{

		public const string Id="File_Id";
		public const string Name="File_Name";
		public const string Size="File_Size";
		public const string InfoId="File_InfoId";
	}
}
