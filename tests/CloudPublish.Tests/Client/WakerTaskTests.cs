/*
 * Walks two published tasks of one group through a waker's accept, finish, settle and fail steps.
 * After each step it checks the status, the waker id, the settlement money or the remark.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class WakerTaskTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();
        private readonly TaskManager tasks = TaskManager.getInstance();

        [Fact]
        public void WakerAcceptsFinishesAndFailsTasksAndIsSettled()
        {
            AdminUser waker = Data.NewAdmin(0);
            TaskGroup group = Data.NewTaskGroup(Guid.NewGuid().ToString());
            Task done = Data.NewTask(group, TaskStatusEnum.提交发布);
            Task failed = Data.NewTask(group, TaskStatusEnum.提交发布);

            // Both id lists are sorted, so the order the facade returns does not affect the check.
            Assert.Equal(new[] { done.Id, failed.Id }.OrderBy(x => x), facade.LoadTaskList(group.UserId).Select(t => t.Id).OrderBy(x => x));
            Assert.True(facade.AcceptTask(done.Id, waker.Id).returnResult);
            // Accepting sets the status to a string literal and records the waker; the array
            // comparison shows that TaskStatusEnum members are strings too.
            Assert.Equal(new[] { "正在发布中", waker.Id }, new[] { tasks.Load(done.Id).Status, tasks.Load(done.Id).WakerId });
            // An empty task id is rejected with a fixed message.
            Assert.Equal("没有参数。", facade.FinishTask("").returnMessage);
            Assert.True(facade.FinishTask(done.Id).returnResult);
            Assert.Equal(new[] { TaskStatusEnum.发布完成, waker.Id }, new[] { facade.LoadTaskEntity(done.Id).Status, tasks.Load(done.Id).WakerId });

            // Settlement counts only the finished task. The message names the waker with 1 task,
            // FigureStatus becomes 1, and the waker's money goes from 0 to Constants.InfoCost.
            Assert.Contains("已完成对会员(" + waker.RealName + ")的1项任务的结算", facade.Figure().msg);
            Assert.Equal(1, tasks.Load(done.Id).FigureStatus);
            Assert.Equal(Constants.InfoCost, AdminUserManager.getInstance().Load(waker.Id).Money);

            Assert.True(facade.FailTask(failed.Id, waker.Id, "账号被封").returnResult);
            Task fail = facade.LoadTaskEntity(failed.Id);
            Assert.Equal(new[] { TaskStatusEnum.发布失败, "账号被封" }, new[] { fail.Status, fail.WakerRemark });
        }
    }
}
