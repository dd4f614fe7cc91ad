// Stand-in for the maker's Seldavex.MvvmTools assembly (collections): only the members Settings.dll uses.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;

namespace Seldavex.MvvmTools.Collections.Interfaces
{
    /// <summary>
    /// A list that notifies its changes.
    /// </summary>
    public interface IObservableCollection<T> : IList<T>, INotifyCollectionChanged
    {
        int RemoveAll(Predicate<T> match);
    }
}

namespace Seldavex.MvvmTools.Collections
{
    using Seldavex.MvvmTools.Collections.Interfaces;

    public class ObservableCollection<T> : System.Collections.ObjectModel.ObservableCollection<T>, IObservableCollection<T>
    {
        public ObservableCollection()
        {
        }

        public ObservableCollection(IEnumerable<T> items)
            : base(items)
        {
        }

        public void AddRange(IEnumerable<T> items)
        {
            foreach (var item in items)
            {
                Add(item);
            }
        }

        /// <summary>
        /// Removes every item that matches; returns how many were removed.
        /// </summary>
        public int RemoveAll(Predicate<T> match)
        {
            var removed = this.Where(item => match(item)).ToList();
            removed.ForEach(item => Remove(item));
            return removed.Count;
        }

        /// <summary>
        /// Inserts the item before the first item with a greater key.
        /// </summary>
        public void AddSorted<TKey>(T item, Func<T, TKey> keySelector)
        {
            Insert(SortedIndex(keySelector(item), keySelector), item);
        }

        /// <summary>
        /// The index of the first item whose key is greater than <paramref name="key"/> (Count when none is).
        /// </summary>
        protected int SortedIndex<TKey>(TKey key, Func<T, TKey> keySelector)
        {
            var comparer = Comparer<TKey>.Default;
            var index = 0;
            while (index < Count && comparer.Compare(keySelector(this[index]), key) <= 0)
            {
                index++;
            }
            return index;
        }
    }

    /// <summary>
    /// Collection the suite changes from any thread; nothing here does, so it is a plain collection.
    /// </summary>
    public class AsyncObservableCollection<T> : ObservableCollection<T>
    {
    }

    /// <summary>
    /// Async collection that keeps its items in ascending order.
    /// </summary>
    public class AsyncOrderedObservableCollection<T> : AsyncObservableCollection<T>
    {
        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(SortedIndex(item, i => i), item);
        }
    }
}
