/*
 * Generic grouped collection for grouped lists: an `ObservableCollection` of items plus a `Key`
 * that identifies the group.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace GameTubePortable.Models
{
    public class GroupDataModel<K, T> : ObservableCollection<T>
    {
        public GroupDataModel()
        {
        }

        /// <summary>
        /// Items go straight into the inner `Items` list, so no per-item change events fire while
        /// the group is built. A null `items` makes the loop throw.
        /// </summary>
        public GroupDataModel(K key, IEnumerable<T> items)
        {
            Key = key;
            foreach (T item in items)
                Items.Add(item);
        }

        public K Key
        {
            get;
            set;
        }
    }
}
