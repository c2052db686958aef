using System.Data.SqlClient;
using Framework.Configuration;

using CloudPublish;

namespace Dorvara.Facade
{
    /// <summary>
    /// Declares no members, so derived facades inherit nothing from it.
    /// </summary>
    public class FacadeBase
    {
    }
}
