/*
 * Builds the client's server endpoint addresses and performs its HTTP calls. Each endpoint
 * property appends a fixed path to serverUrl, which is read from configuration on every access, so
 * the ServerUrl setting must end with a slash. Requests go through WebClient and the replies are
 * decoded as UTF-8. The three request methods handle failure differently: httpGet swallows it into
 * an empty string, httpPostForm returns the error message as if it were the body, and httpPost
 * shows a message box. webLogin and wakerLogin post login forms and count a login as successful
 * only when the reply deserializes into a user object.
 */
using System;
using System.Configuration;
using System.Net;
using dorvara.Common;
using System.Windows.Forms;
using CloudPublish.Model;
using Newtonsoft.Json;

namespace CloudPublisher {
    public class IHttp {

    }
    
    public class HttpHelper : IHttp{
        /// <summary>
        /// Lazily creates one shared HttpHelper on the first call and returns that same static
        /// instance afterwards.
        /// </summary>
        public static HttpHelper getInstance() {
            if (instance == null) {
                instance = new HttpHelper();
            }
            return instance;
        }

        /// <summary>
        /// Recomputed on every read. With isLocal fixed to false, it returns the ServerUrl app
        /// setting, or the built-in default address when that key is absent from the configuration.
        /// </summary>
        public string serverUrl {
            get {
                Boolean isLocal = false;
                if (isLocal) {
                    return "http://localhost:3675/";
                }
                else {
                    return ConfigurationManager.AppSettings["ServerUrl"] ?? "http://publish-server.example:5555/";
                }
            }
        }

        private static HttpHelper instance = null;


        /// <summary>
        /// Thin wrapper over Newtonsoft's JavaScriptConvert; the caller casts the returned object
        /// to the type it asked for.
        /// </summary>
        public Object Deserialize(String json,Type type) {
            return JavaScriptConvert.DeserializeObject(json, type);
        }

        public string AdminLoginUrl {
            get {
                return serverUrl + "Admin/ServerPage/LoginServer.aspx";
            }
        }

        public string LoginUrl {
            get {
                return serverUrl + "User/ServerPage/LoginServer.aspx";
            }
        }

        public string UserRegUrl {
            get { return serverUrl + "User/Register.aspx"; }
        }

        /// <summary>
        /// These endpoints already carry a mode query parameter, so any further parameters must be
        /// joined with addParams, which adds them with an ampersand rather than a second question
        /// mark.
        /// </summary>
        public string InfoFolderListUrl {
            get { return serverUrl + "adminext/ServerPage/InfoFolderServer.aspx?mode=clientList"; }
        }

        public string SiteFolderListUrl {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx?mode=clientList"; }
        }

        /// <summary>
        /// Bare page paths with no query string; addParams starts their parameters with a question
        /// mark.
        /// </summary>
        public string SiteFolderUrl {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx"; }
        }
        public string InfoFolderDetail {
            get { return serverUrl + "adminext/ServerPage/InfoFolderServer.aspx?mode=load"; }
        }
        public string SiteFolderDetail {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx?mode=load"; }
        }
        public string InfoDetail {
            get { return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=load"; }
        }
        public string UserDetail {
            get { return serverUrl + "adminext/ServerPage/UserServer.aspx?mode=load"; }
        }

        public string SiteUrl {
            get { return serverUrl + "adminext/ServerPage/SiteServer.aspx"; }
        }

        public string SiteAccountDetail {
            get { return serverUrl + "adminext/ServerPage/SiteAccountServer.aspx?mode=load"; }
        }
        public string SiteDetail {
            get { return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=load"; }
        }
        public string SiteListUrl {
            get { return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=clientList"; }
        }
        public string TaskTrackListUrl {
            get { return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=taskList"; }
        }

        public string TaskListUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=clientList";
            }
        }
        public string TaskGroupListUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=clientList";
            }
        }

        public string TaskUrl {
            get { return serverUrl + "adminext/ServerPage/TaskServer.aspx"; }
        }

        public string TaskAddUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=add";
            }
        }
        public string TaskGroupAddUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=add";
            }
        }

        public string TaskGroupAddSiteUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=addtasks";
            }
        }

        public string TaskEditUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=edit";
            }
        }

        public string TaskGroupEditUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=edit";
            }
        }

        public string TaskDeleteUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=delete";
            }
        }

        public string InfoAddUrl {
            get {
				return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=add";
            }
        }

        public string UserChangePasswordUrl {
            get {
                return serverUrl + "adminext/ServerPage/UserServer.aspx?mode=changepassword";
            }
        }

        public string InfoEditUrl {
            get {
                return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=edit";
            }
        }

        public string SiteAccountSaveUrl {
            get {
                return serverUrl + "adminext/ServerPage/SiteAccountServer.aspx?mode=save";
            }
        }

        public string SiteAddUrl {
            get {
                return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=add";
            }
        }

        public string UserEditUrl {
            get {
                return serverUrl + "adminext/ServerPage/UserServer.aspx?mode=edit";
            }
        }

        public string SiteEditUrl {
            get {
                return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=edit";
            }
        }

        public string InfoDeleteUrl {
            get { return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=delete"; }
        }
        public string SiteDeleteUrl {
            get { return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=delete"; }
        }

        public string SiteFolderDeleteUrl {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx?mode=delete"; }
        }
        public string InfoFolderDeleteUrl {
            get { return serverUrl + "adminext/ServerPage/InfoFolderServer.aspx?mode=delete"; }
        }

        public string InfoFolderEditUrl {
            get { return serverUrl + "adminext/ServerPage/InfoFolderServer.aspx?mode=edit"; }
        }

        public string InfoFolderAddUrl {
            get { return serverUrl + "adminext/ServerPage/InfoFolderServer.aspx?mode=add"; }
        }

        public string InfoCutUrl {
            get { return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=cut"; }
        }

        public string SiteFolderAddUrl {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx?mode=add"; }
        }

        public string SiteFolderEditUrl {
            get { return serverUrl + "adminext/ServerPage/SiteFolderServer.aspx?mode=edit"; }
        }

        public string InfoListUrl {
            get {
                return serverUrl + "adminext/ServerPage/InfoServer.aspx?mode=clientList";
            }
        }

        /// <summary>
        /// Performs a GET and decodes the body as UTF-8. Any exception is swallowed and an empty
        /// string is returned, so an unreachable server and an empty response look the same to the
        /// caller.
        /// </summary>
        public string httpGet(String url) {
            try {
                WebClient client = new WebClient();
                byte[] buffer = client.DownloadData(url);
                return System.Text.Encoding.GetEncoding("utf-8").GetString(buffer);
            }
            catch (Exception) {
            }
            return "";
        }

        /// <summary>
        /// POST of the parameters as a form, so that they (a password too) stay out of the URL and the
        /// logs; when the request fails, the failure's message
        /// </summary>
        public string httpPostForm(String url, HttpParam param) {
            try {
                WebClient client = new WebClient();
                client.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
                // UploadData sends the UTF-8 bytes of param.toString() as the request body, using
                // WebClient's default POST method.
                byte[] buffer = client.UploadData(url, System.Text.Encoding.UTF8.GetBytes(param.toString()));
                return System.Text.Encoding.GetEncoding("utf-8").GetString(buffer);
            }
            catch (Exception ex) {
                // The error text is returned in place of a body. The login methods depend on this
                // text failing to deserialize, so that it ends up in returnMessage.
                return ex.Message;
            }
        }

        /// <summary>
        /// Despite its name, this issues a GET: addParams merges the parameters into the query
        /// string and DownloadData fetches the result.
        /// </summary>
        public String httpPost(String url, HttpParam param) {
            String fullUrl = "";
            try {
                WebClient client = new WebClient();
                fullUrl = this.addParams(url, param);
                byte[] buffer = client.DownloadData(fullUrl);
                return System.Text.Encoding.GetEncoding("utf-8").GetString(buffer);
            }
            catch (Exception ex) {
                // On failure, a message box shows the error text followed by the full URL with all
                // its parameters, and the method then returns an empty string.
                MessageBox.Show(ex.Message + fullUrl);
            }
            return "";
        }

        /// <summary>
        /// http://publish-server.example/User/Login.aspx?username=2&amp;password=2.
        /// </summary>
        public String comineUrl(String url, HttpParam param) {
            // Always inserts a question mark, so a url that already has a query string ends up
            // with a second one; addParams handles that case.
            return url + "?" + param.toString();
        }

        /// <summary>
        /// http://publish-server.example/User/Login.aspx?username=2&amp;password=2.
        /// </summary>
        public String addParams(String url, HttpParam param) {
            // Example: a url ending in ?mode=edit with the parameter id=5 becomes
            // ...?mode=edit&id=5, while a bare page path gets ?id=5.
            if (url.IndexOf("?") != -1) {
                return url + "&" + param.toString();
            }
            else {
                return url + "?" + param.toString();
            }
        }

        /// <summary>
        /// Any deserialization error yields null, which the login code treats as a failed login; an
        /// error message returned by httpPostForm ends up here too.
        /// </summary>
        public User ConvertUserEntity(String json) {
            try {
                return (User)JavaScriptConvert.DeserializeObject(json, typeof(User));
            }
            catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// 登录接口
        /// </summary>
        public Result webLogin(String userName, String password) {
            // Delegates to the three-argument overload, using the user LoginUrl.
            return this.webLogin(userName, password, this.LoginUrl);
        }

        /// <summary>
        /// Same null-on-error rule as ConvertUserEntity, applied to the admin user type that the
        /// waker login page returns.
        /// </summary>
        public AdminUser ConvertAdminUserEntity(String json) {
            try {
                return (AdminUser)JavaScriptConvert.DeserializeObject(json, typeof(AdminUser));
            } catch (Exception) {
                return null;
            }
        }

        /// <summary>
        /// Works like webLogin but posts to WakerLoginUrl and expects an AdminUser. On success,
        /// returnObject holds that object and returnResult is true; otherwise, returnMessage holds
        /// the raw response or the error text.
        /// </summary>
        public Result wakerLogin(String userName, String password) {
            Result result = new Result();
            HttpParam param = new HttpParam();
            param.add("model", "login");
            param.add("username", userName);
            param.add("password", password);
            // A new GUID is generated and sent as id on each call.
            param.add("id", GUIDBuilder.NewGuid().ToString());
            String data = this.httpPostForm(this.WakerLoginUrl, param);
            AdminUser info = this.ConvertAdminUserEntity(data);
            if (info != null) {
                result.returnObject = info;
                result.returnResult = true;
            }
            else {
                result.returnMessage = data;
            }
            return result;
        }

        /// <summary>
        /// 登录接口
        /// </summary>
        public Result webLogin(String userName, String password, String serverUrl) {
            Result result = new Result();
            HttpParam param = new HttpParam();
            param.add("model", "login");
            param.add("username", userName);
            param.add("password", password);
            param.add("id", GUIDBuilder.NewGuid().ToString());
            // The serverUrl parameter hides the serverUrl property, so the request goes to
            // whatever URL the caller passed, not to the configured base address.
            String data = this.httpPostForm(serverUrl, param);
            User info = this.ConvertUserEntity(data);
            // Success depends only on whether the response parses as a User; the server's text is
            // not checked in any other way.
            if (info != null) {
                result.returnObject = info;
                result.returnResult = true;
            }
            else {
                result.returnMessage = data;
            }
            return result;
        }


        public String UserListUrl {
            get { return serverUrl + "adminext/ServerPage/UserServer.aspx?mode=clientList"; }
        }

        public String WakerManageUrl {
            get {
                return serverUrl + "adminext/ServerPage/AdminUserServer.aspx?mode=clientList";
            }
        }

        /// <summary>
        /// Resolves to the same address as TaskTrackListUrl.
        /// </summary>
        public string WakerTaskTrackListUrl {
            get { return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=taskList"; }
        }
        public string WakerTaskStatusUrl {
            get { return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=setTaskStatus"; }
        }

        public string WakerTaskFailUrl {
            get { return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=fail"; }
        }
        public string WakerLoginUrl {
            get {
                return serverUrl + "Waker/ServerPage/LoginServer.aspx";
            }
        }
        public string PublishUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=publish";
            }
        }

        public string BatchRegisterUrl {
            get {
                return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=batchRegister";
            }
        }

        public string SiteCutUrl {
            get {
                return serverUrl + "adminext/ServerPage/SiteServer.aspx?mode=cut";
            }
        }

        public string TaskAcceptUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskServer.aspx?mode=accept";
            }
        }

        public string AdminChangePasswordUrl {
            get { return serverUrl + "adminext/ServerPage/AdminUserServer.aspx?mode=changepassword"; }
        }

        public string ChargeListUrl {
            get {
                return serverUrl + "adminext/ServerPage/ChargeRecordServer.aspx";
            }
        }
        public string ChargeUrl {
            get {
                return serverUrl + "adminext/ServerPage/ChargeRecordServer.aspx?mode=charge";
            }
        }

        public string UserUrl {
            get { return serverUrl + "adminext/ServerPage/UserServer.aspx"; }
        }

        public string WakerUrl {
            get { return serverUrl + "adminext/ServerPage/AdminUserServer.aspx"; }
        }

        public string TaskGroupDeleteUrl {
            get { return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx?mode=delete"; }
        }
        public string TaskGroupUrl {
            get {
                return serverUrl + "adminext/ServerPage/TaskGroupServer.aspx";
            }
        }

        public string InfoUrl {
            get { return serverUrl + "adminext/ServerPage/InfoServer.aspx"; }
        }

        public string TaskFileUrl {
            get { return serverUrl + "adminext/ServerPage/TaskFileServer.aspx"; }
        }

        public string WithdrawUrl {
            get { return serverUrl + "adminext/ServerPage/WithdrawServer.aspx"; }
        }

        public string SpendUrl {
            get { return serverUrl + "adminext/ServerPage/UserSpendServer.aspx"; }
        }

        public string BalanceUrl {
            get { return serverUrl + "adminext/ServerPage/BalanceRecordServer.aspx"; }
        }

        public string FamiliarUrl {
            get { return serverUrl + "adminext/ServerPage/FamiliarServer.aspx"; }
        }

        public string FamiliarGroupUrl {
            get { return serverUrl + "adminext/ServerPage/FamiliarGroupServer.aspx"; }
        }

        /// <summary>
        /// Plain text files served from the server root, rather than ServerPage handlers.
        /// </summary>
        public string ClientVersionUrl {
            get { 
                return serverUrl + "ClientVersion.txt"; }
        }

        public string WakerVersionUrl {
            get {
                return serverUrl + "WakerVersion.txt";
            }
        }

        public string ClientRegisterUrl {
            get { return serverUrl + "User/RegisterDone.aspx"; }
        }

        public string InfoFileUrl {
            get { return serverUrl + "adminext/ServerPage/InfoFileServer.aspx"; }
        }

        public string ElementBindUrl {
            get { return serverUrl + "adminext/ServerPage/ElementBindServer.aspx"; }
        }

        public string ExtensionDataUrl {
            get { return serverUrl + "adminext/ServerPage/ExtensionDataServer.aspx"; }
        }

        public string ExtFieldUrl {
            get { return serverUrl + "adminext/ServerPage/ExtFieldServer.aspx"; }
        }

        public string CityUrl {
            get { return serverUrl + "adminext/ServerPage/CityServer.aspx"; }
        }

        public string HouseTenantUrl {
            get { return serverUrl + "adminext/ServerPage/HouseTenantServer.aspx"; }
        }
    }
}
