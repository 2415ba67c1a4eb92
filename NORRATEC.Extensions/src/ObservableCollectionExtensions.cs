using System;
using DynamicData.Binding;
using System.Collections.Generic;
using System.Linq;

namespace NORRATEC.Extensions
{
    public static class ObservableCollectionExtensions
    {
        /// <summary>
        /// Edits the collection in place so bound views get incremental remove, insert and move
        /// notifications rather than a reset.
        /// </summary>
        public static void Synchronize<T>(this IObservableCollection<T> observable, IEnumerable<T> newList)
        {
            if (observable == null)
            {
                throw new ArgumentNullException(nameof(observable));
            }

            if (newList == null)
            {
                throw new ArgumentNullException(nameof(newList));
            }

            // make a local copy of the new list to ensure we don't possibly evaluate it multiple times
            var synrchronizedList = newList as List<T> ?? newList.ToList();
            // Set lookup keeps the removal pass linear; duplicates in newList collapse here.
            var uniqueSet = new HashSet<T>(synrchronizedList);

            // first loop - remove any missing items
            for (var i = observable.Count - 1; i >= 0; i--)
            {
                var current = observable[i];
                if (!uniqueSet.Contains(current))
                {
                    observable.RemoveAt(i);
                }
            }

            // second loop: add/move new items
            for (var i = 0; i < synrchronizedList.Count; i++)
            {
                var item = synrchronizedList[i];
                // Skips items already in position, so an unchanged list raises no notifications.
                if (i < observable.Count && EqualityComparer<T>.Default.Equals(observable[i], item))
                {
                    continue;
                }

                // Search only the unplaced tail so copies already in position stay put.
                var oldIndex = -1;
                for (var j = i; j < observable.Count; j++)
                {
                    if (EqualityComparer<T>.Default.Equals(observable[j], item))
                    {
                        oldIndex = j;
                        break;
                    }
                }
                if (oldIndex < 0)
                {
                    observable.Insert(i, item);
                }
                else
                {
                    observable.Move(oldIndex, i);
                }
            }

            // third loop: drop surplus duplicate copies left past the end
            while (observable.Count > synrchronizedList.Count)
            {
                observable.RemoveAt(observable.Count - 1);
            }
        }
    }
}
