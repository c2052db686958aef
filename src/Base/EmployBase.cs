/*
 * Holds one Employ record's fields as overridable properties, with a string Id, two integers
 * (Person, Salary), three strings and a byte-array Area; EmployDAL maps the same property names to
 * the Employ_ columns of cpp_Employ.
 */
using System.Runtime;

using Framework.Base;
namespace CloudPublish.Base{
    public class EmployBase : ModelBase
    {
        #region 属性		

        private string id;
        private int person;
        private int salary;
        private string province;
        private string city;
        private byte[] area;
        private string college;

        /// <summary>
        /// Starts strings as empty and integers as zero so a new instance has no null text fields;
        /// Area alone starts null, so code reading it must allow for a missing byte array.
        /// </summary>
        public EmployBase()
        {
            Id = "";
            Person = 0;
            Salary = 0;
            Province = "";
            City = "";
            Area = null;
            College = "";
        }

        public virtual string Id
        {
            get { return id; }
            set { id = value; }
        }
        
		public virtual int Person
		{
			get{return person;}
			set{person = value;}
		}
	
		public virtual int Salary
		{
			get{return salary;}
			set{salary = value;}
		}
	
		public virtual string Province
		{
			get{return province;}
			set{province = value;}
		}
	
		public virtual string City
		{
			get{return city;}
			set{city = value;}
		}
	
		public virtual byte[] Area
		{
			get{return area;}
			set{area = value;}
		}
	
		public virtual string College
		{
			get{return college;}
			set{college = value;}
		}
		#endregion
    }
}
