/*
 * Login handlers for administrators and users. Each handler checks the username and password
 * parameters, stores the account in the session on success and returns it, or returns the failure
 * message.
 */
using dorvara.Common;

namespace CloudPublish.Web
{
    /// <summary>
    /// 管理员、打码员登录 (model=login, username, password): 成功写出账号的 JSON, 否则写出提示
    /// </summary>
    public class AdminLoginServer : ServerPage
    {
        protected override object Serve()
        {
            Result result = AdminLoginFacade.getInstance().CheckLogin(Param("username"), Param("password"));
            // A failure message is a string, so ServerPage writes it as is, not as JSON.
            if (!result.returnResult)
            {
                return result.returnMessage;
            }
            // The session is written before the account is returned. The cast needs returnObject
            // to be an AdminUser.
            AdminLoginFacade.getInstance().SetInSession(Session, (Model.AdminUser)result.returnObject);
            return result.returnObject;
        }
    }

    /// <summary>
    /// 用户登录 (登录名、手机或邮箱)
    /// </summary>
    public class UserLoginServer : ServerPage
    {
        protected override object Serve()
        {
            Result result = UserLoginFacade.getInstance().CheckLogin(Param("username"), Param("password"));
            if (!result.returnResult)
            {
                return result.returnMessage;
            }
            // On success the account, which must be a User, is stored in the session.
            UserLoginFacade.getInstance().SetInSession(Session, (Model.User)result.returnObject);
            return result.returnObject;
        }
    }
}
