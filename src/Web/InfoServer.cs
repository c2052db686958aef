/*
 * Handlers for information items, their folders and their attached files. Each handler dispatches
 * on the mode parameter to a facade singleton or, for query modes, to a manager. Its result is
 * left for ServerPage to write.
 */
using CloudPublish.Dict;
using CloudPublish.Facade;
using CloudPublish.Manager;
using dorvara.http;

namespace CloudPublish.Web
{
    /// <summary>
    /// 信息: clientList(UserId, FolderId…), load(id), add, edit, delete, cut(ids, folderId), query, sortQuery
    /// </summary>
    public class InfoServer : ServerPage
    {
        protected override object Serve()
        {
            InfoFacade facade = InfoFacade.getInstance();
            switch (Mode)
            {
                // Only InfoDict fields present with non-empty values, such as UserId or FolderId,
                // filter the list.
                case "clientList": return facade.GetList(ReflectionObject.GetQuery(Request, typeof(InfoDict)));
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                // The cut mode passes the request, which carries the ids and the target folderId,
                // to the facade.
                case "cut": return facade.Cut(Request);
                case "query": return InfoManager.getInstance().Query(Request);
                case "sortQuery": return InfoManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 信息分类: clientList(userId), load, add, edit, delete, query
    /// </summary>
    public class InfoFolderServer : ServerPage
    {
        protected override object Serve()
        {
            InfoFolderFacade facade = InfoFolderFacade.getInstance();
            switch (Mode)
            {
                // Folders are listed per user by the facade from the request.
                case "clientList": return facade.GetUserList(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "query": return InfoFolderManager.getInstance().Query(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 信息附件: add(Name, Size, InfoId), clientList(InfoId), load, edit, delete, query
    /// </summary>
    public class InfoFileServer : ServerPage
    {
        protected override object Serve()
        {
            InfoFileFacade facade = InfoFileFacade.getInstance();
            switch (Mode)
            {
                case "add": return facade.Add(Request);
                // Filters come from InfoFileDict fields with non-empty values, for example InfoId.
                case "clientList": return facade.GetList(ReflectionObject.GetQuery(Request, typeof(InfoFileDict)));
                case "load": return facade.Load(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                // Unlike the other handlers, query for files goes to the facade, not the manager.
                case "query": return facade.Query(Request);
            }
            return null;
        }
    }
}
