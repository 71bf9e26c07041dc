/*
 * An observable collection tagged with a read-only key, filled once from the given items.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace lormevex.TalnoRen.Domain.Models
{
    public class Grouping<K, T> : ObservableCollection<T>
    {
        public K Key { get; private set; }

        public Grouping(K key, IEnumerable<T> items)
        {
            Key = key;
            // Adds through Items, which raises no CollectionChanged; null items throws
            // NullReferenceException.
            foreach (var item in items)
                this.Items.Add(item);
        }
   }
}
