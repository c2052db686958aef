/*
 * Wraps the client's calls to a remote service: most methods fill an HttpParam with named fields,
 * send it through the shared HttpHelper, and turn the reply text into a model object with
 * JavaScriptConvert. Reads usually go out as GET with the fields appended to the URL by addParams,
 * while lists and changes go out as POST. Several endpoints are shared by many methods, which
 * differ in a "mode" value such as load, add, edit, delete or clientList. Changing calls return
 * either the parsed JsonReturn or, through createReplyResult, a Result built from its success flag
 * and message.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using dorvara.Common;
using Newtonsoft.Json;
using CloudPublish.Model;
using CloudPublish.Base;
using Dorvara.Net.Ftp;

namespace CloudPublisher
{
    public class EntityFacade
    {
        /// <summary>
        /// Created on the first getInstance call and handed back by every later one.
        /// </summary>
        private static EntityFacade instance = null;
        /// <summary>
        /// Holds the endpoint URLs and performs the requests; a few methods below fetch the helper
        /// again through HttpHelper.getInstance() instead of using this field.
        /// </summary>
        public HttpHelper http = HttpHelper.getInstance();
        /// <summary>
        /// Builds the instance only when none exists yet, then returns the stored one.
        /// </summary>
        public static EntityFacade getInstance()
        {
            if (instance == null)
            {
                instance = new EntityFacade();
            }
            return instance;
        }

        /// <summary>
        /// Sends the id under capital "Id" on the query string of SiteDetail and parses the reply
        /// as a Site; unlike the load calls on shared endpoints, no mode is sent.
        /// </summary>
        public Site LoadSiteEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("Id", id);
            string s = http.addParams(http.SiteDetail,param);
            string result = http.httpGet(s);
            return (Site)JavaScriptConvert.DeserializeObject(result, typeof(Site));
        }

        /// <summary>
        /// GET on TaskUrl with id and mode load; the same URL is also used by FinishTask, FailTask
        /// and Figure with other modes, sent as POST.
        /// </summary>
        public Task LoadTaskEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.TaskUrl, param);
            string result = http.httpGet(s);
            return (Task)JavaScriptConvert.DeserializeObject(result, typeof(Task));
        }

        /// <summary>
        /// Same pattern as LoadTaskEntity, on TaskGroupUrl.
        /// </summary>
        public TaskGroup LoadTaskGroupEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.TaskGroupUrl, param);
            string result = http.httpGet(s);
            return (TaskGroup)JavaScriptConvert.DeserializeObject(result, typeof(TaskGroup));
        }

        /// <summary>
        /// Same pattern on FamiliarGroupUrl, which GetFamiliarGroupList also uses with mode
        /// clientList.
        /// </summary>
        public FamiliarGroup LoadFamiliarGroupEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.FamiliarGroupUrl, param);
            string result = http.httpGet(s);
            return (FamiliarGroup)JavaScriptConvert.DeserializeObject(result, typeof(FamiliarGroup));
        }

        /// <summary>
        /// Same load pattern on InfoUrl.
        /// </summary>
        public Info LoadInfoEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.InfoUrl, param);
            string result = http.httpGet(s);
            return (Info)JavaScriptConvert.DeserializeObject(result, typeof(Info));
        }

        /// <summary>
        /// Finds an account by its own id; the overload below finds one by user and site instead.
        /// </summary>
        public SiteAccount LoadSiteAccountEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);

            string s = http.addParams(http.SiteAccountDetail, param);
            string result = http.httpGet(s);
            return (SiteAccount)JavaScriptConvert.DeserializeObject(result, typeof(SiteAccount));
        }

        /// <summary>
        /// Same SiteAccountDetail endpoint as the single-id overload, but the query carries UserId
        /// and SiteId in place of an account id.
        /// </summary>
        public SiteAccount LoadSiteAccountEntity(string UserId,string SiteId)
        {
            HttpParam param = new HttpParam();
            param.add("UserId", UserId);
            param.add("SiteId", SiteId);

            string s = http.addParams(http.SiteAccountDetail, param);
            string result = http.httpGet(s);
            return (SiteAccount)JavaScriptConvert.DeserializeObject(result, typeof(SiteAccount));
        }

        /// <summary>
        /// Load on UserUrl, the endpoint that LoadSaleUserList and UserOnline also post to with
        /// other modes.
        /// </summary>
        public User LoadUserEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.UserUrl, param);
            string result = http.httpGet(s);
            return (User)JavaScriptConvert.DeserializeObject(result, typeof(User));
        }

        

        /// <summary>
        /// Posts the site Id to SiteFolderDeleteUrl and returns the reply text without parsing it,
        /// so the caller must read success from the raw string.
        /// </summary>
        public string DeleteSite(string id)
        {
            HttpParam param = new HttpParam();
            param.add("Id", id);
            return http.httpPost(http.SiteFolderDeleteUrl, param);
        }

        /// <summary>
        /// Posts only UserId to TaskGroupListUrl and parses the reply as a TaskGroupList.
        /// </summary>
        public TaskGroupList LoadTaskGroupList(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("UserId", userId);

            string s = http.httpPost(http.TaskGroupListUrl, param);
            return (TaskGroupList)JavaScriptConvert.DeserializeObject(s, typeof(TaskGroupList));
        }

        /// <summary>
        /// Both withdraw lists share WithdrawUrl: mode financeList sends no user, while
        /// LoadWithdrawListByUserId uses mode wakerList and adds userid.
        /// </summary>
        public WithdrawList LoadWithdrawList()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "financeList");

            string s = http.httpPost(http.WithdrawUrl, param);
            return (WithdrawList)JavaScriptConvert.DeserializeObject(s, typeof(WithdrawList));
        }

        /// <summary>
        /// Narrows the list to one user by sending userid with mode wakerList.
        /// </summary>
        public WithdrawList LoadWithdrawListByUserId(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "wakerList");
            param.add("userid", userId);

            string s = http.httpPost(http.WithdrawUrl, param);
            return (WithdrawList)JavaScriptConvert.DeserializeObject(s, typeof(WithdrawList));
        }

        /// <summary>
        /// Posts mode clientList to FamiliarUrl with no filter field.
        /// </summary>
        public FamiliarList LoadFamiliarList()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");

            string s = http.httpPost(http.FamiliarUrl, param);
            return (FamiliarList)JavaScriptConvert.DeserializeObject(s, typeof(FamiliarList));
        }

        /// <summary>
        /// Posts an empty parameter set, so the reply is whatever UserListUrl returns with no
        /// filter.
        /// </summary>
        public UserList LoadUserList()
        {
            HttpParam param = new HttpParam();
            string s = http.httpPost(http.UserListUrl, param);
            return (UserList)JavaScriptConvert.DeserializeObject(s, typeof(UserList));
        }

        /// <summary>
        /// Uses the shared UserUrl with mode saleList, passing the given id as ReferId.
        /// </summary>
        public UserList LoadSaleUserList(string salesId)
        {
            HttpParam param = new HttpParam();
            param.add("ReferId", salesId);
            param.add("mode", "saleList");

            string s = http.httpPost(http.UserUrl, param);
            return (UserList)JavaScriptConvert.DeserializeObject(s, typeof(UserList));
        }

        /// <summary>
        /// Mode allList on ChargeListUrl with no further field; the overload below adds ReferId.
        /// </summary>
        public ChargeRecordList LoadChargeRecordManageList()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "allList");
            string s = http.httpPost(http.ChargeListUrl, param);
            return (ChargeRecordList)JavaScriptConvert.DeserializeObject(s, typeof(ChargeRecordList));
        }

        /// <summary>
        /// Same request as the overload above plus ReferId taken from userId.
        /// </summary>
        public ChargeRecordList LoadChargeRecordManageList(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("ReferId", userId);
            param.add("mode", "allList");
            string s = http.httpPost(http.ChargeListUrl, param);
            return (ChargeRecordList)JavaScriptConvert.DeserializeObject(s, typeof(ChargeRecordList));
        }

        /// <summary>
        /// Posts UserId to TaskTrackListUrl and parses the reply as a TaskList.
        /// </summary>
        public TaskList LoadTaskList(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("UserId", userId);
            string s = http.httpPost(http.TaskTrackListUrl, param);
            return (TaskList)JavaScriptConvert.DeserializeObject(s, typeof(TaskList));
        }

        /// <summary>
        /// returnResult and returnMessage are those of the service's reply, so a refusal shows up in
        /// the Result.
        /// </summary>
        public Result AcceptTask(string taskId, string wakerId)
        {
            // The task id goes under "id" and the worker under "wakerid".
            HttpParam param = new HttpParam();
            param.add("id", taskId);
            param.add("wakerid", wakerId);

            string s = http.httpPost(http.TaskAcceptUrl, param);

            return createReplyResult(s);
        }

        

        /// <summary>
        /// Posts the user, amount and admin id to ChargeUrl and reduces the reply to a Result.
        /// </summary>
        public Result Charge(string userId, decimal money, string adminId)
        {
            HttpParam param = new HttpParam();
            param.add("userid", userId);
            // Invariant culture keeps the decimal point as a dot whatever the machine's locale:
            // 12.5m is sent as "12.5", never "12,5".
            param.add("money", money.ToString(CultureInfo.InvariantCulture));
            param.add("adminid", adminId);
            string s = http.httpPost(http.ChargeUrl, param);
            return createReplyResult(s);
        }

        /// <summary>
        /// Sends the single task id under "ids" with mode setTaskStatus on TaskUrl; no status value
        /// is sent from here.
        /// </summary>
        public Result FinishTask(string taskId)
        {
            HttpParam param = new HttpParam();
            param.add("ids", taskId);
            param.add("mode", "setTaskStatus");
            string s = http.httpPost(http.TaskUrl, param);
            return createReplyResult(s);
        }

        /// <summary>
        /// Mode "fail" on TaskUrl, carrying the worker id and remark.
        /// </summary>
        public Result FailTask(string taskId, string wakerid, string remark)
        {
            // The fail request carries the task id, the worker id and its remark under
            // "wakerremark".
            HttpParam param = new HttpParam();
            param.add("id", taskId);
            param.add("mode", "fail");
            param.add("wakerid", wakerid);
            param.add("wakerremark", remark);
            string s = http.httpPost(http.TaskUrl, param);

            return createReplyResult(s);
        }

        /// <summary>
        /// The ids string is posted unchanged, so any joining of several ids must already be done
        /// by the caller.
        /// </summary>
        public Result Publish(string ids)
        {
            HttpParam param = new HttpParam();
            param.add("ids", ids);
            string s = http.httpPost(http.PublishUrl, param);
            return createReplyResult(s);
        }

        /// <summary>
        /// Posts site ids under "ids" with the user to BatchRegisterUrl; NodeBatchRegister uses the
        /// same URL with "nodeid" instead.
        /// </summary>
        public Result BatchRegister(string siteIds,string userId)
        {
            HttpParam param = new HttpParam();
            param.add("ids", siteIds);
            param.add("userid", userId);

            string s = http.httpPost(http.BatchRegisterUrl, param);

            return createReplyResult(s);
        }

        /// <summary>
        /// Same endpoint as BatchRegister, but identifies the targets by one "nodeid" rather than a
        /// list of site ids.
        /// </summary>
        public Result NodeBatchRegister(string nodeId, string userId)
        {
            HttpParam param = new HttpParam();
            param.add("nodeid", nodeId);
            param.add("userid", userId);

            string s = http.httpPost(http.BatchRegisterUrl, param);

            return createReplyResult(s);
        }

        /// <summary>
        /// Mode "figure" on TaskUrl. The reply is parsed and returned.
        /// </summary>
        public JsonReturn Figure()
        {
            // Only the mode is sent; no user or task field goes with it.
            HttpParam param = new HttpParam();
            param.add("mode", "figure");

            string s = http.httpPost(http.TaskUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(s, typeof(JsonReturn));
        }

        /// <summary>
        /// Mode manageview on SiteFolderUrl, parsed as a SiteFolderList.
        /// </summary>
        public SiteFolderList GetFolderListManageView()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "manageview");

            string s = http.httpPost(http.SiteFolderUrl, param);
            return (SiteFolderList)JavaScriptConvert.DeserializeObject(s, typeof(SiteFolderList));
        }

        

        /// <summary>
        /// Sends no request of its own: it returns exactly what GetFolderListManageView returns.
        /// </summary>
        public SiteFolderList GetPublicFolders()
        {
            return GetFolderListManageView();
        }

        /// <summary>
        /// Mode clientList on FamiliarGroupUrl with no filter.
        /// </summary>
        public FamiliarGroupList GetFamiliarGroupList()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");

            string s = http.httpPost(http.FamiliarGroupUrl, param);
            return (FamiliarGroupList)JavaScriptConvert.DeserializeObject(s, typeof(FamiliarGroupList));
        }

        /// <summary>
        /// Lists the files belonging to one info record by sending InfoId with mode clientList.
        /// </summary>
        public InfoFileList GetInfoFileList(string infoId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");
            param.add("InfoId", infoId);

            string s = http.httpPost(http.InfoFileUrl, param);
            return (InfoFileList)JavaScriptConvert.DeserializeObject(s, typeof(InfoFileList));
        }

        /// <summary>
        /// Uses capital "Id", unlike the lower-case "id" of most other load calls, and sends it by
        /// GET on FamiliarUrl.
        /// </summary>
        public Familiar LoadFamiliarEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("Id", id);
            param.add("mode", "load");

            string s = http.addParams(http.FamiliarUrl, param);
            string result = http.httpGet(s);
            return (Familiar)JavaScriptConvert.DeserializeObject(result, typeof(Familiar));
        }

        /// <summary>
        /// Plain GET with no parameters; the reply text is returned as is, unparsed.
        /// </summary>
        public string GetClientVersion()
        {
            return http.httpGet(http.ClientVersionUrl);
        }

        /// <summary>
        /// Same as GetClientVersion but on WakerVersionUrl.
        /// </summary>
        public string GetWakerVersion()
        {
            return http.httpGet(http.WakerVersionUrl);
        }

        /// <summary>
        /// A new SimpleFtp is made for each call and no settings are given to it here.
        /// </summary>
        public bool Download(string serverFile, string localFile)
        {
            SimpleFtp ftp = new SimpleFtp();
            // Any exception from the transfer becomes false and is not passed on; true only means
            // Download returned without throwing.
            try
            {
                ftp.Download(serverFile, localFile);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Builds a Site with just name, url and folder set and passes it to SubmitSiteEntity, so
        /// the other posted fields carry whatever a new Site holds.
        /// </summary>
        public JsonReturn CreateSiteEntity(string siteName, string url, string folderId)
        {
            Site site = new Site();
            site.Name = siteName;
            site.Url = url;
            site.FolderId = folderId;

            return SubmitSiteEntity(site);
        }

        /// <summary>
        /// Posts seven fields to SiteAddUrl; no Id is among them, so each call is sent as an add.
        /// </summary>
        public JsonReturn SubmitSiteEntity(Site _model)
        {
            HttpParam param = new HttpParam();
            param.add("Name", _model.Name);
            param.add("Url", _model.Url);
            param.add("Info", _model.Info);
            param.add("LoginUrl", _model.LoginUrl);
            param.add("RegisterUrl", _model.RegisterUrl);
            param.add("PublishUrl", _model.PublishUrl);
            param.add("FolderId", _model.FolderId);
            string json = http.httpPost(http.SiteAddUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Posts id, name, size, owning info id and mode add to InfoFileUrl; Size is turned into
        /// text with ToString().
        /// </summary>
        public JsonReturn SubmitInfoFileEntity(InfoFile _model)
        {
            HttpParam param = new HttpParam();
            param.add("Id", _model.Id);
            param.add("Name", _model.Name);
            param.add("Size", _model.Size.ToString());
            param.add("InfoId", _model.InfoId);
            param.add("mode", "add");
            string json = http.httpPost(http.InfoFileUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Builds the field set of an ElementBind without any mode, so callers add the one they
        /// need, as SubmitElementBindEntity does with add.
        /// </summary>
        public HttpParam GetElementBindParam(ElementBind _model)
        {
            HttpParam param = new HttpParam();
            param.add("Id", _model.Id);
            param.add("ElementId", _model.ElementId);
            param.add("Name", _model.Name);
            param.add("Value", _model.Value);
            param.add("Src", _model.Src);
            param.add("TagName", _model.TagName);
            param.add("Type", _model.Type);
            param.add("BindField", _model.BindField);
            param.add("PageId", _model.PageId);
            param.add("SiteId", _model.SiteId);
            return param;
        }

        /// <summary>
        /// Adds mode add to the shared field set and posts it to ElementBindUrl.
        /// </summary>
        public JsonReturn SubmitElementBindEntity(ElementBind _model)
        {
            HttpParam param = GetElementBindParam(_model);
            param.add("mode", "add");
            string json = http.httpPost(http.ElementBindUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Deletes one binding by its record id with mode delete.
        /// </summary>
        public JsonReturn DeleteBindEntity(string Id)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "delete");
            param.add("id", Id);
            string json = http.httpPost(http.ElementBindUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Uses mode remove and targets bindings by site id and field name instead of a record id.
        /// </summary>
        public JsonReturn DeleteBindByName(string siteId, string fieldName)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "remove");
            param.add("siteid", siteId);
            param.add("name", fieldName);
            string json = http.httpPost(http.ElementBindUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Lists the bindings of one site with mode clientList.
        /// </summary>
        public ElementBindList LoadElementBindList(string siteId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");
            param.add("SiteId", siteId);
            string json = http.httpPost(http.ElementBindUrl, param);
            return (ElementBindList)JavaScriptConvert.DeserializeObject(json, typeof(ElementBindList));
        }

        /// <summary>
        /// Mode online with the user id on UserUrl; AdminUserOnline sends the same fields to
        /// WakerUrl.
        /// </summary>
        public JsonReturn UserOnline(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "online");
            param.add("id", userId);
            string json = http.httpPost(http.UserUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Mode clientList on ExtensionDataUrl with no ObjectId; the next method adds one.
        /// </summary>
        public ExtensionDataList LoadExtensionList()
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");
            string json = http.httpPost(http.ExtensionDataUrl, param);
            return (ExtensionDataList)JavaScriptConvert.DeserializeObject(json, typeof(ExtensionDataList));
        }

        /// <summary>
        /// Narrows the extension list by sending GroupId as ObjectId.
        /// </summary>
        public ExtensionDataList LoadExtensionDataList(string GroupId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");
            param.add("ObjectId", GroupId);
            string json = HttpHelper.getInstance().httpPost(HttpHelper.getInstance().ExtensionDataUrl, param);
            return (ExtensionDataList)JavaScriptConvert.DeserializeObject(json, typeof(ExtensionDataList));
        }

        /// <summary>
        /// Posts field id, owner object id and value with mode add to ExtensionDataUrl.
        /// </summary>
        public JsonReturn AddExtension(ExtensionData _model)
        {
            HttpParam param = new HttpParam();
            param.add("FieldId", _model.FieldId);
            param.add("ObjectId", _model.ObjectId);
            param.add("Value", _model.Value);
            param.add("mode", "add");
            string json = http.httpPost(http.ExtensionDataUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Adding sends Name, UserId, ObjectId and Value with mode add to ExtFieldUrl.
        /// </summary>
        public JsonReturn AddExtField(ExtField _model)
        {
            HttpParam param = new HttpParam();
            param.add("Name", _model.Name);
            param.add("UserId", _model.UserId);
            param.add("ObjectId", _model.ObjectId);
            param.add("Value", _model.Value);
            param.add("mode", "add");
            string json = http.httpPost(http.ExtFieldUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Sends only name, value and id with mode edit, so a field's UserId and ObjectId are not
        /// changed through this call.
        /// </summary>
        public JsonReturn EditExtField(ExtField _model)
        {
            HttpParam param = new HttpParam();
            param.add("Name", _model.Name);
            param.add("Value", _model.Value);
            param.add("mode", "edit");
            param.add("id", _model.Id);
            string json = http.httpPost(http.ExtFieldUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Filters by both UserId and ObjectId with mode clientList.
        /// </summary>
        public ExtFieldList LoadExtFieldList(string ObjectId, string UserId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "clientList");
            param.add("UserId", UserId);
            param.add("ObjectId", ObjectId);
            string json = HttpHelper.getInstance().httpPost(HttpHelper.getInstance().ExtFieldUrl, param);
            return (ExtFieldList)JavaScriptConvert.DeserializeObject(json, typeof(ExtFieldList));
        }

        /// <summary>
        /// Deletes one field by id with mode delete.
        /// </summary>
        public JsonReturn DeleteExtField(string id)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "delete");
            param.add("id", id);
            string json = http.httpPost(http.ExtFieldUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Unlike most load calls, this one posts id and mode load instead of sending them by GET.
        /// </summary>
        public ExtField LoadExtFieldEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string json = http.httpPost(http.ExtFieldUrl, param);
            return (ExtField)JavaScriptConvert.DeserializeObject(json, typeof(ExtField));
        }

        /// <summary>
        /// Lists cities under a parent value with mode clientList on CityUrl.
        /// </summary>
        public CityList LoadCityListByParent(string parent)
        {
            HttpParam param = new HttpParam();
            param.add("parent", parent);
            param.add("mode", "clientList");
            string json = http.httpPost(http.CityUrl, param);
            return (CityList)JavaScriptConvert.DeserializeObject(json, typeof(CityList));
        }

        /// <summary>
        /// Mode edit on CityUrl changes only the Code of the city with the given Id.
        /// </summary>
        public JsonReturn EditCityCode(string id, string code)
        {
            HttpParam param = new HttpParam();
            param.add("Id", id);
            param.add("Code", code);
            param.add("mode", "edit");
            string json = HttpHelper.getInstance().httpPost(HttpHelper.getInstance().CityUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// GET on HouseTenantUrl with capital "Id" and mode load.
        /// </summary>
        public HouseTenant LoadHouseTenantEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("Id", id);
            param.add("mode", "load");
            string s = http.addParams(http.HouseTenantUrl, param);
            string result = http.httpGet(s);
            return (HouseTenant)JavaScriptConvert.DeserializeObject(result, typeof(HouseTenant));
        }

        /// <summary>
        /// Posts the thirteen tenant fields plus Id with mode save; AddHouseTenantEntity sends the
        /// same thirteen without Id and with mode add.
        /// </summary>
        public JsonReturn SaveHouseTenantEntity(HouseTenant _model)
        {
            HttpParam param = new HttpParam();
            param.add("Id", _model.Id);
            param.add("TenantType", _model.TenantType);
            param.add("AreaName", _model.AreaName);
            param.add("Address", _model.Address);
            param.add("Floor", _model.Floor);
            param.add("RoomCount", _model.RoomCount);
            param.add("LivingRoom", _model.LivingRoom);
            param.add("BathRoom", _model.BathRoom);
            param.add("Area", _model.Area);
            param.add("Decoration", _model.Decoration);
            param.add("Type", _model.Type);
            param.add("Direction", _model.Direction);
            param.add("DepositType", _model.DepositType);
            param.add("Series", _model.Series);
            param.add("mode", "save");
            string json = HttpHelper.getInstance().httpPost(http.HouseTenantUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Same fields as SaveHouseTenantEntity minus Id, with mode add.
        /// </summary>
        public JsonReturn AddHouseTenantEntity(HouseTenant _model)
        {
            HttpParam param = new HttpParam();
            param.add("TenantType", _model.TenantType);
            param.add("AreaName", _model.AreaName);
            param.add("Address", _model.Address);
            param.add("Floor", _model.Floor);
            param.add("RoomCount", _model.RoomCount);
            param.add("LivingRoom", _model.LivingRoom);
            param.add("BathRoom", _model.BathRoom);
            param.add("Area", _model.Area);
            param.add("Decoration", _model.Decoration);
            param.add("Type", _model.Type);
            param.add("Direction", _model.Direction);
            param.add("DepositType", _model.DepositType);
            param.add("Series", _model.Series);
            param.add("mode", "add");
            string json = HttpHelper.getInstance().httpPost(http.HouseTenantUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// GET on SiteUrl with mode count; the reply is parsed as a JsonReturn and handed back
        /// unread.
        /// </summary>
        public JsonReturn GetSiteCount()
        {
            HttpParam p = new HttpParam();
            p.add("mode", "count");
            string url = http.addParams(http.SiteUrl, p);
            string json = http.httpGet(url);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Posts mode withdraw with the user id to WakerUrl.
        /// </summary>
        public JsonReturn Withdraw(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "withdraw");
            param.add("userid", userId);
            string json = HttpHelper.getInstance().httpPost(HttpHelper.getInstance().WakerUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Parses reply text into a JsonReturn; the other JsonReturn methods repeat this same call
        /// inline.
        /// </summary>
        public JsonReturn createResult(string json)
        {
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// The success and message of a JsonReturn reply as a Result; no reply gives a failure.
        /// </summary>
        public Result createReplyResult(string json)
        {
            JsonReturn reply = createResult(json);
            Result rt = new Result();
            // A parsed reply with success true gives returnResult true; a reply that deserializes
            // to null gives false, and returnMessage keeps whatever a new Result holds.
            rt.returnResult = reply != null && reply.success;
            if (reply != null) rt.returnMessage = reply.msg;
            return rt;
        }

        /// <summary>
        /// Loads an AdminUser by id from WakerUrl via GET with mode load.
        /// </summary>
        public AdminUser LoadAdminUserEntity(string id)
        {
            HttpParam param = new HttpParam();
            param.add("id", id);
            param.add("mode", "load");
            string s = http.addParams(http.WakerUrl, param);
            string result = http.httpGet(s);
            return (AdminUser)JavaScriptConvert.DeserializeObject(result, typeof(AdminUser));
        }

        /// <summary>
        /// Same endpoint as LoadAdminUserEntity but looks up by name with mode loadByName.
        /// </summary>
        public AdminUser LoadAdminUserEntityByName(string name)
        {
            HttpParam param = new HttpParam();
            param.add("name", name);
            param.add("mode", "loadByName");
            string s = http.addParams(http.WakerUrl, param);
            string result = http.httpGet(s);
            return (AdminUser)JavaScriptConvert.DeserializeObject(result, typeof(AdminUser));
        }

        /// <summary>
        /// Mode online with the id posted to WakerUrl.
        /// </summary>
        public JsonReturn AdminUserOnline(string userId)
        {
            HttpParam param = new HttpParam();
            param.add("mode", "online");
            param.add("id", userId);
            string json = http.httpPost(http.WakerUrl, param);
            return (JsonReturn)JavaScriptConvert.DeserializeObject(json, typeof(JsonReturn));
        }

        /// <summary>
        /// Posts an empty parameter set to WakerManageUrl and parses the reply as an AdminUserList.
        /// </summary>
        public AdminUserList LoadWakerList()
        {
            HttpParam param = new HttpParam();
            string s = http.httpPost(http.WakerManageUrl, param);
            return (AdminUserList)JavaScriptConvert.DeserializeObject(s, typeof(AdminUserList));
        }
        
    }
}
