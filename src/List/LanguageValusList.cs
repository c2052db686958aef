/*
 * A concrete LanguageValus list type that adds nothing to its base.
 */
using CloudPublish.Base;

namespace CloudPublish.List
{
    public class LanguageValusList : LanguageValusListBase
    {
        public LanguageValusList()
        {
        }
    }
}
