/*
 * Column-name constants for house rental records. Every value carries the "House_" prefix rather
 * than one built from the class name. The fields cover tenant type, location, floor, room layout,
 * area, decoration, type, direction, deposit type and series.
 */
namespace CloudPublish.Dict
{
    public class HouseTenantDict
    {
        public const string Id = "House_Id"; 
       public const string TenantType = "House_TenantType"; 
       public const string AreaName = "House_AreaName"; 
       public const string Address = "House_Address"; 
       public const string Floor = "House_Floor"; 
       public const string RoomCount = "House_RoomCount"; 
       public const string LivingRoom = "House_LivingRoom"; 
       public const string BathRoom = "House_BathRoom"; 
       public const string Area = "House_Area"; 
       public const string Decoration = "House_Decoration"; 
       public const string Type = "House_Type"; 
       public const string Direction = "House_Direction";
       public const string DepositType = "House_DepositType";
       public const string Series = "House_Series";






    }
}
