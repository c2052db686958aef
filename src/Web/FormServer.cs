/*
 * Request handlers for form groups, form fields, element bindings, extension fields and data,
 * cities and tenant houses. Each handler reads the mode parameter and passes the request to a
 * facade or manager singleton. Whatever is returned goes back to ServerPage for writing. Modes
 * that are unknown or absent return null, so nothing is written.
 */
using CloudPublish.Dict;
using CloudPublish.Facade;
using CloudPublish.Manager;
using dorvara.http;

namespace CloudPublish.Web
{
    /// <summary>
    /// 填表页面组: clientList, load(id), add, edit, delete, query, sortQuery
    /// </summary>
    public class FamiliarGroupServer : ServerPage
    {
        protected override object Serve()
        {
            FamiliarGroupFacade facade = FamiliarGroupFacade.getInstance();
            switch (Mode)
            {
                // Only non-empty parameters named after FamiliarGroupDict fields become equality
                // conditions, so a request with no such parameters gets no conditions from
                // GetQuery.
                case "clientList": return facade.GetList(ReflectionObject.GetQuery(Request, typeof(FamiliarGroupDict)));
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                // The query and sortQuery modes go to the manager rather than the facade.
                case "query": return FamiliarGroupManager.getInstance().Query(Request);
                case "sortQuery": return FamiliarGroupManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 填表字段: clientList (有效的字段), groupList(groupid), load(id), add, edit, delete, query, sortQuery
    /// </summary>
    public class FamiliarServer : ServerPage
    {
        protected override object Serve()
        {
            FamiliarFacade facade = FamiliarFacade.getInstance();
            switch (Mode)
            {
                // This clientList takes no request parameters, unlike groupList, which filters by
                // group.
                case "clientList": return facade.GetList();
                case "groupList": return facade.GetListByGroupId(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "query": return FamiliarManager.getInstance().Query(Request);
                case "sortQuery": return FamiliarManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 元素绑定: add, clientList(SiteId), delete(id), remove(siteid, name), edit, load, query, sortQuery
    /// </summary>
    public class ElementBindServer : ServerPage
    {
        protected override object Serve()
        {
            ElementBindFacade facade = ElementBindFacade.getInstance();
            switch (Mode)
            {
                case "add": return facade.Add(Request);
                case "clientList": return facade.GetListBySiteId(Request);
                // Here delete passes the request with its id to Delete, while remove goes to
                // DeleteByName, which matches by site id and name.
                case "delete": return facade.Delete(Request);
                case "remove": return facade.DeleteByName(Request);
                case "edit": return facade.Edit(Request);
                case "load": return facade.Load(Request);
                case "query": return ElementBindManager.getInstance().Query(Request);
                case "sortQuery": return ElementBindManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 扩展字段: add, clientList(UserId, ObjectId), delete(id), edit(Name, Value, id), load(id), query, sortQuery
    /// </summary>
    public class ExtFieldServer : ServerPage
    {
        protected override object Serve()
        {
            ExtFieldFacade facade = ExtFieldFacade.getInstance();
            switch (Mode)
            {
                case "add": return facade.Add(Request);
                // The clientList mode is served by GetFieldList on the facade.
                case "clientList": return facade.GetFieldList(Request);
                case "delete": return facade.Delete(Request);
                case "edit": return facade.Edit(Request);
                case "load": return facade.Load(Request);
                case "query": return ExtFieldManager.getInstance().Query(Request);
                case "sortQuery": return ExtFieldManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 扩展数据: add(FieldId, ObjectId, Value), clientList, load, edit, delete, query, sortQuery
    /// </summary>
    public class ExtensionDataServer : ServerPage
    {
        protected override object Serve()
        {
            ExtensionDataFacade facade = ExtensionDataFacade.getInstance();
            switch (Mode)
            {
                case "add": return facade.Add(Request);
                // Filters come from the ExtensionDataDict fields that the request gives non-empty
                // values.
                case "clientList": return facade.GetList(ReflectionObject.GetQuery(Request, typeof(ExtensionDataDict)));
                case "load": return facade.Load(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "query": return ExtensionDataManager.getInstance().Query(Request);
                case "sortQuery": return ExtensionDataManager.getInstance().SortQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 城市: clientList(parent), edit(Id, Code), add, delete, query
    /// </summary>
    public class CityServer : ServerPage
    {
        protected override object Serve()
        {
            // Every mode for cities goes to the manager, and no facade is involved.
            CityManager manager = CityManager.getInstance();
            switch (Mode)
            {
                // Filters come from the CityDict fields that have non-empty values, for example
                // the parent.
                case "clientList": return manager.GetList(ReflectionObject.GetQuery(Request, typeof(CityDict)));
                case "edit": return manager.Edit(Request);
                case "add": return manager.Add(Request);
                case "delete": return manager.Delete(Request);
                case "query": return manager.Query(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 租客房源: add, load(Id), save(Id, …), delete, query, sortQuery
    /// </summary>
    public class HouseTenantServer : ServerPage
    {
        protected override object Serve()
        {
            HouseTenantManager manager = HouseTenantManager.getInstance();
            switch (Mode)
            {
                case "add": return manager.Add(Request);
                // Only the Id parameter string is passed here, not the whole request.
                case "load": return manager.Load(Param("Id"));
                // The save mode is handled by Edit on the manager, and this handler has no edit
                // mode.
                case "save": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
            }
            return null;
        }
    }
}
