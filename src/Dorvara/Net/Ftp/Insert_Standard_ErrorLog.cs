/*
 * Records an error by building a SysLog with spName as Operate and errorText as Message, then
 * passing it to SysLogManager's shared instance to add.
 */
using CloudPublish.Manager;
using CloudPublish.Model;

namespace Dorvara.Net.Ftp
{
   public class Insert_Standard_ErrorLog
    {
            public static void Insert(string spName, string errorText)
            {
                SysLog log = new SysLog();
                log.Operate = spName;
                log.Message = errorText;
                SysLogManager.getInstance().AddEntity(log);
    }
}
}
