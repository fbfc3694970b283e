// Stand-in for the BrightIdeasSoftware ObjectListView control (assembly ObjectListView), which the package
// registry does not serve. It has only the members the printer's forms use: a ListView whose rows are model
// objects shown through each column's AspectGetter or AspectName, with selection, check boxes, a model
// filter, sorting and a right-click event. Look-only members are plain properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    public delegate object AspectGetterDelegate(object rowObject);

    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    public class CellRightClickEventArgs : EventArgs
    {
        public Point Location { get; set; }
    }

    public class OLVColumn : ColumnHeader
    {
        public OLVColumn()
        {
        }

        public OLVColumn(string title, string aspectName)
        {
            Text = title;
            AspectName = aspectName;
        }

        public string AspectName { get; set; }
        public AspectGetterDelegate AspectGetter { get; set; }
        public bool Sortable { get; set; } = true;
        public bool Searchable { get; set; } = true;
        public bool UseFiltering { get; set; } = true;
        public bool Hideable { get; set; } = true;
        public bool IsVisible { get; set; } = true;

        // The getter wins over the name; a name is a public property of the model.
        public object GetValue(object rowObject)
        {
            if (AspectGetter != null) return AspectGetter(rowObject);
            return AspectName == null ? null : rowObject.GetType().GetProperty(AspectName)?.GetValue(rowObject);
        }

        public string GetStringValue(object rowObject)
        {
            return GetValue(rowObject)?.ToString() ?? "";
        }
    }

    public class TextMatchFilter : IModelFilter
    {
        private ObjectListView listView;
        private string[] texts;

        // Keeps a model when any visible, searchable column's text contains any of the texts, ignoring case.
        // Empty texts are dropped, and with none left every model is kept.
        public static TextMatchFilter Contains(ObjectListView olv, params string[] texts)
        {
            return new TextMatchFilter { listView = olv, texts = texts.Where(t => !string.IsNullOrEmpty(t)).ToArray() };
        }

        public bool Filter(object modelObject)
        {
            return texts.Length == 0 || listView.Columns.Cast<OLVColumn>().Where(c => c.IsVisible && c.Searchable)
                .Any(c => texts.Any(t => c.GetStringValue(modelObject).IndexOf(t, StringComparison.InvariantCultureIgnoreCase) >= 0));
        }
    }

    public class ObjectListView : ListView, ISupportInitialize
    {
        private List<object> objects = new List<object>();
        private IModelFilter modelFilter;

        public event EventHandler<CellRightClickEventArgs> CellRightClick;

        public List<OLVColumn> AllColumns { get; } = new List<OLVColumn>();
        public OLVColumn SelectedColumn { get; set; }
        public OLVColumn PrimarySortColumn { get; set; }
        public SortOrder PrimarySortOrder { get; set; }
        public bool UseFiltering { get; set; }
        public bool IsSearchOnSortColumn { get; set; }
        public bool TintSortColumn { get; set; }
        public bool UseCustomSelectionColors { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public string EmptyListMsg { get; set; }

        // Applied only while UseFiltering is on.
        public IModelFilter ModelFilter
        {
            get { return modelFilter; }
            set { modelFilter = value; BuildList(true); }
        }

        public object SelectedObject => SelectedItems.Count > 0 ? SelectedItems[0].Tag : null;

        public IList CheckedObjects => CheckedItems.Cast<ListViewItem>().Select(i => i.Tag).ToList();

        // Copies the collection, so the same list may be passed again after it changed; null clears.
        public void SetObjects(IEnumerable collection)
        {
            objects = collection == null ? new List<object>() : collection.Cast<object>().ToList();
            BuildList(false);
        }

        public void ClearObjects() => SetObjects(null);

        public int GetItemCount() => Items.Count;

        public void CheckAll() => SetChecked(true);

        public void UncheckAll() => SetChecked(false);

        public new void Sort() => BuildList(true);

        // Shows the columns of AllColumns that are IsVisible, in their order, and rebuilds the rows for them.
        public void RebuildColumns()
        {
            Columns.Clear();
            Columns.AddRange(AllColumns.Where(c => c.IsVisible).ToArray());
            BuildList(true);
        }

        public void BeginInit()
        {
        }

        public void EndInit()
        {
        }

        private void SetChecked(bool value)
        {
            foreach (ListViewItem item in Items) item.Checked = value;
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            var column = (OLVColumn)Columns[e.Column];
            if (!column.Sortable) return;
            PrimarySortOrder = column == PrimarySortColumn && PrimarySortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            PrimarySortColumn = column;
            Sort();
        }

        // Selects the row under the mouse first, so handlers can read SelectedObject.
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);
            if (e.Button != MouseButtons.Right) return;
            ListViewItem item = GetItemAt(e.X, e.Y);
            if (item != null)
            {
                SelectedItems.Clear();
                item.Selected = true;
            }
            CellRightClick?.Invoke(this, new CellRightClickEventArgs { Location = e.Location });
        }

        // One row per model that passes the filter, in sort order; keepState keeps the selection and ticks.
        private void BuildList(bool keepState)
        {
            object selected = keepState ? SelectedObject : null;
            IList ticked = keepState ? CheckedObjects : new object[0];
            IEnumerable<object> shown = objects;
            if (UseFiltering && modelFilter != null) shown = shown.Where(modelFilter.Filter);
            if (PrimarySortColumn != null && PrimarySortOrder == SortOrder.Ascending) shown = shown.OrderBy(PrimarySortColumn.GetValue);
            if (PrimarySortColumn != null && PrimarySortOrder == SortOrder.Descending) shown = shown.OrderByDescending(PrimarySortColumn.GetValue);
            List<OLVColumn> columns = Columns.Cast<OLVColumn>().ToList();
            BeginUpdate();
            Items.Clear();
            foreach (object model in shown)
            {
                var item = new ListViewItem(columns.Select(c => c.GetStringValue(model)).DefaultIfEmpty("").ToArray()) { Tag = model, Checked = ticked.Contains(model) };
                Items.Add(item);
                if (model == selected) item.Selected = true;
            }
            EndUpdate();
        }
    }
}
