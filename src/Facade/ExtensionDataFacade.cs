/*
 * Turns web requests into operations on ExtensionData records and returns JSON text. Each request
 * method reads parameters through PageHelper or ReflectionObject and hands the work to the shared
 * ExtensionDataManager. The manager's Result is then turned into a JSON message, or the first
 * table of a DataSet is converted by JsonBuilder. GetList and the string Load pass their argument
 * straight to the manager for code that calls the facade directly.
 */
using System;
using System.Web;

using System.Text;
using System.Data;



using CloudPublish.Model;
using CloudPublish.Manager;
using CloudPublish.Dict;

using dorvara.data;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.jquery;
using dorvara.http;
using dorvara.Json;
namespace CloudPublish.Facade
{
    /// <summary>
    /// @ClassName: ExtensionDataFacade
    /// @Description: 对应项目中的实体ExtensionData的Facade类
    /// </summary>
    public class ExtensionDataFacade
    {
        /// <summary>
        /// Created on the first getInstance call and reused after that; there is no locking around
        /// the null check.
        /// </summary>
        private static ExtensionDataFacade instance = null;
        public static ExtensionDataFacade getInstance() {
            if (instance == null) {
                instance = new ExtensionDataFacade();
            }
            return instance;
        }
        
        /// <summary>
        /// Taken once when the single facade is built, so every method below shares the same
        /// manager.
        /// </summary>
        private ExtensionDataManager manager = ExtensionDataManager.getInstance();
        
        public string getFieldList() {
            // Gives the four ExtensionData column names as one text produced by Fields.ToString.
            dorvara.data.sql.Fields fields = new dorvara.data.sql.Fields();
            fields.Add("ed_Id");
		   fields.Add("ed_FieldId");
		   fields.Add("ed_ObjectId");
		   fields.Add("ed_Value");

            return fields.ToString();
        }
        
        public ExtGridPanel Grid(string divId) {
            // The grid id is fixed, and divId is passed for both the second and third arguments.
            ExtGridPanel gridObj = new ExtGridPanel("gridcpp_Site", divId, divId, "");
            ExtGridColumns gridColumnObj = gridObj.columnSet;
            gridColumnObj.AddColumn("Id", "ed_Id", 100, true, true);
            gridColumnObj.AddColumn("字段", "ed_FieldId", 100, true);
            gridColumnObj.AddColumn("对象Id", "ed_ObjectId", 100, true);
            gridColumnObj.AddColumn("值", "ed_Value", 100, true);
            
            return gridObj;
        }
        
        /// <summary>
        /// 根据查询条件返回GRID的JSON数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Query(HttpRequest request) {
            // The query's conditions come from request parameters matched against
            // ExtensionDataDict, and only the first table of the result is returned.
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(ExtensionDataDict));
            DataSet ds_Data = manager.GetDataSet(query.ToString());
            return JsonBuilder.Convert(ds_Data.Tables[0]);
        }
        
        public string QueryJson(HttpRequest request) {
            // An empty where text is passed and the request is not read, so the result rests
            // solely on what GetDataSet does with "".
            DataSet ds_Data = manager.GetDataSet("");
            return JsonBuilder.Convert(ds_Data.Tables[0]);
        }
        
        /// <summary>
        /// 对象删除功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Delete(HttpRequest request) {
            // The id text, which may hold several ids, is passed unchanged to DeleteEntity.
            string ids = PageHelper.GetParameter(request, "id");
            return manager.DeleteEntity(ids).getJsonMessage();
        }
        
        /// <summary>
        /// 对象修改功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            ExtensionData extensionDataObj = ExtensionDataManager.getInstance().Load(id);
            // A missing record gives a failure message without reaching UpdateEntity.
            if (extensionDataObj == null) return new dorvara.Common.Result { returnMessage = "保存失败" }.getJsonMessage();
            // Request values are copied onto the loaded record, so fields absent from the request
            // keep their stored values.
            extensionDataObj = (ExtensionData)ReflectionObject.GetModel(extensionDataObj, extensionDataObj.GetType(), request);
            
            return manager.UpdateEntity(extensionDataObj).getJsonMessage();
        }
        
        /// <summary>
        /// 对象新增功能
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request) {
            ExtensionData extensionDataObj = new ExtensionData();
            extensionDataObj = (ExtensionData)ReflectionObject.GetModel(extensionDataObj, extensionDataObj.GetType(), request);
            // The new Guid is set after GetModel, so it replaces any Id sent in the request.
            extensionDataObj.Id = Guid.NewGuid().ToString();
            
            return manager.AddEntity(extensionDataObj).getJsonMessage();
        }
        
        public ExtensionDataList GetList(QueryBuilder where) {
            return manager.GetList(where);
        }
        
        public ExtensionDataList GetList(string where) {
            return manager.GetList(where);
        }
        public string Load(HttpRequest request) {
            string id = PageHelper.GetParameter(request, "id");
            ExtensionData extensionDataObj = manager.Load(id);
            // Returns null, not JSON text, when no record has the id.
            if(extensionDataObj!=null) return extensionDataObj.toJSON();
            else return null;
        }
        public ExtensionData Load(string id) {
            return manager.Load(id);
        }

    }
}
