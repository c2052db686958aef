/*
 * Tests a task group's life through the facades. NewGroup adds a group for a new user's info and
 * gives it one task per new site. The tests publish the group and check each task's status, the
 * user's money and the spend record. They then drive the tasks through form-style requests from
 * Data.Request, which set accept, finish, status and fail. Last, they check the group's progress
 * and the waker's pay. The tests run one at a time against a shared database.
 */
using System;
using System.Collections.Generic;
using CloudPublish.Facade;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.data.sql;
using Xunit;

namespace CloudPublish.Tests
{
    /// <summary>
    /// Publishing a task group, the wakers' work on its tasks, the waker figure.
    /// </summary>
    public class TaskTests
    {
        /// <summary>
        /// xUnit builds a new TaskTests for each test, so these are fetched from getInstance once
        /// per test.
        /// </summary>
        private readonly TaskGroupFacade groups = TaskGroupFacade.getInstance();
        private readonly TaskFacade tasks = TaskFacade.getInstance();

        /// <summary>
        /// A task group of the user's new info, added as the admin page adds it, with a task for each of the sites
        /// </summary>
        private TaskGroup NewGroup(User user, int sites)
        {
            Info info = Data.NewInfo(user.Id);
            string id = Guid.NewGuid().ToString();
            // The group is added through the same query-string form the admin page posts, and
            // success is read only from the returned text.
            Assert.Contains("\"success\":true", groups.Add(Data.Request("Id=" + id + "&InfoId=" + info.Id + "&UserId=" + user.Id + "&Remark=r")));
            List<string> siteIds = new List<string>();
            for (int i = 0; i < sites; i++)
            {
                siteIds.Add(Data.NewSite("").Id);
            }
            // The tests later count one task per site id given here.
            Assert.True(groups.addList(id, siteIds, user.Id).returnResult);
            // The group is reloaded so the caller sees the fields the facade filled in, such as
            // Title and Progress.
            return groups.Load(id);
        }

        [Fact]
        public void PublishChargesTheUserForEachTask()
        {
            // The user starts with 10 in money, which the charge for two tasks must not exceed.
            User user = Data.NewUser(10);
            TaskGroup group = NewGroup(user, 2);
            Assert.Equal(user.Id, group.UserId);
            Assert.Equal("r", group.Remark);
            Assert.Matches("^信息.*-发布$", group.Title);
            Assert.Equal("未开始", group.Progress);

            // The ids list ends in a comma, as the page sends it. The message gives the task count
            // and the total price: if InfoPrice were 1, it would read 提交2个任务，共需2元.
            Assert.Equal("提交2个任务，共需" + 2 * Constants.InfoPrice + "元", groups.Publish(Data.Request("ids=" + group.Id + ",")).returnMessage);
            Assert.Equal("提交发布", groups.Load(group.Id).Status);
            foreach (Task task in tasks.GetListByGroupId(group.Id))
            {
                Assert.Equal(TaskStatusEnum.提交发布, task.Status);
            }
            Assert.Equal(10 - 2 * Constants.InfoPrice, UserManager.getInstance().Load(user.Id).Money);
            // The new user has only this spend row, so index 0 is it.
            QueryBuilder spent = new QueryBuilder();
            spent.AddQuery("Spend_UserId", user.Id);
            UserSpend spend = UserSpendFacade.getInstance().GetList(spent)[0];
            Assert.Equal(2 * Constants.InfoPrice, spend.Money);

            // published tasks are not charged again
            Assert.Equal("提交0个任务，共需0元", groups.Publish(group.Id).returnMessage);
            // The unchanged money shows the second publish, here called by group id, charged
            // nothing.
            Assert.Equal(10 - 2 * Constants.InfoPrice, UserManager.getInstance().Load(user.Id).Money);
        }

        [Fact]
        public void WakerAcceptsFinishesAndFailsTasksAndIsFiguredForTheFinishedOnes()
        {
            User user = Data.NewUser(10);
            AdminUser waker = Data.NewAdmin(0);
            TaskGroup group = NewGroup(user, 3);
            groups.Publish(group.Id);
            TaskList list = tasks.GetListByGroupId(group.Id);
            // Each of the three tasks plays one role: one finishes, one fails, and one is only
            // accepted.
            string done = list[0].Id, failed = list[1].Id, open = list[2].Id;

            tasks.AcceptTask(Data.Request("id=" + done + "&wakerid=" + waker.Id));
            Task accepted = tasks.Load(done);
            Assert.Equal("正在发布中", accepted.Status);
            Assert.Equal(waker.Id, accepted.WakerId);
            Assert.NotEqual("", accepted.WakerTime);

            Assert.True(tasks.TaskFinish(Data.Request("ids=" + done + ",&wakerid=" + waker.Id)).returnResult);
            Assert.Equal(TaskStatusEnum.发布完成, tasks.Load(done).Status);
            Assert.NotEqual("", tasks.Load(done).FinishTime);
            Assert.Equal("没有参数。", tasks.SetTaskStatus(Data.Request("status=x")).returnMessage);
            // Moves the second task to 正在发布中 without an accept before it fails. The status is
            // URL-escaped because it goes into a query string.
            Assert.True(tasks.SetTaskStatus(Data.Request("ids=" + failed + ",&status=" + Uri.EscapeDataString("正在发布中"))).returnResult);
            Assert.Equal("正在发布中", tasks.Load(failed).Status);

            tasks.TaskFail(Data.Request("id=" + failed + "&wakerid=" + waker.Id + "&wakerremark=" + Uri.EscapeDataString("打不开")));
            Task fail = tasks.Load(failed);
            Assert.Equal(TaskStatusEnum.发布失败, fail.Status);
            Assert.Equal("打不开", fail.WakerRemark);
            Assert.Equal(waker.Id, fail.WakerId);

            tasks.AcceptTask(Data.Request("id=" + open + "&wakerid=" + waker.Id));
            TaskGroup progress = groups.Load(group.Id);
            // Progress counts all three tasks as out of 提交发布, while Result counts only the
            // finished one.
            Assert.Equal("(3/3)", progress.Progress);
            Assert.Equal("(1/3)", progress.Result);

            // The waker started at 0 and is paid Constants.InfoCost for the finished task only.
            // The failed task keeps FigureStatus 0, and the finished task's FigureId leads to a
            // balance record of that amount.
            Assert.True(tasks.WakerFigure(waker).returnResult);
            Assert.Equal(Constants.InfoCost, AdminUserManager.getInstance().Load(waker.Id).Money);
            Task figured = tasks.Load(done);
            Assert.Equal(1, figured.FigureStatus);
            Assert.Equal("已结算", figured.SummaryStatus);
            Assert.Equal(0, tasks.Load(failed).FigureStatus);
            Assert.Equal(Constants.InfoCost, BalanceRecordManager.getInstance().Load(figured.FigureId).Money);
        }
    }
}
