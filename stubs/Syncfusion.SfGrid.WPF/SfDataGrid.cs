// Stand-in for the Syncfusion SfDataGrid (not served here): a plain WPF DataGrid with the members
// SidusisCoverage calls.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Markup;
using Syncfusion.Data;

[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Grid")]
[assembly: XmlnsDefinition("http://schemas.syncfusion.com/wpf", "Syncfusion.UI.Xaml.Controls.DataPager")]

namespace Syncfusion.UI.Xaml.Grid
{
    public class SfDataGrid : DataGrid
    {
        public SfDataGrid()
        {
            IsReadOnly = true;
            CanUserAddRows = false;
        }

        public bool AllowEditing { get => !IsReadOnly; set => IsReadOnly = !value; }

        /// <summary>The rows on show, as records.</summary>
        public CollectionViewAdv View => new CollectionViewAdv(Items.Cast<object>(), CurrentItem);

        public event EventHandler<CurrentCellDropDownSelectionChangedEventArgs> CurrentCellDropDownSelectionChanged;
        public event EventHandler<CurrentCellEndEditEventArgs> CurrentCellEndEdit;

        public void SelectAll(bool canFocus) => SelectAll();

        /// <summary>
        /// exceptCurrentRow is ignored and every row is unselected, unlike Syncfusion, where true
        /// keeps the current row selected.
        /// </summary>
        public void ClearSelections(bool exceptCurrentRow) => UnselectAll();

        /// <summary>
        /// The grid's events are raised once the cell's binding has written the edited value to the
        /// row: the DataGrid writes it after this method, so they wait for the dispatcher.
        /// </summary>
        protected override void OnCellEditEnding(DataGridCellEditEndingEventArgs e)
        {
            base.OnCellEditEnding(e);
            var index = new RowColumnIndex { RowIndex = Items.IndexOf(e.Row.Item), ColumnIndex = Columns.IndexOf(e.Column) };
            bool dropDown = e.EditingElement is ComboBox;
            Dispatcher.BeginInvoke(() =>
            {
                // Raised only once a drop-down cell's edit ends and its value is written, unlike
                // Syncfusion, which raises it as the selection in the drop-down changes.
                if (dropDown)
                    CurrentCellDropDownSelectionChanged?.Invoke(this, new CurrentCellDropDownSelectionChangedEventArgs { RowColumnIndex = index });
                CurrentCellEndEdit?.Invoke(this, new CurrentCellEndEditEventArgs { RowColumnIndex = index });
            });
        }
    }

    public struct RowColumnIndex
    {
        public int RowIndex { get; set; }
        public int ColumnIndex { get; set; }
    }

    public class CurrentCellDropDownSelectionChangedEventArgs : EventArgs
    {
        public RowColumnIndex RowColumnIndex { get; set; }
    }

    public class CurrentCellEndEditEventArgs : EventArgs
    {
        public RowColumnIndex RowColumnIndex { get; set; }
    }

    public class GridTextColumn : DataGridTextColumn
    {
        private string mappingName;
        public string MappingName { get => mappingName; set { mappingName = value; Binding = new Binding(value); } }
        public string HeaderText { get => Header as string; set => Header = value; }
        public bool AllowEditing { get => !IsReadOnly; set => IsReadOnly = !value; }
    }

    public class GridCheckBoxColumn : DataGridCheckBoxColumn
    {
        private string mappingName;
        public string MappingName { get => mappingName; set { mappingName = value; Binding = new Binding(value); } }
        public string HeaderText { get => Header as string; set => Header = value; }
        public bool AllowEditing { get => !IsReadOnly; set => IsReadOnly = !value; }
    }

    public class GridComboBoxColumn : DataGridComboBoxColumn
    {
        private string mappingName;
        public string MappingName { get => mappingName; set { mappingName = value; SelectedValueBinding = new Binding(value); } }
        public string HeaderText { get => Header as string; set => Header = value; }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem) => WithItems(base.GenerateElement(cell, dataItem));

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem) => WithItems(base.GenerateEditingElement(cell, dataItem));

        /// <summary>
        /// A column is not in the visual tree, so a binding of its ItemsSource (such as one with
        /// ElementName) is applied to the drop-down of the cell, which is.
        /// </summary>
        private FrameworkElement WithItems(FrameworkElement element)
        {
            var binding = BindingOperations.GetBindingBase(this, ItemsSourceProperty);
            if (binding != null && element is ComboBox comboBox)
                comboBox.SetBinding(ItemsControl.ItemsSourceProperty, binding);
            return element;
        }
    }

    public class GridTemplateColumn : DataGridTemplateColumn
    {
        public string HeaderText { get => Header as string; set => Header = value; }
    }
}

namespace Syncfusion.Data
{
    /// <summary>One row of the grid's view.</summary>
    public class NodeEntry
    {
        public virtual bool IsRecords => false;
    }

    public class RecordEntry : NodeEntry
    {
        public RecordEntry(object data) => Data = data;
        public object Data { get; }
        public override bool IsRecords => true;
    }

    public class Group
    {
        public IList<NodeEntry> DisplayElements { get; internal set; }
    }

    /// <summary>The grid's rows as records; the stand-in does not group.</summary>
    public class CollectionViewAdv
    {
        public CollectionViewAdv(IEnumerable<object> items, object currentItem)
        {
            Records = items.Select(o => new RecordEntry(o)).ToList();
            TopLevelGroup = new Group { DisplayElements = Records.Cast<NodeEntry>().ToList() };
            CurrentItem = currentItem;
        }

        /// <summary>
        /// Every read of View creates a new, empty collection, so adding a description here groups
        /// nothing, unlike Syncfusion's SfDataGrid, which groups its rows by it.
        /// </summary>
        public ObservableCollection<GroupDescription> GroupDescriptions { get; } = new ObservableCollection<GroupDescription>();
        public Group TopLevelGroup { get; }
        public IList<RecordEntry> Records { get; }
        public object CurrentItem { get; }
    }
}
