/*
 * Returns a new random Guid in its default 36-character hyphenated form.
 */
using System;

namespace dorvara.Common
{
    public class GUIDBuilder
    {
        public static string NewGuid()
        {
            return Guid.NewGuid().ToString();
        }
    }
}
