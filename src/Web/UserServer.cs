/*
 * Routes admin-user and user requests to their facades and managers by the request's Mode, in the
 * same dispatch pattern as the task servers. Each Serve picks one call and returns its result, or
 * null when Mode matches no case. Password changes go to the login facades with four values read
 * through Param. UserRegister ignores Mode and serves registration on every request.
 */
using CloudPublish.Facade;
using CloudPublish.Manager;

namespace CloudPublish.Web
{
    /// <summary>
    /// 管理员、打码员 (AdminUserFacade): clientList, load, loadByName, online, withdraw, changepassword, register (登录名、邮箱、手机重复时不注册) 及记录操作
    /// </summary>
    public class AdminUserServer : ServerPage
    {
        protected override object Serve()
        {
            AdminUserFacade facade = AdminUserFacade.getInstance();
            AdminUserManager manager = AdminUserManager.getInstance();
            switch (Mode)
            {
                case "clientList": return facade.GetList();
                case "load": return facade.Load(Request);
                case "loadByName": return facade.LoadByName(Request);
                case "online": return facade.Online(Request);
                case "withdraw": return facade.Withdraw(Request);
                case "register": return facade.Register(Request);
                // changepassword goes to AdminLoginFacade, not AdminUserFacade, with id, old, new
                // and confirm passwords read as separate parameters; no check is made here.
                case "changepassword": return AdminLoginFacade.getInstance().ChangePassword(Param("id"), Param("oldPassword"), Param("newPassword"), Param("confirm"));
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 用户 (UserFacade): clientList, load, edit, saleList, online, changepassword 及记录操作
    /// </summary>
    public class UserServer : ServerPage
    {
        protected override object Serve()
        {
            UserFacade facade = UserFacade.getInstance();
            UserManager manager = UserManager.getInstance();
            switch (Mode)
            {
                case "clientList": return facade.GetList("");
                case "load": return facade.Load(Request);
                case "saleList": return facade.GetSaleUserList(Request);
                // The facade's return value is discarded, so unless Online throws, the client gets
                // a Result whose returnResult is true whatever Online did.
                case "online": facade.Online(Request); return new dorvara.Common.Result { returnResult = true };
                case "changepassword": return UserLoginFacade.getInstance().ChangePassword(Param("id"), Param("oldPassword"), Param("newPassword"), Param("confirm"));
                case "query": return manager.Query(Request);
                // This server calls TreeQuery rather than getTreeQuery and has no sortQuery or
                // queryJson mode, so those modes return null here.
                case "treeQuery": return manager.TreeQuery(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 用户注册 (User/Register.aspx): 登录名、邮箱、手机重复时不注册
    /// </summary>
    public class UserRegister : ServerPage
    {
        protected override object Serve()
        {
            // There is no Mode switch, so every request to this page is handled as a registration.
            return UserFacade.getInstance().Register(Request);
        }
    }
}
