using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace FlexGridX
{
    /// <summary>
    /// Represents a variable size first in-last out (LIFO) collection on instances of the same specified generic object.
    /// </summary>
    /// <typeparam name="T">type of each item in stack</typeparam>
    [System.Diagnostics.DebuggerDisplay("Count = {Count}")]
    [System.Runtime.InteropServices.ComVisible(false)]
    public class LeakingStack<T> : IEnumerable<T>, IEnumerable, IDisposable
    {
        private List<T> _list;
        private int _capacity = int.MaxValue;
        private int _count = 0;

        public bool _turnOnoff { get; set; }

        /// <summary>
        /// Gets Capacity of Stack
        /// </summary>
        public int Capacity
        {
            get { return _capacity; }
            internal set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException();
                }
                _capacity = value;
                RefreshStack();
            }
        }

        /// <summary>
        /// Gets number of element in stack
        /// </summary>
        public int Count
        {
            get { return _count; }
        }

        /// <summary>
        /// Gets if stack is empty.
        /// </summary>
        public bool IsEmpty
        {
            get { return _count == 0; }
        }

        /// <summary>
        /// Initializes a new instance of the System.Collections.Generic.Stack<T> class that is empty and has the default initial capacity.
        /// </summary>
        public LeakingStack()
        { _list = new List<T>(); }

        /// <summary>
        /// Initializes a new instance of the System.Collections.Generic.Stack<T> class that is empty and has the specified initial capacity or the default initial capacity, whichever is greater.
        /// </summary>
        /// <param name="capacity">capacity of Stack</param>
        public LeakingStack(int capacity)
        {
            _list = new List<T>();
            Capacity = capacity;
        }

        /// <summary>
        /// Returns an enumerator for the System.Collections.Generic.Stack<T>.
        /// </summary>
        /// <returns></returns>
        public IEnumerator GetEnumerator()
        {
            return _list.Take(_count).GetEnumerator();
        }

        IEnumerator<T> IEnumerable<T>.GetEnumerator()
        {
            return _list.Take(_count).GetEnumerator();
        }

        public void setUndoRedoTurnOnOff(bool swtch)
        {
            _turnOnoff = swtch;
        }
        /// <summary>
        /// Inserts an object at the top of the System.Collections.Generic.Stack<T>.
        /// </summary>
        /// <param name="item">item to put in stack</param>
        public void Push(T item)
        {
            if (_turnOnoff)
                return;
            if (_count > 0 && _count == _capacity)
            {
                _list.RemoveAt(0);
                _count--;
            }
            _list.Insert(_count, item);
            _count++;
        }

        /// <summary>
        /// Removes and returns the object at the top of the System.Collections.Generic.Stack<T>.
        /// </summary>
        /// <returns>item at end of stack</returns>
        public T Pop()
        {
            T tableOperation;
            tableOperation = default(T);
            if (_count > 0)
            {
                tableOperation = _list[--_count];
                _list[_count] = default(T); // For GC
            }
            else throw new InvalidOperationException("The stack is empty");

            return tableOperation;
        }

        /// <summary>
        /// Returns the object at the top of the System.Collections.Generic.Stack<T> without removing it.
        /// </summary>
        /// <returns>item at end of stack</returns>
        public T Peek()
        {
            T tableOperation;
            tableOperation = default(T);
            if (_count > 0)
            {
                tableOperation = _list[_count - 1];
            }
            else throw new InvalidOperationException("The stack is empty");

            return tableOperation;
        }

        /// <summary>
        ///  Removes all objects from the System.Collections.Generic.Stack<T>.
        /// </summary>
        public void Clear()
        {
            _list.Clear(); _count = 0;
        }

        /// <summary>
        /// Releases all the resources used by this object
        /// </summary>
        public void Dispose()
        {_list.GetEnumerator().Dispose();        }

        /// <summary>
        /// Method to remove unused items from stack
        /// </summary>
        /// <param name="item"></param>
        /// <returns></returns>
        public void RemoveListObject(T item)
        {
            if (_list.Remove(item))
                _count--;
        }

        /// <summary>
        /// Refreshes Stack
        /// </summary>
        private void RefreshStack()
        {
            while (_count > Capacity)
            {
                _list.RemoveAt(0);
                _count--;
            }
        }
    }
}
