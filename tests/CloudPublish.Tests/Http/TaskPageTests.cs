using System;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.data.sql;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    [Collection("server")]
    public class TaskPageTests
    {
        private readonly ServerFixture server;
        private readonly TaskManager tasks = TaskManager.getInstance();

        public TaskPageTests(ServerFixture server)
        {
            this.server = server;
        }

        private TaskGroup NewGroup(string userId, string infoId)
        {
            TaskGroup group = new TaskGroup();
            group.Id = Guid.NewGuid().ToString();
            group.UserId = userId;
            group.InfoId = infoId;
            Assert.True(TaskGroupManager.getInstance().Insert(group));
            return group;
        }

        private Task NewTask(TaskGroup group, string status)
        {
            Task task = new Task();
            task.Id = Guid.NewGuid().ToString();
            task.GroupId = group.Id;
            task.UserId = group.UserId;
            task.Status = status;
            Assert.True(tasks.Insert(task));
            return task;
        }

        [Fact]
        public void PublishSubmitsTheGroupsNewTasksAndChargesTheUserForEach()
        {
            User user = Data.NewUser(10);
            Info info = new Info();
            info.Id = Guid.NewGuid().ToString();
            Assert.True(InfoManager.getInstance().Insert(info));
            TaskGroup group = NewGroup(user.Id, info.Id);
            Task first = NewTask(group, TaskStatusEnum.未开始);
            Task second = NewTask(group, TaskStatusEnum.未开始);
            NewTask(group, TaskStatusEnum.发布完成);

            Assert.True((bool)JObject.Parse(server.Get("adminext/ServerPage/TaskGroupServer.aspx", "mode=publish&ids=" + group.Id))["success"]);
            Assert.Equal(10 - 2 * Constants.InfoPrice, UserManager.getInstance().Load(user.Id).Money);
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Spend_UserId", user.Id);
            UserSpend spend = Assert.Single(UserSpendManager.getInstance().GetList(where));
            Assert.Equal(2 * Constants.InfoPrice, spend.Money);
            Assert.Equal(TaskStatusEnum.提交发布, tasks.Load(first.Id).Status);
            Assert.Equal(TaskStatusEnum.提交发布, tasks.Load(second.Id).Status);
            Assert.Equal(TaskStatusEnum.提交发布, TaskGroupManager.getInstance().Load(group.Id).Status);
        }

        [Fact]
        public void WakerAcceptsAndFinishesATaskAndFailsAnotherWithARemark()
        {
            TaskGroup group = NewGroup(Guid.NewGuid().ToString(), "");
            Task done = NewTask(group, TaskStatusEnum.提交发布);
            Task failed = NewTask(group, TaskStatusEnum.提交发布);
            string waker = Guid.NewGuid().ToString();
            string page = "adminext/ServerPage/TaskServer.aspx";

            server.Get(page, "mode=accept&id=" + done.Id + "&wakerid=" + waker);
            Assert.Equal("正在发布中", tasks.Load(done.Id).Status);
            Assert.Equal(waker, tasks.Load(done.Id).WakerId);
            server.Get(page, "mode=setTaskStatus&ids=" + done.Id + "&wakerid=" + waker);
            Assert.Equal(TaskStatusEnum.发布完成, tasks.Load(done.Id).Status);
            server.Get(page, "mode=fail&id=" + failed.Id + "&wakerid=" + waker + "&wakerremark=" + Uri.EscapeDataString("账号被封"));
            Assert.Equal(TaskStatusEnum.发布失败, tasks.Load(failed.Id).Status);
            Assert.Equal("账号被封", tasks.Load(failed.Id).WakerRemark);
            Assert.Equal("(1/2)", TaskGroupManager.getInstance().Load(group.Id).Result);
        }
    }
}
