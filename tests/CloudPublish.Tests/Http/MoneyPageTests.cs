/*
 * Checks the money pages over HTTP. Charges and balance charges add to a user's Money and leave a
 * record. An admin withdrawal empties the balance into a withdraw row that a finish call then
 * closes. The charge record grid pages results and deletes rows. Balances are set with Data or the
 * managers and reread with the managers, so each check compares the stored decimal, not only the
 * reply.
 */
using System;
using CloudPublish.Manager;
using CloudPublish.Model;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class MoneyPageTests
    {
        private const string ChargePage = "adminext/ServerPage/ChargeRecordServer.aspx";
        private const string BalancePage = "adminext/ServerPage/BalanceRecordServer.aspx";
        private readonly ServerFixture server;

        public MoneyPageTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void ChargeRecordsThePaymentAndRaisesTheUsersMoney()
        {
            User user = Data.NewUser(5);
            string admin = Guid.NewGuid().ToString();

            Assert.True((bool)JObject.Parse(server.Get(ChargePage, "mode=charge&userid=" + user.Id + "&money=20&adminid=" + admin))["success"]);
            // Starting at 5 and charging 20 gives 25, so the charge is added to the balance rather
            // than replacing it.
            Assert.Equal(25m, UserManager.getInstance().Load(user.Id).Money);
            // The records are filtered with ReferId set to the charging admin's id, which is
            // fresh, so only this charge is listed.
            ChargeRecordList records = JsonConvert.DeserializeObject<ChargeRecordList>(server.Get(ChargePage, "mode=allList&ReferId=" + admin));
            Assert.Single(records);
            Assert.Equal(user.Id, records[0].UserId);
            Assert.Equal(20m, records[0].PayMoney);
            Assert.Equal("未结算", records[0].Status);
        }

        [Fact]
        public void BalanceChargeRaisesTheUsersMoneyAndIsListedByAdminAndByUser()
        {
            User user = Data.NewUser(5);
            string admin = Guid.NewGuid().ToString();

            Assert.True((bool)JObject.Parse(server.Get(BalancePage, "mode=charge&userid=" + user.Id + "&money=20&adminid=" + admin))["success"]);
            Assert.Equal(25m, UserManager.getInstance().Load(user.Id).Money);
            BalanceRecord record = Assert.Single(JsonConvert.DeserializeObject<BalanceRecordList>(server.Get(BalancePage, "mode=allList&wakerId=" + admin)));
            Assert.Equal(new object[] { user.Id, 20m }, new object[] { record.UserId, record.Money });
            // wakerList is queried with wakerid set to the user's id and returns the same single
            // record, so one record is found both by admin and by user.
            Assert.Equal(record.Id, Assert.Single(JsonConvert.DeserializeObject<BalanceRecordList>(server.Get(BalancePage, "mode=wakerList&wakerid=" + user.Id))).Id);
        }

        [Fact]
        public void WakerWithdrawsHisWholeMoneyFromAHundredAndFinanceFinishesIt()
        {
            AdminUser waker = Data.NewAdmin(50);
            string withdraw = "mode=withdraw&userid=" + waker.Id;

            // A balance of 50 is refused with the minimum-amount message; the balance is then
            // raised to 150 directly through the manager.
            Assert.Equal("提现最少金额为100元。", (string)JObject.Parse(server.Get("adminext/ServerPage/AdminUserServer.aspx", withdraw))["msg"]);
            waker.Money = 150;
            Assert.True(AdminUserManager.getInstance().Update(waker));
            Assert.True((bool)JObject.Parse(server.Get("adminext/ServerPage/AdminUserServer.aspx", withdraw))["success"]);
            // No amount is sent: the whole 150 is withdrawn, leaving 0 and a withdraw row of 150.
            Assert.Equal(0m, AdminUserManager.getInstance().Load(waker.Id).Money);

            WithdrawList list = JsonConvert.DeserializeObject<WithdrawList>(server.Get("adminext/ServerPage/WithdrawServer.aspx", "mode=wakerList&userid=" + waker.Id));
            Assert.Single(list);
            Assert.Equal(150m, list[0].Money);
            Assert.Equal("申请中", list[0].Status);
            // The reply of finish is not checked; only the reloaded status of the row is.
            server.Get("adminext/ServerPage/WithdrawServer.aspx", "mode=finish&adminid=finance&ids=" + list[0].Id);
            Assert.Equal("已转帐", WithdrawManager.getInstance().Load(list[0].Id).Status);
        }

        [Fact]
        public void ChargeRecordGridCountsAllRowsOfAPageAndDeleteRemovesOne()
        {
            string user = Guid.NewGuid().ToString();
            ChargeRecord first = null;
            // Three records for one fresh user; first keeps the first inserted one for the delete
            // at the end.
            for (int i = 0; i < 3; i++)
            {
                ChargeRecord record = new ChargeRecord();
                record.Id = Guid.NewGuid().ToString();
                record.UserId = user;
                Assert.True(ChargeRecordManager.getInstance().Insert(record));
                first = first ?? record;
            }

            // With page=1 and rows=2, total counts all three matching rows while rows holds only
            // the two on the page.
            JObject grid = JObject.Parse(server.Get(ChargePage, "mode=query&page=1&rows=2&UserId=" + user));
            Assert.Equal(3, (int)grid["total"]);
            Assert.Equal(2, ((JArray)grid["rows"]).Count);
            Assert.True((bool)JObject.Parse(server.Get(ChargePage, "mode=delete&id=" + first.Id))["success"]);
            Assert.Null(ChargeRecordManager.getInstance().Load(first.Id));
        }
    }
}
