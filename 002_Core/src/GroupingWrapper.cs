/*
 * A list of items tagged with a group key, so it can serve as one grouped section.
 */
using System.Collections.Generic;

namespace Core
{
    public class GroupingWrapper<K, T> : List<T>
    {
        public K Key { get; private set; }
        public GroupingWrapper(K key, IEnumerable<T> items) : base(items) { Key = key; }
    }
}
