/*
 * Handlers for site folders, sites and site accounts. Each handler dispatches on the mode
 * parameter to facade and manager singletons and returns what they give for ServerPage to write.
 */
using CloudPublish.Dict;
using CloudPublish.Facade;
using CloudPublish.Manager;
using dorvara.http;

namespace CloudPublish.Web
{
    /// <summary>
    /// 站点分类: clientList(UserId), manageview, load, add, edit, delete(id), query, sortQuery, treeQuery
    /// </summary>
    public class SiteFolderServer : ServerPage
    {
        protected override object Serve()
        {
            SiteFolderFacade facade = SiteFolderFacade.getInstance();
            switch (Mode)
            {
                case "clientList": return facade.GetList(Request);
                // The manageview mode takes no request parameters.
                case "manageview": return facade.GetManageList();
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "query": return SiteFolderManager.getInstance().Query(Request);
                case "sortQuery": return SiteFolderManager.getInstance().SortQuery(Request);
                // The treeQuery mode here calls getTreeQuery, with a lowercase first letter, on
                // the manager.
                case "treeQuery": return SiteFolderManager.getInstance().getTreeQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 站点: clientList(FolderId…, 带站点帐号名), load(id), add, edit, delete, cut(ids, folderId), count,
    /// batchRegister(ids | nodeid, userid), query
    /// </summary>
    public class SiteServer : ServerPage
    {
        protected override object Serve()
        {
            SiteFacade facade = SiteFacade.getInstance();
            switch (Mode)
            {
                // Filters come from the SiteDict fields with non-empty values. The result also
                // carries extension fields, and an empty string is passed as the second argument.
                case "clientList": return facade.GetListIncludeExtensionField(ReflectionObject.GetQuery(Request, typeof(SiteDict)), "");
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "cut": return facade.Cut(Request);
                // The count mode ignores the request parameters.
                case "count": return facade.Count();
                // Batch registration goes to the TaskGroupFacade, with ids or nodeid plus userid
                // taken from the request.
                case "batchRegister": return TaskGroupFacade.getInstance().createBatchRegisterTask(Request);
                case "query": return SiteManager.getInstance().Query(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 站点帐号: load(id | UserId + SiteId), save, add, edit, delete, query, sortQuery
    /// </summary>
    public class SiteAccountServer : ServerPage
    {
        protected override object Serve()
        {
            SiteAccountFacade facade = SiteAccountFacade.getInstance();
            switch (Mode)
            {
                // A non-empty id loads through the manager. Otherwise the facade loads from the
                // request, for example by UserId and SiteId. The cast to object lets the two
                // branches share one type.
                case "load": return Param("id") != "" ? (object)SiteAccountManager.getInstance().Load(Param("id")) : facade.Load(Request);
                case "save": return facade.Save(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "query": return SiteAccountManager.getInstance().Query(Request);
                case "sortQuery": return SiteAccountManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }
}
