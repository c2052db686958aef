/*
 * Login, password and session handling for users, with storage delegated to the UserManager
 * singleton held in manager. An account string is resolved by trying the login name, then the
 * mobile number, then the email. CheckLogin compares the MD5 of the given password with the stored
 * value and returns the user in the Result. Password changes store the MD5 of the new password
 * through UpdateEntity. The logged-in user is kept in the session under the ACCOUNT key:
 * SetInSession writes it and GetAccount reads it back.
 */
using System;
using Newtonsoft.Json;
using System.Web;
using System.Web.SessionState;
using dorvara.Common;


namespace CloudPublish
{
    /// <summary>
    /// 业务外观
    /// </summary>
    public class UserLoginFacade
    {
        #region 静态变量


        /// <summary>
        /// 账号键值
        /// </summary>
        public const string ACCOUNT = "account";

        #endregion

        #region 实例属性

      
        /// <summary>
        /// 业务逻辑对象
        /// </summary>
        public Manager.UserManager manager = Manager.UserManager.getInstance();



        #endregion

        #region 静态方法

        /// <summary>
        /// 单件实例
        /// </summary>
        private static UserLoginFacade instance = null;

        /// <summary>
        /// 取得单例实例
        /// </summary>
        public static UserLoginFacade Instance
        {
            // Created on first access and shared afterwards; getInstance returns this same object.
            get
            {
                if (instance == null)
                {
                    instance = new UserLoginFacade();
                }

                return instance;
            }
        }


        /// <summary>
        /// 取得单例实例
        /// </summary>
        public static UserLoginFacade getInstance()
        {
            return UserLoginFacade.Instance;
        }


 




        #endregion

        #region 登录

        public Model.User CheckLoad(string account)
        {
            // Each lookup runs only if the previous one found nothing, so a login-name match wins
            // over a mobile or email match for the same text.
            dorvara.data.sql.QueryBuilder qb = new dorvara.data.sql.QueryBuilder();
            qb.AddQuery("User_LoginName", account);
            Model.User accountInfo = manager.QueryLoad(qb);

            if (accountInfo == null)
            {
                qb = new dorvara.data.sql.QueryBuilder();
                qb.AddQuery("User_Mobile", account);
                accountInfo = manager.QueryLoad(qb);
            }

            if (accountInfo == null)
            {
                qb = new dorvara.data.sql.QueryBuilder();
                qb.AddQuery("User_Email", account);
                accountInfo = manager.QueryLoad(qb);
            } 

            return accountInfo;
        }

        /// <summary>
        /// 检查登录
        /// </summary>
        public Result CheckLogin(string account, string password)
        {
 
            Result result = new Result();
            // Checks run in order: blank account, blank password, unknown account, wrong password.
            // Each one sets only a message and returns at once.
            if (account == null || account.Trim().Equals(""))
            {
                result.returnMessage = "账号不允许为空";
                return result;
            }

            if (password == null || password.Trim().Equals(""))
            {
                result.returnMessage = "密码不允许为空";
                return result;
            }

            Model.User accountinfo = CheckLoad(account);

            if (accountinfo == null)
            {
                result.returnMessage = "账号不存在";
                return result;
            }


            // Only the entered password is hashed. The stored value is trimmed before the
            // comparison, so trailing spaces in the column do not fail a login.
            password = dorvara.Common.StringUtil.StringHelper.Md5(password);

            if (!accountinfo.Password.Trim().Equals(password))
            {
                result.returnMessage = "密码不正确";
                return result;
            }
            // On success the loaded User is returned in returnObject.
            result.returnObject = accountinfo;

            result.returnResult = true;
            result.returnMessage = "登陆成功";
            return result;
        }
        #endregion

        #region 登出

        /// <summary>
        /// 修改密码
        /// </summary>
        /// <param name="id"></param>
        /// <param name="oldPassword"></param>
        /// <param name="newPassword"></param>
        /// <param name="confirm"></param>
        public Result ChangePassword(string id, string oldPassword, string newPassword, string confirm)
        {
            Result result = new Result();
            // The confirmation is checked before any database read; newPassword must not be null.
            if (!newPassword.Equals(confirm))
            {
                result.returnMessage = "密码二次确认不相同，请重新输入";
                return result;
            }
            Model.User account=manager.Load(id);
            if (account == null)
            {
                result.returnMessage = "账号资料无效";
                return result;
            }


         

            // The old password is hashed and compared with the stored value as it is, without the
            // Trim that CheckLogin applies.
            oldPassword = dorvara.Common.StringUtil.StringHelper.Md5(oldPassword);

            if (!account.Password.Equals(oldPassword))
            {
                result.returnMessage = "密码不正确,无法更改";
                return result;
            }
            account.Password = dorvara.Common.StringUtil.StringHelper.Md5(newPassword);

            // The Result from UpdateEntity replaces the local one, so its message is the caller's
            // answer.
            result = manager.UpdateEntity(account);

            return result;
 
          
        }

        public Result ForceChangePassword(string id, string newpassword)
        {
            Result result = new Result();
            // Same as ChangePassword, but with no old-password or confirmation check.
            Model.User account = manager.Load(id);
            if (account == null)
            {
                result.returnMessage = "账号资料无效";
                return result;
            }

            account.Password = dorvara.Common.StringUtil.StringHelper.Md5(newpassword);

            result = manager.UpdateEntity(account);

            return result;


        }
        

        #endregion



        #region Session管理

        /// <summary>
        /// 设置Session。
        /// </summary>
        public void SetInSession(System.Web.SessionState.HttpSessionState session
    ,Model.User account)
        {
            // Stores the User object itself under ACCOUNT.
            session.Add(ACCOUNT, account);
        }

        /// <summary>
        /// 取得Session。
        /// </summary>
        public Model.User GetAccount(System.Web.SessionState.HttpSessionState session)
        {
            Model.User account = null;

            object value = session[ACCOUNT];
            // Returns null when nothing is stored or the stored value is not a User, including
            // after RemoveInSession.
            if (value is Model.User)
            {
                account = (Model.User)value;
            }
            return account;
        }

        /// <summary>
        /// 从session清除
        /// </summary>
        public void RemoveInSession(HttpSessionState session)
        {
            // Sets the entry to null rather than removing the key; GetAccount then returns null.
            session[ACCOUNT] = null;
        }
        #endregion


        #region 查询

        public Model.User GetAccount(string accountName)
        {
            // Looks up by login name only, unlike CheckLoad, which also tries mobile and email.
            return manager.Load("User_LoginName", accountName);
        }

        #endregion
    }
}
