/*
 * Exercises the client facade end to end and prints each state change. Both logins must succeed;
 * then the user's task groups are listed, the last one is published, and one of its tasks is
 * accepted and finished by the waker. Entities are reloaded after every action rather than reused,
 * so each printed status, balance and progress is read after the change. Exit code 1 means a
 * failed login, and 0 covers both a full run and an empty group list.
 */
using System;
using CloudPublish;
using CloudPublish.Model;
using CloudPublisher;
using dorvara.Common;

namespace ClientExample
{
    /// <summary>
    /// The client library against the server of the ServerUrl setting: logs in a user and a waker,
    /// lists the user's task groups, publishes the last, and has the waker accept and finish one
    /// of its tasks.
    /// Usage: mono example/bin/Debug/net48/ClientExample.exe USER PASSWORD WAKER PASSWORD
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// args must hold at least four entries in this order: user name, user password, waker
        /// name, waker password. With fewer, the indexing throws before any login.
        /// </summary>
        public static int Main(string[] args)
        {
            HttpHelper http = HttpHelper.getInstance();
            EntityFacade facade = EntityFacade.getInstance();

            // Both logins run before either result is checked, so the waker login is attempted
            // even when the user login has failed.
            Result login = http.webLogin(args[0], args[1]);
            Result wakerLogin = http.wakerLogin(args[2], args[3]);
            Console.WriteLine("user login: " + login.returnResult + " " + login.returnMessage);
            Console.WriteLine("waker login: " + wakerLogin.returnResult + " " + wakerLogin.returnMessage);
            if (!login.returnResult || !wakerLogin.returnResult)
            {
                return 1;
            }
            // The casts rely on returnObject holding a User for the web login and an AdminUser for
            // the waker login, since Result types it only as object.
            User user = (User)login.returnObject;
            AdminUser waker = (AdminUser)wakerLogin.returnObject;
            Console.WriteLine("user " + user.LoginName + " (" + user.Id + "), money " + user.Money);
            Console.WriteLine("waker " + waker.LoginName + " (" + waker.Id + ")");

            TaskGroupList groups = facade.LoadTaskGroupList(user.Id);
            Console.WriteLine(groups.Count + " task groups:");
            foreach (TaskGroup g in groups)
            {
                Console.WriteLine("  " + g.Id + " " + g.Title + " status " + g.Status + " progress " + g.Progress);
            }
            // An empty list ends the run with 0, because there is no group to publish.
            if (groups.Count == 0)
            {
                return 0;
            }

            // Takes the element at Count - 1; with three groups that is groups[2].
            TaskGroup group = groups[groups.Count - 1];
            facade.Publish(group.Id);
            // The group is reloaded so the printed status is read after Publish rather than taken
            // from the copy listed before it.
            group = facade.LoadTaskGroupEntity(group.Id);
            Console.WriteLine("published " + group.Title + ": status " + group.Status + ", user money " + facade.LoadUserEntity(user.Id).Money);

            // Tasks are loaded by user id, so the loop keeps only tasks of the published group
            // with status 提交发布. The break stops at the first match, so at most one task is
            // accepted and finished.
            foreach (Task task in facade.LoadTaskList(user.Id))
            {
                if (task.GroupId == group.Id && task.Status == TaskStatusEnum.提交发布)
                {
                    facade.AcceptTask(task.Id, waker.Id);
                    // LoadTaskEntity is called again after each step so that each printed status
                    // is read fresh.
                    Console.WriteLine("accepted task " + task.Id + " (" + task.SiteName + "): " + facade.LoadTaskEntity(task.Id).Status);
                    facade.FinishTask(task.Id);
                    Console.WriteLine("finished task " + task.Id + ": " + facade.LoadTaskEntity(task.Id).Status);
                    break;
                }
            }
            // Reloaded once more so progress and Result are read after the accept and finish
            // steps, or just after publishing when no task matched.
            group = facade.LoadTaskGroupEntity(group.Id);
            Console.WriteLine("group " + group.Title + ": progress " + group.Progress + ", published " + group.Result);
            return 0;
        }
    }
}
