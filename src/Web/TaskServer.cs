/*
 * Routes web requests for task groups, tasks and task files to a facade or manager call, chosen by
 * the request's Mode string. Each Serve fetches both the facade and the manager instance, and a
 * switch picks one call and returns its result as the response object. The query, sortQuery and
 * treeQuery modes go to the manager; queryJson and the record changes go to the facade. A Mode
 * that matches no case yields null. Arguments come either as the whole Request or as single values
 * read through Param.
 */
using System;
using System.Collections.Generic;
using CloudPublish.Facade;
using CloudPublish.Manager;

namespace CloudPublish.Web
{
    /// <summary>
    /// 任务组 (TaskGroupFacade): clientList (UserId), load, add, addtasks, edit, delete (标记删除), publish (ids), publishMoney (ids) 及记录操作
    /// </summary>
    public class TaskGroupServer : ServerPage
    {
        protected override object Serve()
        {
            TaskGroupFacade facade = TaskGroupFacade.getInstance();
            TaskGroupManager manager = TaskGroupManager.getInstance();
            switch (Mode)
            {
                case "clientList": return facade.GetListByUserId(Param("UserId"));
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                // ids is a comma-separated list, and RemoveEmptyEntries drops the blanks, so
                // "a,,b," reaches addList as ["a","b"], together with the group id and the user
                // id.
                case "addtasks": return facade.addList(Param("id"), new List<string>(Param("ids").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries)), Param("userid"));
                case "edit": return facade.Edit(Request);
                // delete maps to MarkDelete here, not to Delete as in the task and task-file
                // servers.
                case "delete": return facade.MarkDelete(Request);
                case "publish": return facade.Publish(Request);
                case "publishMoney": return facade.getPublishMoney(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
            }
            // Reached only when Mode matches no case, so the caller gets null instead of a result.
            return null;
        }
    }

    /// <summary>
    /// 任务 (TaskFacade): clientList, taskList (UserId), load, add, edit, delete, accept, setTaskStatus (完成), fail, figure, finishList (wakerid) 及记录操作
    /// </summary>
    public class TaskServer : ServerPage
    {
        protected override object Serve()
        {
            TaskFacade facade = TaskFacade.getInstance();
            TaskManager manager = TaskManager.getInstance();
            switch (Mode)
            {
                // clientList passes the whole Request to GetWakerList, while taskList reads only
                // the UserId parameter.
                case "clientList": return facade.GetWakerList(Request);
                case "taskList": return facade.GetListByUserId(Param("UserId"));
                case "load": return facade.Load(Request);
                case "add": return facade.Add(Request);
                case "edit": return facade.Edit(Request);
                case "delete": return facade.Delete(Request);
                case "accept": return facade.AcceptTask(Request);
                // setTaskStatus reads no status value and always routes to TaskFinish, so it can
                // only mark a task finished; failure goes through the fail mode.
                case "setTaskStatus": return facade.TaskFinish(Request);
                case "fail": return facade.TaskFail(Request);
                // figure passes nothing from the request to the facade.
                case "figure": return facade.Figure();
                case "finishList": return facade.GetWakerFinishList(Request);
                case "query": return manager.Query(Request);
                case "sortQuery": return manager.SortQuery(Request);
                case "queryJson": return facade.QueryJson(Request);
                case "treeQuery": return manager.getTreeQuery(Request);
            }
            return null;
        }
    }

    /// <summary>
    /// 任务文件 (TaskFileFacade): 记录操作
    /// </summary>
    public class TaskFileServer : ServerPage
    {
        /// <summary>
        /// Offers only load, add, edit, delete and the query modes; task files have no per-user or
        /// state-change modes.
        /// </summary>
        protected override object Serve()
        {
            TaskFileFacade facade = TaskFileFacade.getInstance();
            TaskFileManager manager = TaskFileManager.getInstance();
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
}
