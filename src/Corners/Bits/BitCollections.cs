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

        public void Add(T item)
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
        public int IndexOf(T item)
        {
            return Array.IndexOf(items,item,0,count);
        }

        public int Count
        {
            get
            {
                return count;
            }
        }

        public void Clear()
        {
            count=0;
        }

        public bool IsEmpty()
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

        public void Push(T item)
        {
            store.Add(item);
        }

        public T Peek()
        {
            return PeekAt(0);
        }

        public void Pop()
        {
            store.RemoveLast();
        }

        public bool IsEmpty()
        {
            return store.IsEmpty();
        }

        public int Count()
        {
            return store.Count;
        }

        /// <summary>
        /// The entry i places below the top; 0 is the top.
        /// </summary>
        public T PeekAt(int i)
        {
            return store[store.Count-1-i];
        }

        public T Bottom()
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
