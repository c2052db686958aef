using System.Configuration;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Web;
using Xunit;

// one test at a time: the module initializer below must be done before any test runs, and Mono lets
// tests of other threads start while it runs
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace System.Runtime.CompilerServices
{
    [AttributeUsage(AttributeTargets.Method)]
    internal sealed class ModuleInitializerAttribute : Attribute
    {
    }
}

namespace CloudPublish.Tests
{
    /// <summary>
    /// System.Web, when first used in a process (the first HttpRequest built), puts its own configuration
    /// system in ConfigurationManager; outside a host that system does not read the test assembly's config
    /// (web/Web.config), so the database and server settings would vanish for every test after it.
    /// Before any test runs, this lets System.Web make that change and then puts the first system back.
    /// </summary>
    internal static class Setup
    {
        [ModuleInitializer]
        internal static void KeepTheTestConfiguration()
        {
            object system = typeof(ConfigurationManager).GetField("configSystem", BindingFlags.Static | BindingFlags.NonPublic).GetValue(null);
            RuntimeHelpers.RunClassConstructor(typeof(HttpRuntime).TypeHandle);
            typeof(ConfigurationManager).GetMethod("ChangeConfigurationSystem", BindingFlags.Static | BindingFlags.NonPublic).Invoke(null, new[] { system });
        }
    }
}
