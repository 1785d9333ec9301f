/*
 * Provides two list wrappers. ReadOnlyList exposes a List<T> for reading only and passes every
 * call through to it. RestrictedList is a Collection<T> that accepts new items only while it holds
 * fewer than its fixed size.
 */
namespace SolvoZa
{
    using System;
    using System.Collections.Generic;
    using System.Collections;
    using System.Collections.ObjectModel;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Runtime.CompilerServices;
    using System.Windows.Forms;

    /// <summary>
    /// Keeps a reference to the list, not a copy, so later changes to the list show through. The
    /// indexer throws for out-of-range indices as List&lt;T&gt; does.
    /// </summary>
    public class ReadOnlyList<T> : IEnumerable<T>
    {
        // Constructors
        public ReadOnlyList(List<T> list)
        {
            if (list == null)
                throw new ArgumentNullException("list");

            // Initialize member variables
            items = list;
        }


        // Public properties

        public int Capacity
        {
            get
            {
                return items.Capacity;
            }
        }

        public int Count
        {
            get
            {
                return items.Count;
            }
        }

        public bool IsReadOnly
        {
            get
            {
                return true;
            }
        }

        public T this[int index]
        {
            get
            {
                return items[index];
            }
        }


        // Public methods

        public int IndexOf(T item)
        {
            return items.IndexOf(item);
        }

        public bool Contains(T item)
        {
            return items.Contains(item);
        }

        public void CopyTo(T[] array, int arrayIndex)
        {
            items.CopyTo(array, arrayIndex);
        }

        public IEnumerator<T> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return items.GetEnumerator();
        }


        // Private member variables

        private List<T> items;
    }

    public class RestrictedList<T> : Collection<T>
    {
        // Constructors

        public RestrictedList(int size)
        {
            // Initialize member variables
            _size = size;
        }


        // Public properties

        public int Size
        {
            get { return this._size; }
        }

        /// <summary>
        /// True while Count is below Size. InsertItem, which Add, Insert and AddRange all reach,
        /// ignores items without an error when this is false. Replacing an item by index is not
        /// limited.
        /// </summary>
        public bool CanAdd
        {
            get { return this.Count < this._size; }
        }


        // Public methods

        public void AddRange(IEnumerable<T> items)
        {
            // Adds in order until full and drops the rest without notice: with Size 3, adding five
            // items keeps the first three.
            foreach (T item in items)
            {
                this.Add(item);
            }
        }


        // Protected methods

        protected override void InsertItem(int index, T item)
        {
            // Check for room
            if (this.CanAdd)
                // Add item
                base.InsertItem(index, item);
        }


        // Private member variables

        private readonly int _size;
    }
}
