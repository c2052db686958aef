/*
 * Drives the task group and task server pages over HTTP through the shared server fixture, then
 * reads the stored rows back through the managers to check what each request changed. Publishing a
 * group charges its owner and moves its unstarted tasks and the group itself to 提交发布, and
 * publishMoney prices a group before that. A waker then accepts, finishes or fails single tasks,
 * and the group's Result counts the outcome.
 */
using System;
using System.Globalization;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using dorvara.data.sql;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Xunit;

namespace CloudPublish.Tests.Http
{
    /// <summary>
    /// Tests in the xUnit "server" collection do not run in parallel with each other, and each
    /// receives the collection's ServerFixture through its constructor.
    /// </summary>
    [Collection("server")]
    public class TaskPageTests
    {
        private readonly ServerFixture server;
        private readonly TaskManager tasks = TaskManager.getInstance();

        public TaskPageTests(ServerFixture server)
        {
            this.server = server;
        }

        [Fact]
        public void PublishSubmitsTheGroupsNewTasksAndChargesTheUserForEach()
        {
            // The user starts at 10, and the group has two 未开始 tasks, so the balance must drop to
            // 10 - 2 * Constants.InfoPrice; the 发布完成 task is neither charged nor resubmitted.
            User user = Data.NewUser(10);
            Info info = Data.NewInfo(user.Id);
            TaskGroup group = Data.NewTaskGroup(user.Id, info.Id);
            Task first = Data.NewTask(group, TaskStatusEnum.未开始);
            Task second = Data.NewTask(group, TaskStatusEnum.未开始);
            Data.NewTask(group, TaskStatusEnum.发布完成);

            Assert.True((bool)JObject.Parse(server.Get("adminext/ServerPage/TaskGroupServer.aspx", "mode=publish&ids=" + group.Id))["success"]);
            Assert.Equal(10 - 2 * Constants.InfoPrice, UserManager.getInstance().Load(user.Id).Money);
            QueryBuilder where = new QueryBuilder();
            where.AddQuery("Spend_UserId", user.Id);
            // The whole charge for one publish lands in a single spend row that holds the total,
            // not in one row per task.
            UserSpend spend = Assert.Single(UserSpendManager.getInstance().GetList(where));
            Assert.Equal(2 * Constants.InfoPrice, spend.Money);
            Assert.Equal(TaskStatusEnum.提交发布, tasks.Load(first.Id).Status);
            Assert.Equal(TaskStatusEnum.提交发布, tasks.Load(second.Id).Status);
            Assert.Equal(TaskStatusEnum.提交发布, TaskGroupManager.getInstance().Load(group.Id).Status);
        }

        [Fact]
        public void PublishMoneyIsThePriceOfEachTaskOfTheGroup()
        {
            TaskGroup group = Data.NewTaskGroup(Guid.NewGuid().ToString());
            Data.NewTask(group, TaskStatusEnum.未开始);
            Data.NewTask(group, TaskStatusEnum.未开始);

            // The page answers with bare decimal text, which is read with the invariant culture so
            // that a machine using a comma decimal separator parses it the same way.
            string money = server.Get("adminext/ServerPage/TaskGroupServer.aspx", "mode=publishMoney&ids=" + group.Id);
            Assert.Equal(2 * Constants.InfoPrice, decimal.Parse(money, CultureInfo.InvariantCulture));
        }

        [Fact]
        public void WakerAcceptsAndFinishesATaskAndFailsAnotherWithARemark()
        {
            TaskGroup group = Data.NewTaskGroup(Guid.NewGuid().ToString());
            Task done = Data.NewTask(group, TaskStatusEnum.提交发布);
            Task failed = Data.NewTask(group, TaskStatusEnum.提交发布);
            string waker = Guid.NewGuid().ToString();
            string page = "adminext/ServerPage/TaskServer.aspx";

            // Accepting stores the waker on the task and moves it to the 正在发布中 status, which is
            // checked here as a literal string.
            Assert.True((bool)JObject.Parse(server.Get(page, "mode=accept&id=" + done.Id + "&wakerid=" + waker))["success"]);
            Assert.Equal("正在发布中", tasks.Load(done.Id).Status);
            Assert.Equal(waker, tasks.Load(done.Id).WakerId);
            server.Get(page, "mode=setTaskStatus&ids=" + done.Id + "&wakerid=" + waker);
            Assert.Equal(TaskStatusEnum.发布完成, tasks.Load(done.Id).Status);
            Assert.Equal(done.Id, JsonConvert.DeserializeObject<TaskList>(server.Get(page, "mode=finishList&wakerid=" + waker)).Single().Id);
            // The remark goes into the query string as non-ASCII text, so it is escaped first.
            Assert.True((bool)JObject.Parse(server.Get(page, "mode=fail&id=" + failed.Id + "&wakerid=" + waker + "&wakerremark=" + Uri.EscapeDataString("账号被封")))["success"]);
            Assert.Equal(TaskStatusEnum.发布失败, tasks.Load(failed.Id).Status);
            Assert.Equal("账号被封", tasks.Load(failed.Id).WakerRemark);
            // One of the group's two tasks finished and the other failed, and the group's Result
            // shows this as (1/2).
            Assert.Equal("(1/2)", TaskGroupManager.getInstance().Load(group.Id).Result);
        }
    }
}
