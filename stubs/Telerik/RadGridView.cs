// 替身：Telerik RadGridView 的替身，用 DataGridView 显示绑定的列表，支持按列排序、恢复绑定顺序、
// 条件格式和单元格字体，只含 DownWeight 用到的成员。
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Telerik.WinControls.UI.Data;

namespace Telerik.WinControls.UI.Data
{
    public enum RadSortOrder
    {
        None,
        Ascending,
        Descending
    }
}

namespace Telerik.WinControls.UI
{
    public enum GridViewAutoSizeColumnsMode
    {
        None,
        Fill
    }

    public enum ConditionTypes
    {
        Equal
    }

    public delegate void GridViewCellEventHandler(object sender, GridViewCellEventArgs e);
    public delegate void CellFormattingEventHandler(object sender, CellFormattingEventArgs e);

    public class RadGridView : Panel
    {
        DataGridView grid = new DataGridView();
        object dataSource;

        public RadGridView()
        {
            grid.Dock = DockStyle.Fill;
            grid.CellDoubleClick += new DataGridViewCellEventHandler(grid_CellDoubleClick);
            grid.CellFormatting += new DataGridViewCellFormattingEventHandler(grid_CellFormatting);
            Controls.Add(grid);
            Columns = new GridViewColumnCollection(grid);
            MasterGridViewTemplate = new GridViewTemplate(grid);
            GridElement = new RadGridViewElement(grid);
        }

        public event GridViewCellEventHandler CellDoubleClick;
        public event CellFormattingEventHandler CellFormatting;

        public GridViewColumnCollection Columns { get; private set; }
        public GridViewTemplate MasterGridViewTemplate { get; private set; }
        public RadGridViewElement GridElement { get; private set; }
        /// <summary>
        /// 替身没有分组面板，只记下设置
        /// </summary>
        public bool ShowGroupPanel { get; set; }

        public bool ReadOnly
        {
            get { return grid.ReadOnly; }
            set { grid.ReadOnly = value; }
        }

        /// <summary>
        /// Unlike Telerik, whose Rows is a GridViewRowCollection, this stub returns the inner
        /// DataGridView's rows, so callers read values through Cells[i].Value.
        /// </summary>
        public DataGridViewRowCollection Rows
        {
            get { return grid.Rows; }
        }

        /// <summary>
        /// 绑定的列表：每项一行，各列显示其 FieldName 对应的属性值，行的 Tag 记下绑定顺序
        /// </summary>
        public object DataSource
        {
            get { return dataSource; }
            // Unlike Telerik, which can generate columns from the bound type, this stub fills only
            // the columns already added and fails with a null reference when an item lacks a
            // column's FieldName; values are copied once, so later changes to the list do not
            // show.
            set
            {
                dataSource = value;
                grid.Rows.Clear();
                if (value == null)
                {
                    return;
                }
                int index = 0;
                foreach (object item in (IEnumerable)value)
                {
                    PropertyDescriptorCollection props = TypeDescriptor.GetProperties(item);
                    object[] values = new object[grid.Columns.Count];
                    for (int i = 0; i < values.Length; i++)
                    {
                        values[i] = props[((GridViewTextBoxColumn)grid.Columns[i]).FieldName].GetValue(item);
                    }
                    grid.Rows[grid.Rows.Add(values)].Tag = index++;
                }
            }
        }

        private void grid_CellDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            if (CellDoubleClick != null)
            {
                CellDoubleClick(this, new GridViewCellEventArgs(e.RowIndex));
            }
        }

        private void grid_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Telerik passes the real cell element with all its style properties, but this stub
            // passes only a font, so a handler can change nothing else.
            CellFormattingEventArgs args = new CellFormattingEventArgs(e.CellStyle.Font ?? grid.Font);
            if (CellFormatting != null)
            {
                CellFormatting(this, args);
            }
            e.CellStyle.Font = args.CellElement.Font;
            if (e.RowIndex < 0)
            {
                return;
            }
            foreach (GridViewTextBoxColumn column in grid.Columns)
            {
                foreach (ConditionalFormattingObject obj in column.ConditionalFormattingObjectList)
                {
                    if (obj.IsMatch(grid.Rows[e.RowIndex].Cells[column.Index].Value))
                    {
                        if (obj.ApplyToRow)
                        {
                            e.CellStyle.ForeColor = obj.RowForeColor;
                        }
                        if (column.Index == e.ColumnIndex)
                        {
                            e.CellStyle.ForeColor = obj.CellForeColor;
                        }
                    }
                }
            }
        }
    }

    public class GridViewTextBoxColumn : DataGridViewTextBoxColumn
    {
        RadSortOrder sortOrder = RadSortOrder.None;

        public GridViewTextBoxColumn()
        {
            ConditionalFormattingObjectList = new List<ConditionalFormattingObject>();
        }

        /// <summary>
        /// 绑定对象中显示在此列的属性名
        /// </summary>
        public string FieldName { get; set; }
        public List<ConditionalFormattingObject> ConditionalFormattingObjectList { get; private set; }

        /// <summary>
        /// 设为升序或降序时按此列的值重排各行
        /// </summary>
        public RadSortOrder SortOrder
        {
            get { return sortOrder; }
            set
            {
                sortOrder = value;
                if (value != RadSortOrder.None && DataGridView != null)
                {
                    DataGridView.Sort(this, value == RadSortOrder.Ascending ? ListSortDirection.Ascending : ListSortDirection.Descending);
                }
            }
        }

        internal void ResetSortOrder()
        {
            sortOrder = RadSortOrder.None;
        }
    }

    public class GridViewColumnCollection
    {
        DataGridView grid;

        internal GridViewColumnCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        public GridViewTextBoxColumn this[string name]
        {
            get { return (GridViewTextBoxColumn)grid.Columns[name]; }
        }

        public void AddRange(params GridViewTextBoxColumn[] columns)
        {
            grid.Columns.AddRange(columns);
        }
    }

    public class GridViewTemplate
    {
        DataGridView grid;

        internal GridViewTemplate(DataGridView grid)
        {
            this.grid = grid;
            SortExpressions = new SortDescriptorCollection(grid);
        }

        public SortDescriptorCollection SortExpressions { get; private set; }
        /// <summary>
        /// 替身没有右键菜单，只记下设置
        /// </summary>
        public bool AllowCellContextMenu { get; set; }
        public bool AllowColumnHeaderContextMenu { get; set; }

        public bool ShowRowHeaderColumn
        {
            get { return grid.RowHeadersVisible; }
            set { grid.RowHeadersVisible = value; }
        }

        public bool AllowAddNewRow
        {
            get { return grid.AllowUserToAddRows; }
            set { grid.AllowUserToAddRows = value; }
        }

        public bool AllowRowResize
        {
            get { return grid.AllowUserToResizeRows; }
            set { grid.AllowUserToResizeRows = value; }
        }

        public GridViewAutoSizeColumnsMode AutoSizeColumnsMode
        {
            get { return grid.AutoSizeColumnsMode == DataGridViewAutoSizeColumnsMode.Fill ? GridViewAutoSizeColumnsMode.Fill : GridViewAutoSizeColumnsMode.None; }
            set { grid.AutoSizeColumnsMode = value == GridViewAutoSizeColumnsMode.Fill ? DataGridViewAutoSizeColumnsMode.Fill : DataGridViewAutoSizeColumnsMode.None; }
        }
    }

    public class SortDescriptorCollection : IComparer
    {
        DataGridView grid;

        internal SortDescriptorCollection(DataGridView grid)
        {
            this.grid = grid;
        }

        /// <summary>
        /// 取消排序：各行回到绑定顺序
        /// </summary>
        public void Clear()
        {
            foreach (GridViewTextBoxColumn column in grid.Columns)
            {
                column.ResetSortOrder();
            }
            if (grid.Rows.Count > 1)
            {
                grid.Sort(this);
            }
        }

        int IComparer.Compare(object x, object y)
        {
            return ((int)((DataGridViewRow)x).Tag).CompareTo((int)((DataGridViewRow)y).Tag);
        }
    }

    public class RadGridViewElement
    {
        DataGridView grid;

        internal RadGridViewElement(DataGridView grid)
        {
            this.grid = grid;
        }

        public void BeginUpdate()
        {
            grid.SuspendLayout();
        }

        public void EndUpdate()
        {
            grid.ResumeLayout();
            grid.Invalidate();
        }
    }

    public class ConditionalFormattingObject
    {
        ConditionTypes type;
        string value1;

        public ConditionalFormattingObject(string name, ConditionTypes type, string tvalue1, string tvalue2, bool applyToRow)
        {
            this.type = type;
            value1 = tvalue1;
            ApplyToRow = applyToRow;
        }

        public bool ApplyToRow { get; private set; }
        public Color RowForeColor { get; set; }
        public Color CellForeColor { get; set; }

        /// <summary>
        /// Only Equal is supported, as an exact match on the cell's text; the name and the second
        /// value given to the constructor are ignored.
        /// </summary>
        internal bool IsMatch(object value)
        {
            return type == ConditionTypes.Equal && Convert.ToString(value) == value1;
        }
    }

    public class GridViewCellEventArgs : EventArgs
    {
        public GridViewCellEventArgs(int rowIndex)
        {
            RowIndex = rowIndex;
        }

        public int RowIndex { get; private set; }
    }

    public class CellFormattingEventArgs : EventArgs
    {
        public CellFormattingEventArgs(Font font)
        {
            CellElement = new GridCellElement();
            CellElement.Font = font;
        }

        public GridCellElement CellElement { get; private set; }
    }

    public class GridCellElement
    {
        public Font Font { get; set; }
    }
}
