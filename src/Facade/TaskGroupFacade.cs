/*
 * Serves task-group requests: it reads parameters from HttpRequest, loads and saves TaskGroup,
 * Task, Info, Site and User records through their managers and facades, and returns Result objects
 * or JSON text. A group owns tasks linked by GroupId. Publishing moves not-started tasks to
 * submitted, prices each at Constants.InfoPrice and subtracts the total from the group owner's
 * Money, recording the spend. UpdateTaskGroupStatus recomputes a group's Progress and Result
 * counters from its tasks. One lazily created instance is returned by getInstance, and it holds
 * the TaskGroupManager and TaskFacade singletons for all calls.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text;
using CloudPublish.Model;
using CloudPublish.Manager;
using dorvara.data.sql;
using dorvara.ext;
using dorvara.http;
using System.Web;
using dorvara.Json;
using dorvara.jquery;
using dorvara.Common;

namespace CloudPublish.Facade
{
    public class TaskGroupFacade
    {
        /// <summary>
        /// Both collaborators are fetched once when the instance is built and shared by every
        /// method.
        /// </summary>
        TaskGroupManager manager = TaskGroupManager.getInstance();
        TaskFacade taskFacade = TaskFacade.getInstance();

        private static TaskGroupFacade instance = null;

        /// <summary>
        /// Creates the instance on first call and returns the same object afterwards.
        /// </summary>
        public static TaskGroupFacade getInstance()
        {
            if (instance == null)
            {
                instance = new TaskGroupFacade();
            }
            return instance;
        }

        /// <summary>
        /// 获取字段列表
        /// </summary>
        /// <returns></returns>
        public Fields getFieldList()
        {
            // Column names of the task group table in a fixed order; a new Fields object is built
            // on each call.
            Fields list = new Fields();
            list.Add("Group_Id");
            list.Add("Group_InfoId");
            list.Add("Group_Title");
            list.Add("Group_UserId");
            list.Add("Group_CreateTime");
            list.Add("Group_Status");
            list.Add("Group_Progress");
            list.Add("Group_Result");
            list.Add("Group_Remark");
            return list;
        }

        public ExtGridPanel Grid(string divId)
        {
            // Grid showing five task group columns; only the Group_Id column gets the extra true
            // flag.
            ExtGridPanel grid = new ExtGridPanel("gridcpp_Site", divId, divId, "");

            ExtGridColumns cols = grid.columnSet;
            cols.AddColumn("", "Group_Id", 100, true, true);
            cols.AddColumn("", "Group_InfoId", 100,true);
            cols.AddColumn("", "Group_UserId", 100,true);
            cols.AddColumn("", "Group_CreateTime", 100,true);
            cols.AddColumn("", "Group_Status", 100, true);
            return grid;
        }

        public string Query(HttpRequest request)
        {
            // The filter is built from request parameters through the TaskGroupDict mapping; all
            // matching rows are returned as JSON without paging.
            QueryBuilder query = ReflectionObject.GetQuery(request, typeof(CloudPublish.Dict.TaskGroupDict));
            DataSet ds = manager.GetDataSet(query.ToString());
            return JsonBuilder.Convert(ds.Tables[0]);
        }

        public string QueryJson(HttpRequest request)
        {
            // Unfiltered: every task group row is returned.
            DataSet ds = manager.GetDataSet("");
            return JsonBuilder.Convert(ds.Tables[0]);
        }

        public string Delete(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            return manager.DeleteEntity(id).getJsonMessage();
        }

        public string Edit(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            CloudPublish.Model.TaskGroup entity = TaskGroupManager.getInstance().Load(id);
            // A missing group gives a failure Result ("保存失败", save failed) without writing
            // anything.
            if (entity == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            // Request values are copied onto the loaded entity, so fields absent from the request
            // keep their stored values.
            entity = (TaskGroup)ReflectionObject.GetModel(entity, entity.GetType(), request);
            return TaskGroupManager.getInstance().UpdateEntity(entity).getJsonMessage();
            
        }

        /// <summary>
        /// 添加一个新的任务组
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request)
        {
            TaskGroup entity = new TaskGroup();
            // Request fields are applied first, so the Progress, Result and CreateTime assignments
            // below override anything the request sent.
            entity = (TaskGroup)ReflectionObject.GetModel(entity, entity.GetType(), request);
            entity.Progress = "未开始";
            Info info=InfoManager.getInstance().Load(entity.InfoId);
            // The title comes from the linked Info plus "-发布"; if no Info loads, the title from
            // the request stays.
            if (info != null)
            {
                entity.Title = info.Title+"-发布";
            }
            entity.Result = "未开始";
            entity.CreateTime = DateTime.Now.ToString();
            
            return this.manager.AddEntity(entity).getJsonMessage();
        }

        /// <summary>
        /// 批量添加批量发布任务
        /// </summary>
        /// <param name="id">批量发布父任务</param>
        /// <param name="siteList">通过siteid获取对应siteName</param>
        public Result addList(String id,List<string> siteList,String userId)
        {
            // One task is added per site id, each with a new Guid and status 未开始. The site must
            // load, since its Name is read directly. The returned Result is that of the last
            // AddEntity call, and an empty siteList returns a new Result with nothing set.
            Result result = new Result();
            for (int i = 0; i < siteList.Count; i++)
            {
                string siteId = siteList[i];
                Model.Task task = new Model.Task();
                task.Id = Guid.NewGuid().ToString();
                task.SiteId = siteId;
                task.GroupId = id;
                task.UserId = userId;
                task.SiteName = SiteManager.getInstance().Load(siteId).Name;
                task.Status = "未开始";
                task.CreateTime = DateTime.Now.ToString();
               result= TaskFacade.getInstance().AddEntity(task);
            }
            return result;
        }

        public TaskGroupList GetList(QueryBuilder where)
        {
            return this.manager.GetList(where);
        }
        public TaskGroupList GetList(String where)
        {
            return this.manager.GetList(where);
        }

        public TaskGroupList GetListByUserId(String userId)
        {
            // Only the user's groups whose Group_IsDelete is not 1, ordered by creation time.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Group_UserId", userId);
            where.AndNot("Group_IsDelete", 1);
            where.setOrderBy(new string[] { "Group_CreateTime" });
            return this.manager.GetList(where);
        }

        public String Load(HttpRequest request)
        {
            String id = PageHelper.GetParameter(request, "id");
            CloudPublish.Model.TaskGroup entity = this.manager.Load(id);
            // An unknown id yields an empty string instead of JSON.
            return entity == null ? "" : entity.toJSON();

        }

        public TaskGroup Load(String id)
        {
            return this.manager.Load(id);

        }

        public decimal getPublishMoney(TaskGroup entity)
        {
            // Charges every task in the group regardless of status; e.g. 3 tasks at an InfoPrice
            // of 2 give 6.
            TaskList taskList = taskFacade.GetListByGroupId(entity.Id);
            decimal price = 0;
            for (int j = 0; j < taskList.Count; j++)
            {
                Model.Task task = taskList[j];
                price = price + Constants.InfoPrice;
            }
            return price;
        }

        public decimal getPublishMoney(HttpRequest request)
        {
            String ids = PageHelper.GetParameter(request, "ids");
            // Ids are split on commas with empty entries dropped, so "a,,b" sums two groups; each
            // id must load a group, because the entity is passed on directly.
            String[] groupIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            decimal price = 0;
            for (int i = 0; i < groupIds.Length; i++)
            {

                String id = groupIds[i];
                TaskGroup entity = TaskGroupManager.getInstance().Load(id);
                price = price + this.getPublishMoney(entity);
            }
            return price;
        }

        public Result Publish(HttpRequest request)
        {
            Result result = new Result();
            String ids = PageHelper.GetParameter(request, "ids");
            // Each group is published, and charged, separately; only the last group's Result is
            // returned, and no ids returns a new, empty Result.
            String[] groupIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < groupIds.Length; i++)
            {
                result=this.Publish(groupIds[i]);
            }
            return result;
        }

        public Result Publish(String id)
        {
            // The group must load. Its status and the Info publish time are set first; the Info is
            // saved after the group update whatever that update returned.
            TaskGroup entity = TaskGroupManager.getInstance().Load(id);
            Info info = InfoManager.getInstance().Load(entity.InfoId);
            entity.Status = "提交发布";
            if (info != null) info.PublishTime = DateTime.Now.ToString();
            Result result=this.manager.UpdateEntity(entity);
            if (info != null) InfoManager.getInstance().Update(info);

            decimal price = 0;
            int taskNum = 0;
            
            // Tasks are processed only when the group update succeeded. Completed tasks are
            // skipped, and only 未开始 tasks are moved to 提交发布 and charged; tasks in any other status
            // are left alone and cost nothing.
            if (result.returnResult)
            {
                TaskList taskList = taskFacade.GetListByGroupId(entity.Id);
                for (int i = 0; i < taskList.Count; i++)
                {
                    Model.Task task = taskList[i];
                    if (task.Status == TaskStatusEnum.发布完成)
                        continue;
                    if (task.Status == TaskStatusEnum.未开始)
                    {
                        task.Status =TaskStatusEnum.提交发布;
                        TaskManager.getInstance().UpdateEntity(task);
                        price = price + Constants.InfoPrice;
                        taskNum++;
                    }
                }
            }
            // E.g. 2 submitted tasks at an InfoPrice of 5 give "提交2个任务，共需10元".
            result.returnMessage = "提交" +taskNum+ "个任务，共需" +
                price + "元";

            //扣费
            Model.User userEntity = UserManager.getInstance().Load(entity.UserId);
            userEntity.Money -= price;
            UserManager.getInstance().UpdateEntity(userEntity);
            UserSpendFacade.getInstance().Add(result.returnMessage, userEntity.Id, price);

            return result;
        }

        /// <summary>
        /// 创建注册任务base
        /// </summary>
        /// <param name="sites"></param>
        /// <returns></returns>
        public Result createBatchRegisterTaskBase(String[] sites, String userId)
        {
            // A new group is prepared and its id is given to each task. The tasks are inserted
            // before the group itself, and the returned Result reflects only the group insert.
            // Every site id must load a site, because its Name is read directly.
            TaskGroup group = new TaskGroup();
            group.Id = GUIDBuilder.NewGuid();
            group.Title = "批量注册网站帐号";
            group.Progress = "未开始";
            group.Result = "未开始";
            group.Status = "提交发布";
            group.UserId = userId;
            for (int i = 0; i < sites.Length; i++)
            {
                Model.Task task = new Model.Task();
                task.Id = GUIDBuilder.NewGuid();
                task.CreateTime = DateTime.Now.ToString();
                task.GroupId = group.Id;
                task.SiteId = sites[i];
                Site site = SiteFacade.getInstance().Load(task.SiteId);
                task.SiteName = "自动注册"+site.Name+"帐号";
                task.Type = "注册";
                task.Status = "提交发布";
                task.UserId = userId;
                TaskManager.getInstance().AddEntity(task);
            }
            return manager.AddEntity(group);
        }

        /// <summary>
        /// 创建指定站点的批量注册任务
        /// </summary>
        /// <param name="siteIds"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Result createBatchRegisterTask(String siteIds, String userId)
        {
            // Empty entries are dropped, so "a,,b" creates two tasks.
            String[] sites = siteIds.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            return createBatchRegisterTaskBase(sites,userId);

        }

        /// <summary>
        /// 创建节点批量注册任务
        /// </summary>
        /// <param name="nodeId"></param>
        /// <param name="userId"></param>
        /// <returns></returns>
        public Result createNodeBatchRegisterTask(String nodeId, String userId)
        {
            SiteList siteList = SiteFacade.getInstance().GetListByFolderId(nodeId);
            // Unlike the id-string overload, the split keeps empty entries.
            String[] sites = siteList.toStrings().Split(',');
            return createBatchRegisterTaskBase(sites, userId);

        }

        /// <summary>
        /// 创建批量注册任务
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Result createBatchRegisterTask(HttpRequest request)
        {
            String siteIds = PageHelper.GetParameter(request, "ids");
            String nodeId = PageHelper.GetParameter(request, "nodeid");
            String userId = PageHelper.GetParameter(request, "userid");
            // A non-empty nodeid takes precedence; the ids list is used only when nodeid is null
            // or empty.
            if (nodeId != null && nodeId!="")
            {
                return createNodeBatchRegisterTask(nodeId,userId);
            }
            else
            {
                return createBatchRegisterTask(siteIds,userId);
            }
        }

        public String MarkDelete(HttpRequest request)
        {
            Result result = new Result();
            String ids = PageHelper.GetParameter(request, "id");
            // The "id" parameter may hold several comma-separated ids; only the last Result is
            // serialized.
            String[] groupIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            for (int i = 0; i < groupIds.Length; i++)
            {
                result = MarkDelete(groupIds[i]);
            }
            return result.getJsonMessage();
        }

        /// <summary>
        /// 删除任务组
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Result MarkDelete(String id)
        {
            // Soft delete in this order: flag the group, mark its tasks deleted, then recompute
            // the counters, so the counters are taken after the tasks were marked. The group must
            // load.
            TaskGroup group = manager.Load(id);
            group.IsDelete=1;
            Result result=manager.UpdateEntity(group);
            //将该任务组下的所有任务删除
            TaskFacade.getInstance().MarkDeleteTaskList(id);
            UpdateTaskGroupStatus(group);
            return result;
        }


        
        /// <summary>
        /// Progress counts tasks whose status is anything but 未开始, completed ones included, and
        /// Result counts completed tasks. E.g. with 5 tasks, 2 not started, 1 submitted and 2
        /// completed, Progress is "(3/5)" and Result is "(2/5)". The save's Result is ignored.
        /// </summary>
        public void UpdateTaskGroupStatus(TaskGroup group)
        {
            TaskList tasks = taskFacade.GetListByGroupId(group.Id);
            //要发布的数量
            int count = 0;
            //已发布的数量
            int publishedcount = 0;

            for (int j = 0; j < tasks.Count; j++)
            {
                Model.Task task = tasks[j];
                if (task.Status == TaskStatusEnum.发布完成)
                {
                    publishedcount = publishedcount + 1;
                }
                if (task.Status != TaskStatusEnum.未开始)
                {
                    count = count + 1;
                }
            }
            group.Progress = "(" + count + "/" + tasks.Count + ")";
            group.Result = "(" + publishedcount + "/" + tasks.Count + ")";

            manager.UpdateEntity(group);
        }
    }
}
