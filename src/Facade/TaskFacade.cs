/*
 * Serves task requests and queries on top of TaskManager. Request handlers read parameters with
 * PageHelper, load or build a Task, lay the request values over it by reflection, and return the
 * manager's Result as JSON. The status changes in SetTaskStatus, TaskFinish, AcceptTask and
 * TaskFail each save the task first, then reload its TaskGroup and pass it to TaskGroupFacade to
 * recompute the group's status. Soft deletion sets IsDelete to 1, and several list queries exclude
 * such rows. Figure settles completed, unsettled tasks per admin user: it writes a BalanceRecord,
 * marks those tasks with its Id and credits the user's Money.
 */
using System;
using System.Data;
using System.Web;
using CloudPublish.Model;
using CloudPublish.Manager;
using dorvara.ext;
using dorvara.data;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using dorvara.data.sql;
using dorvara.Common;
using dorvara.http;
using Constants = CloudPublish.Constants;
using CloudPublish.Dict;
using dorvara;
using System.Web.Management;
using dorvara.Json;
namespace CloudPublish.Facade
{
	/// <summary>
	/// 采集站点的外观类
	/// </summary>
	public class TaskFacade
	{
        /// <summary>
        /// 获取实例
        /// </summary>
        static TaskFacade instance = null;
        /// <summary>
        /// 获取实例
        /// </summary>
        /// <returns></returns>
        public static TaskFacade getInstance()
        {
            // Creates the facade on the first call and returns that same object on every later
            // call.
            if (instance == null)
            {
                instance = new TaskFacade();
            }

            return instance;
        }  
        #region 列表
        public Fields getFieldList()
        {
            // The typed list queries (GetListByGroupId, GetListByUserId, GetWakerFinishList and
            // both GetListByWakerId overloads) pass this field list to manager.GetList together
            // with their condition.
            Fields fields = new Fields();
            fields.Add(TaskDict.Id);//task_Id
            fields.Add(TaskDict.GroupId);//task_GroupId
            fields.Add(TaskDict.SiteName);//task_SiteName
            fields.Add(TaskDict.SiteId);//task_SiteId
            fields.Add(TaskDict.UserId);//task_UserId
            fields.Add(TaskDict.WakerId);//task_WakerId
            fields.Add(TaskDict.CreateTime);//task_CreateTime
            fields.Add(TaskDict.WakerTime);//task_WakerTime
            fields.Add(TaskDict.Status);//task_Status
            fields.Add(TaskDict.ResultUrl);//task_ResultUrl
            fields.Add(TaskDict.Remark);//task_Remark
            fields.Add(TaskDict.WakerRemark);//task_WakerRemark
            fields.Add(TaskDict.Type);//task_Type
            fields.Add(TaskDict.FigureStatus);//task_FigureStatus

            return fields;
        }
        #endregion
        #region 网格
        /// <summary>
        /// 网格
        /// </summary>
        /// <param name="divId">div_id</param>
        /// <returns></returns>
        public ExtGridPanel Grid(string divId)
        { 
            // Grid bound to the given div. The id column is added with two extra flags, and the
            // other seven columns get blank headers and width 100.
            ExtGridPanel extgrid = new ExtGridPanel("gridcpp_Site", divId, divId);
            ExtGridColumns cols = extgrid.columnSet;
            //用AddColumn添加纪录集字段的列,字段名要和DataSet 里数据表的列名匹配。

            cols.AddColumn("", TaskDict.Id, 100, true, true);
            cols.AddColumn("", TaskDict.GroupId, 100, true);
            cols.AddColumn("", TaskDict.SiteId, 100, true);
            cols.AddColumn("", TaskDict.UserId, 100, true);
            cols.AddColumn("", TaskDict.WakerId, 100, true);
            cols.AddColumn("", TaskDict.CreateTime, 100, true); 
            cols.AddColumn("", TaskDict.WakerTime, 100, true); 
            cols.AddColumn("", TaskDict.Status, 100, true); 

            return extgrid;
        }
     
        public string Query(HttpRequest request)
        {
            // Builds the condition from the request using the TaskDict field set, runs it, and
            // returns the first table as JSON.
            QueryBuilder queryBuilder = ReflectionObject.GetQuery(request, typeof(TaskDict));
             
            DataSet set = manager.GetDataSet(queryBuilder.ToString());
            return JsonBuilder.Convert(set.Tables[0]);
        }
        public string QueryJson(HttpRequest request)
        {
            // Passes an empty condition, so the request is not used to narrow the result.
            DataSet set = manager.GetDataSet("");
            return JsonBuilder.Convert(set.Tables[0]);
        }
		#endregion

        #region 增删改操作
        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Delete(HttpRequest request)
        {
            //获得ID
            string ids = PageHelper.GetParameter(request, "id");

           // The id parameter goes unchanged to TaskManager.DeleteEntity, and that Result is
           // returned as JSON.
           return TaskManager.getInstance().DeleteEntity(ids).getJsonMessage();
            
        }

        /// <summary>
        /// 修改数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Edit(HttpRequest request)
        {
            //获得ID
            string id = PageHelper.GetParameter(request, "id");
            
            Task task = TaskManager.getInstance().Load(id);
            // Stops with a failure message when no task has the id, before GetModel would receive
            // a null model.
            if (task == null) return new Result { returnMessage = "保存失败" }.getJsonMessage();
            task = (Task)ReflectionObject.GetModel(task, task.GetType(), request);

            return TaskManager.getInstance().UpdateEntity(task).getJsonMessage();
        }
         

        /// <summary>
        /// 添加数据
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Add(HttpRequest request)
        {
            Task task = new Task();
            task = (Task)ReflectionObject.GetModel(task, task.GetType(), request);

            // Id and CreateTime are assigned after the request is applied, so any values the
            // request carries for them are replaced; the id is a new GUID string.
            task.Id = Guid.NewGuid().ToString();
            task.CreateTime = DateTime.Now.ToString();
            
          return  TaskManager.getInstance().AddEntity(task).getJsonMessage(); 
            
        }
        #endregion

        #region 任务操作

        /// <summary>
        /// 添加任务
        /// </summary>
        /// <param name="task"></param>
        /// <returns></returns>
        public Result AddEntity(Task task)
        {
            // Adds a task built by the caller; unlike Add, no Id or CreateTime is filled in here.
            return TaskManager.getInstance().AddEntity(task);
        }
        #endregion

        #region 查询方法
        /// <summary>
        /// 获取任务组的集合
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public TaskList GetList()
        {
            // Only this overload filters out soft-deleted tasks; the QueryBuilder and string
            // overloads below pass the caller's condition through unchanged.
            QueryBuilder where = new QueryBuilder();
            where.AndNot(TaskDict.IsDelete, 1);
            return manager.GetList(where);

        }
        /// <summary>
        /// 获取任务组的集合
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public TaskList GetList(QueryBuilder where)
        {
            return manager.GetList(where);
        }

        /// <summary>
        /// 获取任务组的集合
        /// </summary>
        /// <param name="where"></param>
        /// <returns></returns>
        public TaskList GetList(string where)
        {
            return manager.GetList(where);
        }

        /// <summary>
        /// 根据任务组ID获取该组的任务。
        /// </summary>
        /// <param name="groupId"></param>
        /// <returns></returns>
        public TaskList GetListByGroupId(string groupId)
        {
            // There is no IsDelete filter, so soft-deleted tasks of the group are included, newest
            // first; MarkDeleteTaskList relies on this query.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(TaskDict.GroupId, groupId);
            where.setOrderBy(TaskDict.CreateTime + " DESC");
            return manager.GetList(getFieldList(), where);
        }

        /// <summary>
        /// 根据用户的ID获取用户的任务集合
        /// </summary>
        /// <param name="userId"></param>
        /// <returns></returns>
        public TaskList GetListByUserId(string userId)
        {
            // Keeps the user's tasks that are not soft-deleted, sorted newest first and then by
            // status.
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(TaskDict.UserId, userId);
            where.AndNot("task_IsDelete", 1);
            where.setOrderBy(TaskDict.CreateTime + " DESC", TaskDict.Status);

            return manager.GetList(getFieldList(),where);
        }
        /// <summary>
        /// 发包方:获取用户已完成的任务
        /// </summary>
        /// <param name="WakerId"></param>
        /// <returns></returns>
        public TaskList GetWakerFinishList(HttpRequest request){
            // The waker comes from the wakerid parameter and is passed on as read.
            string wakerid = PageHelper.GetParameter(request, "wakerid");
            return GetWakerFinishList(wakerid);
        }

		/// <summary>
		/// 发包方:获取用户已完成的任务
		/// </summary>
		/// <param name="WakerId"></param>
		/// <returns></returns>
		public TaskList GetWakerFinishList(string WakerId){
			// Matches tasks of this waker that are completed (TaskStatusEnum.发布完成), still
			// unsettled (FigureStatus 0) and not soft-deleted.
			QueryBuilder where = new QueryBuilder();
			where.AddQuery(TaskDict.WakerId,"=",WakerId);
			where.AddQuery(TaskDict.Status, TaskStatusEnum.发布完成);
            where.AddQuery(TaskDict.FigureStatus,0);//显示未结算的。
			where.AndNot("task_IsDelete", 1);
			return manager.GetList(getFieldList(),where);
		}
        /// <summary>
        /// 发单方：获取用户的订单
        /// </summary>
        /// <param name="WakerId"></param>
        /// <returns></returns>
        public TaskList GetWakerList(HttpRequest request)
        {
            string wakerid = PageHelper.GetParameter(request, "wakerid");
            return GetListByWakerId(wakerid);
            
        }

		/// <summary>
		/// 发单方：获取用户的订单
		/// </summary>
		/// <param name="WakerId"></param>
		/// <returns></returns>
		public TaskList GetListByWakerId(string WakerId){
			// The hand-written parentheses group the conditions as (waker matches and status is
			// neither 发布完成 nor 发布失败) or status is 提交发布. Tasks in 提交发布 are therefore returned
			// whatever their waker, then soft-deleted rows are excluded. The id is inlined with
			// single quotes doubled so it stays inside the string literal, and null becomes empty.
			QueryBuilder where = new QueryBuilder();
            where.AddSql(" and (("); 
                where.AddSql("task_WakerId='"+(WakerId ?? "").Replace("'", "''")+"'");
                where.AddQuery(TaskDict.Status, "<>", TaskStatusEnum.发布完成);
                where.AddQuery(TaskDict.Status, "<>", TaskStatusEnum.发布失败);
            where.AddSql(")");
                where.Or(TaskDict.Status, "=", TaskStatusEnum.提交发布);
            where.AddSql(")");
            where.AndNot("task_IsDelete",1);
             where.setOrderBy(TaskDict.CreateTime + " DESC", TaskDict.Status);
			return manager.GetList(getFieldList(),where);
		}
        /// <summary>
		/// 看包方：获取用户的订单
		/// </summary>
		/// <param name="WakerId"></param>
		/// <returns></returns>
		public TaskList GetListByWakerId(string userId, QueryBuilder where){
            where.AddQuery(TaskDict.WakerId, userId);
            where.AndNot("task_IsDelete", 1);
			// Adds the waker and not-deleted conditions to the caller's builder, which is changed
			// in place; WakerFigure adds its settlement conditions first.
			return manager.GetList(getFieldList(),where);
		}
        /// <summary>
        /// 标记任务组中所有的任务为删除
        /// </summary>
        /// <param name="groupId"></param>
        public void MarkDeleteTaskList(string groupId)
        {
            // Every task in the group, including ones already marked, is flagged and written back
            // one at a time through manager.Update.
            TaskList tasklist =  GetListByGroupId(groupId);
            foreach(Task task in tasklist){
                task.IsDelete = 1;
                manager.Update(task);
            }

        }

        /// <summary>
        /// 标记任务为删除
        /// </summary>
        /// <param name="task"></param>
        public Result TaskMarkDelete(Task task)
        {
            // Soft delete: the row stays and only IsDelete becomes 1, which the filtered queries
            // here exclude.
            task.IsDelete = 1;
            return manager.UpdateEntity(task);
        }
        
        #endregion

        #region 加载方法
        /// <summary>
        /// 加载对象
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public string Load(HttpRequest request)
        {
            //获得ID
            string id = PageHelper.GetParameter(request, "id");
            Task task = TaskManager.getInstance().Load(id);
            // Returns an empty string instead of JSON when no task has the id.
            return task == null ? "" : task.toJSON();

        }

        /// <summary>
        /// 加载对象
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public Task Load(string id)
        {
            return TaskManager.getInstance().Load(id);
        }
		#endregion

		#region 修改操作

		/// <summary>
		/// For each id, this loads the task and sets its status. It replaces the waker only when
		/// one is given and stamps FinishTime only when the new status is 发布完成. It then saves the
		/// task and hands its reloaded group to the recomputation. With three ids from one group,
		/// that group is recomputed three times, once after each save.
		/// </summary>
		public void SetTaskStatus(string[] ids,string status,string wakerId){ 
			for(int i =0;i<ids.Length;i++){
				string id = ids[i];
				Task task = TaskManager.getInstance().Load(id);
                task.Status = status;
				if (!string.IsNullOrEmpty(wakerId)) task.WakerId = wakerId;
				if(status == TaskStatusEnum.发布完成)
					task.FinishTime = DateTime.Now.ToString();

				manager.UpdateEntity(task);
                TaskGroup group = TaskGroupFacade.getInstance().Load(task.GroupId);
                UpdateTaskGroupStatus(group);
			}
		}
		/// <summary>
		/// 设置所有任务的状态
		/// ids = new string[]{"id1","id2"}
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public Result SetTaskStatus(HttpRequest request)
		{
			Result result = new Result ();
			string ids = PageHelper.GetParameter(request, "ids");
			string status = PageHelper.GetParameter(request, "status");
			string wakerid = PageHelper.GetParameter(request, "wakerid");

			// Only an empty ids value is rejected here; every id left after splitting is
			// processed.
			if(ids==""){
				result.returnResult = false;
				result.returnMessage ="没有参数。";
				return result;
			}

			/*abc,cde,edf, 这样的值 一般会出现*/
			string[] taskIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			// Split drops empty entries, so a trailing comma as in "abc,cde," yields just abc and
			// cde.
			SetTaskStatus (taskIds, status,wakerid);


			// returnResult becomes true once the loop ends; the Results of the individual saves
			// are not read into it.
			result.returnResult = true;
			return result;
		}

		/// <summary>
		/// 批量修改任务的状态
		/// ids = new string[]{"id1","id2"}
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public Result TaskFinish(HttpRequest request)
		{
			Result result = new Result ();
			string ids = PageHelper.GetParameter(request, "ids");
			string status = PageHelper.GetParameter(request, "status");
			string wakerid = PageHelper.GetParameter(request, "wakerid");
			// The status parameter is overwritten, so this handler always sets 发布完成, and
			// SetTaskStatus then also stamps FinishTime.
			status = TaskStatusEnum.发布完成;
			if(ids==""){
				result.returnResult = false;
				result.returnMessage ="没有参数。";
				return result;
			}
			 
			/*abc,cde,edf, 这样的值 一般会出现*/
			string[] taskIds = ids.Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
			SetTaskStatus (taskIds, status,wakerid);


			result.returnResult = true;
			return result;
		}
        
        /// <summary>
        /// 接受任务
        /// </summary>
        /// <param name="request"></param>
        /// <returns></returns>
        public Result AcceptTask(HttpRequest request)
        {
            Result result = new Result();

            string id = PageHelper.GetParameter(request, "id");
            string wakerid = PageHelper.GetParameter(request, "wakerid");

            // Taking a task records the waker, stamps WakerTime with the current local time as
            // text, and sets the literal status 正在发布中.
            Task task = TaskManager.getInstance().Load(id);
            task.WakerId = wakerid;
            task.WakerTime = DateTime.Now.ToString();
            task.Status = "正在发布中";
            result = manager.UpdateEntity(task);


            // The group is recomputed after the task save, but the Result returned is the one from
            // saving the task.
            TaskGroup group = TaskGroupFacade.getInstance().Load(task.GroupId);
            UpdateTaskGroupStatus(group);
           
            return result;
        }
		/// <summary>
		/// 任务组中的一个任务中失败
		/// </summary>
		/// <param name="request"></param>
		/// <returns></returns>
		public Result TaskFail(HttpRequest request)
		{
			Result result = new Result ();

			string id = PageHelper.GetParameter(request, "id");
			string wakerid = PageHelper.GetParameter(request, "wakerid");
			string wakerremark = PageHelper.GetParameter(request, "wakerremark");


			// Records the waker and the waker's remark with the literal status 发布失败, then
			// recomputes the group in the same order as AcceptTask.
			Task task = TaskManager.getInstance().Load(id);
			task.WakerId = wakerid;
			task.WakerRemark = wakerremark;
			task.Status = "发布失败";
			result = manager.UpdateEntity(task);

			TaskGroup group = TaskGroupFacade.getInstance().Load(task.GroupId);
			UpdateTaskGroupStatus(group);
  
		

			return result;
		}
        /// <summary>
        /// 更新任务组的任务状态
        /// </summary>
        /// <param name="entity"></param>
        public void UpdateTaskGroupStatus(TaskGroup entity)
        {
            // Hands the recomputation of the group's status to TaskGroupFacade.
            TaskGroupFacade.getInstance().UpdateTaskGroupStatus(entity);
        }
        #endregion

        #region 任务的结算工作(财务结算工作)
        /// <summary>
        /// Instance field filled from TaskManager.getInstance() when the facade is constructed; the
        /// queries, updates and settlement here go through it.
        /// </summary>
        TaskManager manager = TaskManager.getInstance();

		/// <summary>
		/// 结算工作（任务状态为发布完成的，进行金额的结算。）
		/// </summary>
		/// <returns></returns>
		public Result Figure()
		{
            // Runs the waker settlement and then the sales settlement for each admin user and
            // appends both messages, each followed by a newline. For example, two users give four
            // lines. returnResult is set true after the loop whatever the individual results were.
            Result result = new Result();
            /*获得用户的列表*/
            AdminUserList list= AdminUserFacade.getInstance().GetList();
            for (int i = 0; i < list.Count; i++){
                Result wakerResult = WakerFigure(list[i]);
                Result salesResult = ChargeRecordFacade.getInstance().SalesFigure(list[i]);
                result.returnMessage += wakerResult.returnMessage + "\n" + salesResult.returnMessage + "\n";
            }
            result.returnResult = true;
			return result;

		}
        /// <summary>
        /// 对接包方进行操作。
        /// </summary>
        /// <param name="user"></param>
        /// <returns></returns>
        public Result WakerFigure(AdminUser user)
        {
            Result result = new Result();
            // When no task qualifies, the method returns the fresh Result without creating a
            // record or changing the balance.
            decimal totalMoney = 0.0M;
            /*获取任务列表*/
            /*API获取任务列表未结算的信息*/
            QueryBuilder where = new QueryBuilder();
            where.AddQuery(TaskDict.FigureStatus, 0);
            where.AddQuery(TaskDict.Status, TaskStatusEnum.发布完成);
            // The settlement conditions go in first: unsettled (FigureStatus 0) and completed.
            // GetListByWakerId then adds the waker and not-deleted conditions to the same builder.
            TaskList tasks = GetListByWakerId(user.Id, where);
            if (tasks == null || tasks.Count == 0) return result;
            for (int i = 0; i < tasks.Count; i++)
            {
                Task task = tasks[i];
                // Each qualifying task adds the same Constants.InfoCost, so the total is the task
                // count times that cost; for example, 4 tasks at 2.5 give 10.0.
                totalMoney += CloudPublish.Constants.InfoCost;//获取帐单的总金额
            }
            /* 新建结算账单*/
            BalanceRecord record = new BalanceRecord();
            record.Id = GUIDBuilder.NewGuid();
            record.Money = totalMoney;
            record.UserId = user.Id;
            record.CreateTime = DateTime.Now.ToString();
            record.Source = "任务结算";
            // The balance record is saved before any task changes; if that fails, its Result is
            // returned and no task or balance is touched.
            result = BalanceRecordManager.getInstance().AddEntity(record);
            if (!result.returnResult) return result;

            /*批量更新任务为已结算，记录结算的ID*/
            for (int i = 0; i < tasks.Count; i++)
            {
                Task task = tasks[i];
                // FigureId links the task to the new record, and FigureStatus 1 keeps it out of
                // later settlements, which match only FigureStatus 0.
                task.FigureId = record.Id;
                task.FigureStatus = 1;
                task.SummaryStatus = "已结算";
                result = manager.UpdateEntity(task);
            }

            /*更新账户的余额*/
            user.Money += totalMoney;
            // The balance is credited and saved before the check below. That check reads only the
            // last task update's Result, since result is reassigned on each iteration.
            AdminUserManager.getInstance().UpdateEntity(user);

            if (!result.returnResult) return result;


            // Reports the user's real name, the task count and the total; for example, 3 tasks at
            // 2.5 report 7.5.
            result.returnMessage = "已完成对会员(" + user.RealName + ")的" + tasks.Count + "项任务的结算,总金额为" + totalMoney + "元";

            return result;
        }
		#endregion
	}
}
