using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace LanleVel.CatalogManager
{
    internal static class DataTableExt
    {
        public static IEnumerable<DataColumn> AsEnumerable(this DataColumnCollection source)
        { return source.Cast<DataColumn>(); }

        public static IEnumerable<DataColumn> GetColumns(this DataTable source)
        { return source.Columns.AsEnumerable(); }

        // CopyToDataTable that gives an empty table of the schema's columns when no row is left
        public static DataTable CopyToDataTable(this IEnumerable<DataRow> source, DataTable schema)
        {
            DataTable table = schema.Clone();
            source.CopyToDataTable(table, LoadOption.OverwriteChanges);
            return table;
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.AggressiveInlining)]
        public static void SetColumnsOrder(this DataTable dtbl, params string[] columnNames)
        {
            // this list is for knowing how much columns
            // will there be after ordering them
            List<string> l = columnNames.ToList();

            foreach (var col in columnNames)
            {
                // if the column doesn't exist
                // we are also trying to avoid removing the
                // column if it was in the previous list
                if (!dtbl.Columns.Contains(col)) l.Remove(col);
            }
            foreach (var csName in l)
            {
                // setting the order of the column
                dtbl.Columns[csName].SetOrdinal(l.IndexOf(csName));
            }
        }
    }
}
