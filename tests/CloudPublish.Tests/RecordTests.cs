/*
 * Adds or edits settings, log entries, dictionary entries and employ records from requests and
 * reads them back. It then checks that each facade query returns rows only from its own table, and
 * that delete and edit report success or failure in their JSON.
 */
using System;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Model;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// System settings, system log, dictionary and employ records, added or edited from a request.
    /// </summary>
    public class RecordTests
    {
        /// <summary>
        /// Parses grid JSON, requires exactly one matching record and returns that row.
        /// </summary>
        private static JToken OnlyRow(string json)
        {
            JObject grid = JObject.Parse(json);
            Assert.Equal(1, (int)grid["total"]);
            return grid["rows"][0];
        }

        [Fact]
        public void RecordsAddedOrEditedFromARequest()
        {
            SysSetting setting = new SysSetting();
            setting.Id = Guid.NewGuid().ToString();
            Assert.True(SysSettingManager.getInstance().AddEntity(setting).returnResult);
            // Edit reads the id and the fields to change from the request, and the decimals are
            // written with a dot.
            Assert.Contains("\"success\":true", SysSettingFacade.getInstance().Edit(Data.Request("id=" + setting.Id + "&InfoPrice=2.5&InfoCost=1.25")));
            Assert.Equal(2.5m, SysSettingFacade.getInstance().Load(setting.Id).InfoPrice);
            Assert.Equal(1.25m, SysSettingFacade.getInstance().Load(setting.Id).InfoCost);

            string user = Guid.NewGuid().ToString();
            SysLogManager.getInstance().Add(Data.Request("UserId=" + user + "&Operate=login&ObjType=3&CreateTime=2024-01-02+03:04:05"));
            // Log rows are keyed by bare field names, unlike the prefixed keys of the other grids.
            JToken log = OnlyRow(SysLogManager.getInstance().Query(Data.Request("UserId=" + user)));
            Assert.Equal("login", (string)log["Operate"]);
            Assert.Equal(3, (int)log["ObjType"]);

            Guid id = Guid.NewGuid();
            // The ID comes from the request, so the entry can be loaded by it.
            Assert.Contains("\"success\":true", DictionaryManager.getInstance().Add(Data.Request("ID=" + id + "&Key=k&Value=v")));
            Assert.Equal("v", DictionaryManager.getInstance().Load(id.ToString()).Value);

            string college = Guid.NewGuid().ToString();
            // The college is a new Guid, so the query finds only this record.
            Assert.Contains("\"success\":true", EmployFacade.getInstance().Add(Data.Request("Person=3&Salary=5000&College=" + college)));
            Assert.Equal(5000, (int)OnlyRow(EmployFacade.getInstance().Query(Data.Request("College=" + college)))["Employ_Salary"]);
        }

        [Fact]
        public void FacadeQueriesAndDeleteWorkOnTheirOwnTable()
        {
            User user = Data.NewUser(0);
            TaskGroup group = Data.NewTaskGroup(user.Id);
            Task task = Data.NewTask(group);
            SiteAccount account = new SiteAccount();
            account.Id = Guid.NewGuid().ToString();
            account.UserId = user.Id;
            Assert.True(SiteAccountManager.getInstance().Insert(account));
            // Exactly one row in each table belongs to this user or group, so each query below
            // must find exactly one.
            ChargeRecordFacade.getInstance().Charge(Data.Request("userid=" + user.Id + "&money=1"));

            Assert.Equal(group.Id, (string)OnlyRow(TaskGroupFacade.getInstance().Query(Data.Request("UserId=" + user.Id)))["Group_Id"]);
            Assert.Equal(task.Id, (string)OnlyRow(TaskFacade.getInstance().Query(Data.Request("GroupId=" + group.Id)))["task_Id"]);
            Assert.Equal(account.Id, (string)OnlyRow(SiteAccountFacade.getInstance().Query(Data.Request("UserId=" + user.Id)))["SiteAccount_Id"]);
            string charge = (string)OnlyRow(ChargeRecordFacade.getInstance().Query(Data.Request("UserId=" + user.Id)))["ChargeRecord_Id"];

            Assert.Contains("\"success\":true", ChargeRecordFacade.getInstance().Delete(Data.Request("id=" + charge)));
            // Once deleted, the charge loads as null.
            Assert.Null(ChargeRecordFacade.getInstance().Load(charge));
            // Editing a task file with the deleted charge's id reports success false in its JSON.
            Assert.Contains("\"success\":false", TaskFileFacade.getInstance().Edit(Data.Request("id=" + charge)));
        }
    }
}
