/*
 * Plain record of a named group with an identifier and a language, each a virtual string property
 * that the constructor sets to an empty string.
 */
using Framework.Base;
namespace CloudPublish.Base 
{
    public class FamiliarGroupBase :ModelBase
    {

		private string _Id;
				private string _Name;
				private string _Language;
        public FamiliarGroupBase()
        {	
		Id="";
		Name="";
		Language="";
			}
	
	public virtual string Id
		{
			get { return _Id; }
			set { _Id = value; }
		}

public virtual string Name
		{
			get { return _Name; }
			set { _Name = value; }
		}

public virtual string Language
		{
			get { return _Language; }
			set { _Language = value; }
		}
	
	
	}
}
