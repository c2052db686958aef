/*
 * List of Familiar items that adds no members to List<Familiar>.
 */
namespace CloudPublish.Model{
    using System.Collections.Generic;
	public class FamiliarList : List<Familiar>
	{
	}
}
