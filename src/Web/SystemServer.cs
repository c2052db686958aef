/*
 * Handlers for menus, languages, settings, logs, dictionaries, hiring records and extension
 * fields. Each handler dispatches on the mode parameter. Five go only to a manager with query,
 * TreeQuery, add, edit and delete. Three pair a facade with a manager like the money handlers.
 */
using CloudPublish.Facade;
using CloudPublish.Manager;

namespace CloudPublish.Web
{
    /// <summary>
    /// 菜单 (MenuManager): 记录操作
    /// </summary>
    public class MenuServer : ServerPage
    {
        protected override object Serve()
        {
            // Menus have no load or sortQuery mode, so those modes return null.
            MenuManager manager = MenuManager.getInstance();
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                // The manager-only handlers call TreeQuery with a capital T.
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return manager.Add(Request);
                case "edit": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 语言类型 (LanguageTypeManager): 记录操作
    /// </summary>
    public class LanguageTypeServer : ServerPage
    {
        protected override object Serve()
        {
            // Language types use the same five manager modes as menus.
            LanguageTypeManager manager = LanguageTypeManager.getInstance();
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return manager.Add(Request);
                case "edit": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 语言文字 (LanguageValusManager): 记录操作
    /// </summary>
    public class LanguageValusServer : ServerPage
    {
        protected override object Serve()
        {
            // Language texts follow the same manager-only pattern.
            LanguageValusManager manager = LanguageValusManager.getInstance();
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return manager.Add(Request);
                case "edit": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 系统设置 (SysSettingFacade): 记录操作
    /// </summary>
    public class SysSettingServer : ServerPage
    {
        protected override object Serve()
        {
            SysSettingFacade facade = SysSettingFacade.getInstance();
            SysSettingManager manager = SysSettingManager.getInstance();
            // The query, sortQuery and treeQuery modes go to the manager, and the rest go to the
            // facade.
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
    /// 系统日志 (SysLogManager): 记录操作
    /// </summary>
    public class SysLogServer : ServerPage
    {
        protected override object Serve()
        {
            // Logs are added, edited and deleted through the manager like other records.
            SysLogManager manager = SysLogManager.getInstance();
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return manager.Add(Request);
                case "edit": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 数据字典 (DictionaryManager): 记录操作
    /// </summary>
    public class DictionaryServer : ServerPage
    {
        protected override object Serve()
        {
            // Dictionary entries use the manager-only modes.
            DictionaryManager manager = DictionaryManager.getInstance();
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return manager.Add(Request);
                case "edit": return manager.Edit(Request);
                case "delete": return manager.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 招聘记录 (EmployFacade): 记录操作
    /// </summary>
    public class EmployServer : ServerPage
    {
        protected override object Serve()
        {
            EmployFacade facade = EmployFacade.getInstance();
            EmployManager manager = EmployManager.getInstance();
            // The hiring records handler splits its modes between manager and facade the same way
            // as system settings.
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
    /// 扩展字段 (ExtensionFieldFacade): 记录操作
    /// </summary>
    public class ExtensionFieldServer : ServerPage
    {
        protected override object Serve()
        {
            ExtensionFieldFacade facade = ExtensionFieldFacade.getInstance();
            ExtensionFieldManager manager = ExtensionFieldManager.getInstance();
            // This handler has no treeQuery mode, so that mode returns null here.
            switch (Mode)
            {
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }
}
