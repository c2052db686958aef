/*
 * Publishes a user's task group and checks the task's status and the charge to the user. It then
 * registers a site for new user ids, once by site id and once by folder, and checks the task that
 * each registration leaves.
 */
using System;
using System.Linq;
using CloudPublish.Manager;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.data.sql;
using Xunit;

namespace CloudPublish.Tests.Client
{
    [Collection("server")]
    public class TaskGroupTests
    {
        private readonly EntityFacade facade = EntityFacade.getInstance();

        [Fact]
        public void GroupsListedLoadedAndPublishedAndBatchRegistrationsBySitesOrFolder()
        {
            User user = Data.NewUser(10);
            Info info = Data.NewInfo(user.Id);
            TaskGroup group = Data.NewTaskGroup(user.Id, info.Id);
            Task task = Data.NewTask(group, TaskStatusEnum.未开始);

            Assert.Equal(group.Id, facade.LoadTaskGroupList(user.Id).Single().Id);
            Assert.Equal(info.Id, facade.LoadTaskGroupEntity(group.Id).InfoId);
            facade.Publish(group.Id);
            Assert.Equal(TaskStatusEnum.提交发布, TaskManager.getInstance().Load(task.Id).Status);
            // The starting balance of 10 falls by exactly Constants.InfoPrice.
            Assert.Equal(10 - Constants.InfoPrice, UserManager.getInstance().Load(user.Id).Money);

            string folder = Guid.NewGuid().ToString();
            Site site = Data.NewSite(folder);
            string bySites = Guid.NewGuid().ToString();
            string byFolder = Guid.NewGuid().ToString();
            // BatchRegister gets the site id, and NodeBatchRegister gets the folder, which holds
            // only that site. Each must leave one task on that site for its fresh user id.
            facade.BatchRegister(site.Id, bySites);
            facade.NodeBatchRegister(folder, byFolder);
            Assert.Equal(site.Id, RegisteredSite(bySites));
            Assert.Equal(site.Id, RegisteredSite(byFolder));
        }

        /// <summary>
        /// the site of the only task of the user's tasks
        /// </summary>
        private static string RegisteredSite(string userId)
        {
            QueryBuilder byUser = new QueryBuilder();
            byUser.AddQuery("task_UserId", userId);
            // Single fails unless the user id has exactly one task.
            return TaskManager.getInstance().GetList(byUser).Single().SiteId;
        }
    }
}
