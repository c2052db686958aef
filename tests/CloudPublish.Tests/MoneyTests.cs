/*
 * Tests the money flows: an admin charging a user and being credited for the sale, a waker
 * withdrawing his balance and an admin finishing the withdrawal, and the paged, sorted grid JSON
 * of charge records. Each check reads the stored rows back through the managers after the facade
 * call.
 */
using System;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.Common;
using dorvara.data.sql;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// Charges, the sales figure, withdrawals; the grid JSON of a record query.
    /// </summary>
    public class MoneyTests
    {
        private readonly ChargeRecordFacade charges = ChargeRecordFacade.getInstance();
        private readonly WithdrawFacade withdraws = WithdrawFacade.getInstance();

        /// <summary>
        /// Returns the charge records of one user, filtered by the ChargeRecord_UserId column.
        /// </summary>
        private ChargeRecordList ChargesOf(User user)
        {
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("ChargeRecord_UserId", user.Id);
            return charges.GetList(where);
        }

        [Fact]
        public void AdminChargesAUserAndIsFiguredForTheSale()
        {
            User user = Data.NewUser(5);
            AdminUser sales = Data.NewAdmin(0);
            // Charge answers with JSON text rather than a Result.
            Assert.Contains("\"success\":true", charges.Charge(Data.Request("userid=" + user.Id + "&money=40&adminid=" + sales.Id)));
            // The user starts at 5, so a charge of 40 leaves 45.
            Assert.Equal(45, UserManager.getInstance().Load(user.Id).Money);
            ChargeRecord record = ChargesOf(user)[0];
            Assert.Equal(40, record.PayMoney);
            Assert.Equal(sales.Id, record.AdminId);
            Assert.Equal(user.RealName, record.UserName);
            Assert.Equal("未结算", record.Status);

            // Figuring the sale credits the admin 40 * Constants.InfoSale, marks the charge 已结算
            // and writes a balance record with that amount.
            Result figure = charges.SalesFigure(sales);
            Assert.True(figure.returnResult, figure.returnMessage);
            Assert.Equal(40 * Constants.InfoSale, AdminUserManager.getInstance().Load(sales.Id).Money);
            Assert.Equal("已结算", ChargesOf(user)[0].Status);
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Balance_UserId", sales.Id);
            Assert.Equal(40 * Constants.InfoSale, BalanceRecordManager.getInstance().GetList(where)[0].Money);
        }

        [Fact]
        public void WakerTakesHisMoneyAndTheAdminFinishesTheWithdrawal()
        {
            AdminUser waker = Data.NewAdmin(150);
            AdminUser poor = Data.NewAdmin(99);
            AdminUser admin = Data.NewAdmin(0);
            // A balance of 99 is refused with the minimum message, and so is an id that has no
            // user.
            Assert.Equal("提现最少金额为100元。", withdraws.Take(Data.Request("userid=" + poor.Id)).returnMessage);
            Assert.Equal("用户不存在！", withdraws.Take(Data.Request("userid=" + Guid.NewGuid())).returnMessage);

            Assert.True(withdraws.Take(Data.Request("userid=" + waker.Id)).returnResult);
            // The whole balance of 150 moves into one withdrawal in the 申请中 status, leaving 0.
            Assert.Equal(0, AdminUserManager.getInstance().Load(waker.Id).Money);
            WithdrawList list = withdraws.GetWakerWithdrawList(Data.Request("userid=" + waker.Id));
            Assert.Equal(150, list[0].Money);
            Assert.Equal("申请中", list[0].Status);

            // Finishing records the admin as operator and sets a finish time.
            Assert.Contains("\"success\":true", withdraws.Finish(Data.Request("adminid=" + admin.Id + "&ids=" + list[0].Id)));
            Withdraw finished = withdraws.Load(list[0].Id);
            Assert.Equal("已转帐", finished.Status);
            Assert.Equal(admin.Id, finished.Operator);
            Assert.NotEqual("", finished.FinishTime);
        }

        [Fact]
        public void GridQueryGivesTheTotalAndTheRowsOfThePageInOrder()
        {
            User user = Data.NewUser(0);
            foreach (string money in new[] { "10", "30", "20" })
            {
                // Charges without an admin id still create records.
                charges.Charge(Data.Request("userid=" + user.Id + "&money=" + money));
            }
            JObject page = JObject.Parse(ChargeRecordManager.getInstance().SortQuery(
                Data.Request("UserId=" + user.Id + "&page=1&rows=2&sort=ChargeRecord_PayMoney&order=desc")));
            // Sorted by amount descending with two rows per page, page 1 holds 30 and 20, while
            // total still counts all 3 records.
            Assert.Equal(3, (int)page["total"]);
            Assert.Equal(new[] { 30m, 20m }, new[] { (decimal)page["rows"][0]["ChargeRecord_PayMoney"], (decimal)page["rows"][1]["ChargeRecord_PayMoney"] });
        }
    }
}
