/*
 * Column-name constants for familiar records, each prefixed "Familiar_". They cover labels and
 * codes, group, creation time and a validity flag.
 */
namespace CloudPublish.Dict{
	public class FamiliarDict{
		public const string Id="Familiar_Id";
		public const string BindField="Familiar_BindField";
		public const string Label="Familiar_Label";
		public const string LabelCode="Familiar_LabelCode";
		public const string IdCode="Familiar_IdCode";
		public const string GroupId="Familiar_GroupId";
		public const string CreateTime="Familiar_CreateTime";
		public const string IsValid="Familiar_IsValid";
	}
}
