/*
 * Extends List<T> with + and - operators that return MyList<T> results.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace MyCmn
{
    [Serializable]
    public class MyList<T> : List<T>
    {
        public MyList() { }
        public MyList(IEnumerable<T> list) : base(list) { }
        /// <summary>
        /// Concatenates both lists in order into a new list, treating a null side as empty.
        /// </summary>
        public static MyList<T> operator +(MyList<T> ListOne, List<T> ListTwo)
        {
            MyList<T> Result = new MyList<T>();

            if (ListOne != null)
            {
                Result.AddRange(ListOne);
            }

            if (ListTwo != null)
            {
                Result.AddRange(ListTwo);
            }
            return Result;
        }


        /// <summary>
        /// A null right side returns ListOne itself; otherwise the result of ValueProc.Minus is
        /// wrapped in a new MyList.
        /// </summary>
        public static MyList<T> operator -(MyList<T> ListOne, List<T> ListTwo)
        {
            if (ListTwo == null)
            {
                return ListOne;
            }

            return new MyList<T>(ValueProc.Minus(ListOne, ListTwo));
        }
    }
}
