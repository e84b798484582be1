// Stand-in for ObjectListView (namespace BrightIdeasSoftware), which no package registry serves:
// only the members the Web Server plug-in uses, written from its calls, on a plain ListView. The
// roots are rows; Expand inserts a row's children, one level deeper, below it; each cell shows its
// column's AspectName property of the row object, through AspectToStringConverter when one is set.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public class OLVColumn : ColumnHeader
    {
        private Func<object, string> m_AspectToStringConverter;
        private Func<object, object> m_ImageGetter;

        public string AspectName { get; set; }
        public bool FillsFreeSpace { get; set; }
        public bool IsEditable { get; set; }

        // Like the drawn cells of the real list, the rows already shown follow a getter set later.
        public Func<object, string> AspectToStringConverter
        {
            get { return m_AspectToStringConverter; }
            set { m_AspectToStringConverter = value; Refresh(); }
        }

        public Func<object, object> ImageGetter
        {
            get { return m_ImageGetter; }
            set { m_ImageGetter = value; Refresh(); }
        }

        private void Refresh()
        {
            TreeListView list = ListView as TreeListView;
            if (list != null)
            {
                foreach (ListViewItem item in list.Items)
                {
                    list.Fill(item);
                }
            }
        }

        internal string GetText(object rowObject)
        {
            object aspect = rowObject.GetType().GetProperty(AspectName).GetValue(rowObject, null);
            return AspectToStringConverter != null ? AspectToStringConverter(aspect) : Convert.ToString(aspect);
        }
    }

    public class TreeListView : ListView, ISupportInitialize
    {
        private readonly List<OLVColumn> m_AllColumns = new List<OLVColumn>();

        public List<OLVColumn> AllColumns
        {
            get { return m_AllColumns; }
        }

        public Func<object, bool> CanExpandGetter { get; set; }
        public Func<object, IEnumerable> ChildrenGetter { get; set; }
        public bool UseExplorerTheme { get; set; }
        public bool UseFiltering { get; set; }

        // Kept from the ListView: rows are drawn by the ListView itself and are not virtual.
        public new bool OwnerDraw { get; set; }
        public new bool VirtualMode { get; set; }

        public IEnumerable Roots
        {
            set
            {
                Items.Clear();
                foreach (object root in value)
                {
                    Items.Add(CreateItem(root, 0));
                }
            }
        }

        public object SelectedObject
        {
            get { return SelectedItems.Count > 0 ? SelectedItems[0].Tag : null; }
        }

        public void Expand(object model)
        {
            for (int i = 0; i < Items.Count; i++)
            {
                ListViewItem item = Items[i];
                if (item.Tag != model)
                {
                    continue;
                }
                // A row followed by a deeper one is already expanded.
                if (!CanExpandGetter(model) || (i + 1 < Items.Count && Items[i + 1].IndentCount > item.IndentCount))
                {
                    return;
                }
                int index = i + 1;
                foreach (object child in ChildrenGetter(model))
                {
                    Items.Insert(index++, CreateItem(child, item.IndentCount + 1));
                }
                return;
            }
        }

        private ListViewItem CreateItem(object model, int indent)
        {
            ListViewItem item = new ListViewItem();
            item.Tag = model;
            item.IndentCount = indent;
            Fill(item);
            return item;
        }

        internal void Fill(ListViewItem item)
        {
            for (int i = 0; i < Columns.Count; i++)
            {
                OLVColumn column = (OLVColumn)Columns[i];
                string text = column.GetText(item.Tag);
                if (i == 0)
                {
                    item.Text = text;
                    item.ImageKey = column.ImageGetter == null ? null : column.ImageGetter(item.Tag) as string;
                }
                else if (i < item.SubItems.Count)
                {
                    item.SubItems[i].Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
            }
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }
    }
}
