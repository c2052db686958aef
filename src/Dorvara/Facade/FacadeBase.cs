/*
 * Declares an empty public class with no members or behaviour.
 */
using System.Data.SqlClient;

using CloudPublish;

namespace Dorvara.Facade
{
    public class FacadeBase
    {
    }
}
