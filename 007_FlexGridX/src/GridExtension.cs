using System;
using System.Collections.Generic;
using C1.Win.C1FlexGrid;

namespace FlexGridX
{
    /// <summary>
    /// Enhancements and helpers for c1FlexgridBase
    /// </summary>
    public static class GridExtension
    {
        #region Other Extension Methods

        /// <summary>
        /// Performs aggregation on collection of rows or columns
        /// </summary>
        /// <param name="source"></param>
        /// <param name="func"></param>
        /// <returns></returns>
        public static RowCol Aggregate(this RowColCollection source, Func<RowCol, RowCol, RowCol> func)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (func == null)
            {
                throw new ArgumentNullException("Accumulator function is null");
            }
            if (source.Count == 0)
            {
                throw new InvalidOperationException("No Element found");
            }

            RowCol value = null;
            foreach (RowCol item in source)
            {
                value = item;
                break;
            }

            bool skipped = false;
            foreach (RowCol item in source)
            {
                if (!skipped)
                {
                    skipped = true;
                    continue;
                }
                value = func(value, item);
            }
            return value;
        }


        /// <summary>
        /// Determines whether all rows or columns in a sequence satisfy a condition.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static bool All(this RowColCollection source, Func<RowCol, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            foreach (RowCol value in source)
            {
                if (!predicate(value))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Determines whether there are any rows or columns in the source collection of rows or columns.
        /// </summary>
        /// <param name="source"></param>
        /// <returns></returns>
        public static bool Any(this RowColCollection source)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }

            foreach (RowCol item in source)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Determines whether any rows or columns in a sequence satisfy a condition.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static bool AnyWhere(this RowColCollection source, Func<RowCol, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            foreach (RowCol item in source)
            {
                if (predicate(item))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Determines whether a row or column is in row or column collection.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="element"></param>
        /// <returns></returns>
        public static bool Contains(this RowColCollection source, RowCol element)
        {
            foreach (RowCol item in source)
            {
                if (item == element)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the Row or Column in collection of rows or columns that satisfy a condition
        /// </summary>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static RowCol FirstOrDefault(this RowColCollection source, Func<RowCol, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            foreach (RowCol item in source)
            {
                if (predicate(item))
                {
                    return item;
                }
            }
            return null;
        }

        /// <summary>
        /// Returns the last element of a collection of rows or columns that satisfies a condition.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static RowCol LastOrDefault(this RowColCollection source, Func<RowCol, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            RowCol value = null;
            foreach (RowCol item in source)
            {
                if (predicate(item))
                {
                    value = item;
                }
            }
            return value;
        }


        /// <summary>
        /// Filters rows or columns based on a predicate
        /// </summary>
        /// <param name="source"></param>
        /// <param name="predicate"></param>
        /// <returns></returns>
        public static IEnumerable<RowCol> Where(this RowColCollection source, Func<RowCol, bool> predicate)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            foreach (RowCol item in source)
            {
                if (predicate(item))
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Performs an action on each rows or columns in a collection.
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEach(this RowColCollection source, Action<RowCol> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("RowColCollection is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }

            foreach (RowCol item in source)
            {
                action(item);
            }
        }
        #endregion

        #region For Cells

        /// <summary>
        /// Performs an action on each cell in grid
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachCell(this C1FlexGrid source, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }

            for (int i = 0; i < source.Rows.Count; i++)
            {
                for (int j = 0; j < source.Cols.Count; j++)
                {
                    action(i, j);
                }
            }
        }

        /// <summary>
        /// Performs an action on each cell based on predicate provided
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachCellWhere(this C1FlexGrid source, Func<int, int, bool> predicate, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            for (int i = 0; i < source.Rows.Count; i++)
            {
                for (int j = 0; j < source.Cols.Count; j++)
                {
                    if (predicate(i, j))
                    {
                        action(i, j);
                    }
                }
            }
        }

        /// <summary>
        /// Performs an action on each cell in normal grid area 
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachNormalCell(this C1FlexGrid source, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }

            for (int i = source.Rows.Fixed +source.Rows.Frozen; i < source.Rows.Count; i++)
            {
                for (int j = source.Cols.Fixed+source.Cols.Frozen; j < source.Cols.Count; j++)
                {
                    action(i, j);
                }
            }
        }

        /// <summary>
        /// Performs an action on each cell in normal grid area based on predicate provided
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachNormalCellWhere(this C1FlexGrid source, Func<int, int, bool> predicate, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            for (int i = source.Rows.Fixed + source.Rows.Frozen; i < source.Rows.Count; i++)
            {
                for (int j = source.Cols.Fixed + source.Cols.Frozen; j < source.Cols.Count; j++)
                {
                    if (predicate(i, j))
                    {
                        action(i, j);
                    }
                }
            }
        }

        /// <summary>
        /// Performs an action on each cell header is column header area
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachColumnHeader(this C1FlexGrid source, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }

            if (source.Rows.Fixed != 1)
            {
                throw new ArgumentNullException("Fixed Rows count is not 1");
            }

            for (int j = source.Cols.Fixed; j < source.Cols.Count; j++)
            {
                action(0, j);
            }
        }

        /// <summary>
        /// Performs an action on each cell header is column header area based on predicate provided
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachColumnHeaderWhere(this C1FlexGrid source, Func<int, int, bool> predicate, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            if (source.Rows.Fixed != 1)
            {
                throw new ArgumentNullException("Fixed Rows count is not 1");
            }

            for (int j = source.Cols.Fixed; j < source.Cols.Count; j++)
            {
                if (predicate(0, j))
                {
                    action(0, j);
                }
            }
        }

        /// <summary>
        /// Performs an action on each cell header is row header area
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachRowHeader(this C1FlexGrid source, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }

            if (source.Cols.Fixed != 1)
            {
                throw new ArgumentNullException("Fixed Cols count is not 1");
            }

            for (int i = source.Rows.Fixed; i < source.Rows.Count; i++)
            {
                action(i, 0);
            }
        }

        /// <summary>
        /// Performs an action on each cell header is Row header area based on predicate provided
        /// </summary>
        /// <param name="source"></param>
        /// <param name="action"></param>
        public static void ForEachRowHeaderWhere(this C1FlexGrid source, Func<int, int, bool> predicate, Action<int, int> action)
        {
            if (source == null)
            {
                throw new ArgumentNullException("C1FlexGrid is null");
            }
            if (action == null)
            {
                throw new ArgumentNullException("Provided action is null");
            }
            if (predicate == null)
            {
                throw new ArgumentNullException("Provided predicate is null");
            }

            if (source.Cols.Fixed != 1)
            {
                throw new ArgumentNullException("Fixed Cols count is not 1");
            }

            for (int i = source.Rows.Fixed; i < source.Rows.Count; i++)
            {
                if (predicate(i, 0))
                {
                    action(i, 0);
                }
            }
        }
        #endregion
    }
}
