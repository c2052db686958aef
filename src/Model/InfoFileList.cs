/*
 * Subclass of InfoFileListBase that declares no members of its own.
 */
namespace CloudPublish.Model{
    using CloudPublish.Base;
	public class InfoFileList : InfoFileListBase
	{
	}
}
