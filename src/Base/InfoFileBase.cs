/*
 * Attachment record model whose constructor sets each text property to an empty string and Size to
 * zero, so a new instance starts without nulls.
 */
namespace CloudPublish.Base{
	using Framework.Base;
	public class InfoFileBase:ModelBase{
		public InfoFileBase(){
			Id = "";
			Name = "";
			Size = 0;
			InfoId = "";
		}
		public virtual string Id {get;set;}
		
		public virtual string Name {get;set;}
		
		public virtual int Size {get;set;}
		
		public virtual string InfoId {get;set;}
		
	}
}
