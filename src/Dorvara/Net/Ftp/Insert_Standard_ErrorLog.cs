using System.Data.SqlClient;

namespace Dorvara.Net.Ftp
{
   public class Insert_Standard_ErrorLog
    {
            public static void Insert(string spName, string errorText)
            {
    }
}
}
