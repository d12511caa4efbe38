using System;
using System.Data;

namespace VelleLio.Common.Tests
{
    /// <summary>
    /// Builds data rows as the database returns them: pairs of column name and value, where a
    /// Type stands for a DBNull in a column of that type.
    /// </summary>
    static class Rows
    {
        public static DataTable Table(params object[] pairs)
        {
            DataTable table = new DataTable();
            for (int i = 0; i < pairs.Length; i += 2)
                table.Columns.Add((string)pairs[i], pairs[i + 1] as Type ?? pairs[i + 1].GetType());
            return Add(table, pairs);
        }

        public static DataRow Row(params object[] pairs)
        {
            return Table(pairs).Rows[0];
        }

        /// <summary>
        /// Adds a row that copies the table's first row but for the columns named in the pairs.
        /// </summary>
        public static DataTable Add(DataTable table, params object[] pairs)
        {
            DataRow row = table.NewRow();
            if (table.Rows.Count > 0) row.ItemArray = table.Rows[0].ItemArray;
            for (int i = 0; i < pairs.Length; i += 2)
                row[(string)pairs[i]] = pairs[i + 1] is Type ? DBNull.Value : pairs[i + 1];
            table.Rows.Add(row);
            return table;
        }
    }
}
