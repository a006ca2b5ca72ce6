// Stand-in for Android's Cursor and MatrixCursor (no Android here): a content provider's rows.
using System.Collections.Generic;
using Android.Runtime;

namespace Android.Database
{
    public interface ICursor : IJavaObject
    {
        int Count { get; }
        string[] GetColumnNames();
        bool MoveToNext();
        string GetString(int columnIndex);
    }

    public partial class MatrixCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columnNames;
        readonly List<Java.Lang.Object[]> rows = new List<Java.Lang.Object[]>();
        int position = -1;

        public MatrixCursor(string[] columnNames) { this.columnNames = columnNames; }

        public void AddRow(Java.Lang.Object[] columnValues) { rows.Add(columnValues); }

        public int Count { get { return rows.Count; } }

        public string[] GetColumnNames() { return columnNames; }

        public bool MoveToNext() { return ++position < rows.Count; }

        public string GetString(int columnIndex)
        {
            Java.Lang.Object value = rows[position][columnIndex];
            return value == null ? null : value.ToString();
        }
    }
}
