/*
 * Handlers for charge records, withdrawals, user spending and balance records. Each handler
 * dispatches on the mode parameter. The query, sortQuery and treeQuery modes go to the manager,
 * and queryJson and the load, add, edit and delete modes go to the facade. Besides these shared
 * modes, three handlers add their own list or action modes.
 */
using CloudPublish.Facade;
using CloudPublish.Manager;
using dorvara.data.sql;

namespace CloudPublish.Web
{
    /// <summary>
    /// 充值记录 (ChargeRecordFacade): allList (ReferId 可选), charge (userid, money, adminid) 及记录操作
    /// </summary>
    public class ChargeRecordServer : ServerPage
    {
        protected override object Serve()
        {
            ChargeRecordFacade facade = ChargeRecordFacade.getInstance();
            ChargeRecordManager manager = ChargeRecordManager.getInstance();
            switch (Mode)
            {
                // An empty ReferId lists everything through GetList(""). Any other value filters
                // through GetListBySalesId with a new, empty QueryBuilder.
                case "allList": return Param("ReferId") == "" ? facade.GetList("") : facade.GetListBySalesId(new QueryBuilder(), Param("ReferId"));
                // The charge mode passes the request, which carries userid, money and adminid, to
                // the facade.
                case "charge": return facade.Charge(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 提现 (WithdrawFacade): financeList, wakerList (userid), finish (ids, adminid) 及记录操作
    /// </summary>
    public class WithdrawServer : ServerPage
    {
        protected override object Serve()
        {
            WithdrawFacade facade = WithdrawFacade.getInstance();
            WithdrawManager manager = WithdrawManager.getInstance();
            switch (Mode)
            {
                // The financeList and wakerList modes are the two list views, and finish passes
                // ids and adminid to the facade.
                case "financeList": return facade.GetFinanceList(Request);
                case "wakerList": return facade.GetWakerWithdrawList(Request);
                case "finish": return facade.Finish(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 用户消费记录 (UserSpendFacade): 记录操作
    /// </summary>
    public class UserSpendServer : ServerPage
    {
        protected override object Serve()
        {
            UserSpendFacade facade = UserSpendFacade.getInstance();
            UserSpendManager manager = UserSpendManager.getInstance();
            // This handler has only the shared record modes, with no list or action modes of its
            // own.
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 结算记录 (BalanceRecordFacade): allList (wakerId, status), wakerList (wakerid, status), charge (userid, money, adminid) 及记录操作
    /// </summary>
    public class BalanceRecordServer : ServerPage
    {
        protected override object Serve()
        {
            BalanceRecordFacade facade = BalanceRecordFacade.getInstance();
            BalanceRecordManager manager = BalanceRecordManager.getInstance();
            switch (Mode)
            {
                // The allList and wakerList modes take wakerId and status from the request, and
                // charge takes userid, money and adminid.
                case "allList": return facade.GetAllList(Request);
                case "wakerList": return facade.GetWakerList(Request);
                case "charge": return facade.Charge(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }
}
