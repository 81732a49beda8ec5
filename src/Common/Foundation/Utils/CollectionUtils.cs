using System.Collections;

namespace Torritix.Tuning.Common.Foundation.Utils
{
    public static class CollectionUtils
    {
        /// <summary>
        /// True when the collection is not null and holds at least one item.
        /// </summary>
        public static bool HasElement(ICollection aCollection)
        {
            return aCollection != null && aCollection.Count > 0;
        }
    }
}
