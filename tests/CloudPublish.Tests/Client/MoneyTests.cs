/*
 * Charges a user and withdraws a waker's balance through the client facade, then checks the
 * balances and the stored records through the managers and the list calls.
 */
using System;
using System.Globalization;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class MoneyTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void ChargeAndWithdrawAreStoredAndListed()
        {
            User user = Data.NewUser(5);
            string admin = Guid.NewGuid().ToString();
            CultureInfo culture = CultureInfo.CurrentCulture;
            // Under de-DE the decimal separator is a comma, so the charge must reach the server as
            // 12.5 whatever the current culture is. The finally block restores the culture even if
            // Charge throws.
            CultureInfo.CurrentCulture = new CultureInfo("de-DE");
            try
            {
                Assert.True(facade.Charge(user.Id, 12.5m, admin).returnResult);
            }
            finally
            {
                CultureInfo.CurrentCulture = culture;
            }
            // The starting balance of 5 plus the 12.5 charge gives 17.5.
            Assert.Equal(17.5m, UserManager.getInstance().Load(user.Id).Money);
            ChargeRecord record = facade.LoadChargeRecordManageList(admin).Single();
            Assert.Equal(new object[] { user.Id, 12.5m }, new object[] { record.UserId, record.PayMoney });
            Assert.Contains(facade.LoadChargeRecordManageList(), r => r.Id == record.Id);

            AdminUser waker = Data.NewAdmin(150);
            // Withdraw takes the whole balance: 150 moves into one Withdraw record, and the
            // waker's money drops to 0.
            Assert.True(facade.Withdraw(waker.Id).success);
            Assert.Equal(0m, AdminUserManager.getInstance().Load(waker.Id).Money);
            Withdraw withdraw = facade.LoadWithdrawListByUserId(waker.Id).Single();
            Assert.Equal(150m, withdraw.Money);
            Assert.Contains(facade.LoadWithdrawList(), w => w.Id == withdraw.Id);
        }
    }
}
