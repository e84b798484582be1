/*
 * Sorts a list view's rows by the column header the user clicks. Each click installs a new
 * comparer for that column, and the comparer orders rows by plain ascending string comparison of
 * that column's text.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Collections;

namespace WELLAVIO.UtilsGUI
{
    public class SortableListView : ListView
    {
        public SortableListView()
        {
            ColumnClick += new ColumnClickEventHandler(SortableListView_ColumnClick);
        }

        private void SortableListView_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Setting ListViewItemSorter makes the ListView sort again at once, so clicking the
            // same column twice gives the same ascending order.
            ListViewItemSorter = new ListViewItemComparer(e.Column);
        }

        private class ListViewItemComparer : IComparer
        {
            private int m_Column;

            public ListViewItemComparer()
            {
                m_Column = 0;
            }

            public ListViewItemComparer(int column)
            {
                m_Column = column;
            }

            public int Compare(Object x, Object y)
            {
                return String.Compare(((ListViewItem)x).SubItems[m_Column].Text,
                    ((ListViewItem)y).SubItems[m_Column].Text);
            }
        }
    }
}
