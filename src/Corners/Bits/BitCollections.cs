namespace Corners.Bits {
    using System;
    using System.Collections.Generic;

    /// <summary>
    /// Lends arrays of one length and takes them back, making a new one when none is free.
    /// </summary>
    internal class BitSetPool<T>
    {
        private readonly int size;
        private readonly Stack<T[]>free=new Stack<T[]>();

        public BitSetPool(int size)
        {
            this.size=size;
        }

        public T[] Rent()
        {
            lock(free)
            {
                return free.Count>0?free.Pop():new T[size];
            }
        }

        public void Return(T[] array)
        {
            lock(free)
            {
                free.Push(array);
            }
        }
    }

    /// <summary>
    /// A list in an array borrowed from a pool, grown when full; Dispose gives the array back.
    /// </summary>
    internal struct BitStore<T>:IDisposable
    {
        private readonly BitSetPool<T>pool;
        private T[] items;
        private int count;

        public BitStore(BitSetPool<T>pool)
        {
            this.pool=pool;
            items=pool.Rent();
            count=0;
        }

        public T this[int index]
        {
            get
            {
                return items[index];
            }
        }

        /// <summary>
        /// Adds an item.
        /// </summary>
        public void _1te(T item)
        {
            if(count==items.Length)
            {
                Array.Resize(ref items,items.Length*2);
            }
            items[count++]=item;
        }

        /// <summary>
        /// The index of an item, -1 when absent.
        /// </summary>
        public int _4te(T item)
        {
            return Array.IndexOf(items,item,0,count);
        }

        /// <summary>
        /// The number of items.
        /// </summary>
        public int _7te
        {
            get
            {
                return count;
            }
        }

        /// <summary>
        /// Clears the list.
        /// </summary>
        public void _2te()
        {
            count=0;
        }

        /// <summary>
        /// True when the list is empty.
        /// </summary>
        public bool _6te()
        {
            return count==0;
        }

        public void RemoveLast()
        {
            count--;
        }

        public void Dispose()
        {
            if(items!=null)
            {
                pool.Return(items);
                items=null;
            }
        }
    }

    /// <summary>
    /// A stack on a BitStore.
    /// </summary>
    internal struct BitWorkList<T>:IDisposable
    {
        private BitStore<T>store;

        public BitWorkList(BitSetPool<T>pool)
        {
            store=new BitStore<T>(pool);
        }

        /// <summary>
        /// Pushes an entry.
        /// </summary>
        public void _4ve(T item)
        {
            store._1te(item);
        }

        /// <summary>
        /// The top entry.
        /// </summary>
        public T _6ve()
        {
            return _7ve(0);
        }

        /// <summary>
        /// Pops the top entry.
        /// </summary>
        public void _5ve()
        {
            store.RemoveLast();
        }

        /// <summary>
        /// True when the stack is empty.
        /// </summary>
        public bool _8ve()
        {
            return store._6te();
        }

        /// <summary>
        /// The number of entries.
        /// </summary>
        public int _1we()
        {
            return store._7te;
        }

        /// <summary>
        /// The entry i places below the top; 0 is the top.
        /// </summary>
        public T _7ve(int i)
        {
            return store[store._7te-1-i];
        }

        /// <summary>
        /// The bottom entry.
        /// </summary>
        public T _3we()
        {
            return store[0];
        }

        public void Dispose()
        {
            store.Dispose();
        }
    }

    /// <summary>
    /// A list of moves read one after another.
    /// </summary>
    internal interface IMoveSequence<T>
    {
        int Count
        {
            get;
        }

        bool IsEmpty
        {
            get;
        }

        bool HasSingleMove
        {
            get;
        }

        bool TryGetNext(out T bits);

        void Reset();
    }
}
