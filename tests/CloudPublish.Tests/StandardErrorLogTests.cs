/*
 * Checks that Insert_Standard_ErrorLog.Insert writes a log row that loads back by its name with
 * the given message and a current creation time.
 */
using System;
using CloudPublish.Dict;
using CloudPublish.Manager;
using CloudPublish.Model;
using Dorvara.Net.Ftp;
using Xunit;

namespace CloudPublish.Tests
{
    public class StandardErrorLogTests
    {
        [Fact]
        public void InsertWritesALogRow()
        {
            string spName = "sp_" + Guid.NewGuid();
            // One second of slack on each side allows for clock rounding.
            DateTime before = DateTime.Now.AddSeconds(-1);
            Insert_Standard_ErrorLog.Insert(spName, "连接超时");
            SysLog log = SysLogManager.getInstance().Load(SysLogDict.Operate, spName);
            Assert.Equal("连接超时", log.Message);
            Assert.InRange(log.CreateTime, before, DateTime.Now.AddSeconds(1));
        }
    }
}
