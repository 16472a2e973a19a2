using System;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using Siemens.Automation.Basics;
using Siemens.Automation.Basics.DataBinding;
using Siemens.Automation.ObjectFrame;
using Siemens.Welrator.Hmi.WinCCIDB.Common;

namespace Siemens.Welrator.Hmi.WinCCIDB.CommonControls.Views
{
    /// <summary>
    /// A grid of a data source's columns (name, data type) under its captions. Picking a row maps the
    /// connection to that column; the last row takes the name of a column that is not there yet.
    /// </summary>
    public class ColumnBrowser : UserControl
    {
        private readonly IPropertyAdapter m_ColumnNameAdap;
        private readonly IPropertyAdapter m_DataTypeAdap;
        private readonly string[] m_DataTypes;
        private readonly DataGridView m_Grid = new DataGridView
        {
            Dock = DockStyle.Fill,
            AllowUserToAddRows = false,
            AllowUserToDeleteRows = false,
            RowHeadersVisible = false,
            SelectionMode = DataGridViewSelectionMode.FullRowSelect,
            MultiSelect = false,
            AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill
        };

        public ColumnBrowser(DataTable columns, ICoreObject coreObject, IWorkingContext workingContext,
            IPropertyAdapter columnNameAdap, IPropertyAdapter dataTypeAdap, IPropertyAdapter tableNameAdap, string[] dataTypes)
        {
            m_ColumnNameAdap = columnNameAdap;
            m_DataTypeAdap = dataTypeAdap;
            m_DataTypes = dataTypes;
            Dock = DockStyle.Fill;
            Controls.Add(m_Grid);
            m_Grid.CellClick += (sender, e) =>
            {
                if (e.RowIndex >= 0 && !IsNewColumnRow(e.RowIndex))
                {
                    MapColumn(m_Grid.Rows[e.RowIndex].Cells[0].Value);
                }
            };
            m_Grid.CellEndEdit += (sender, e) =>
            {
                string typed = Convert.ToString(m_Grid.Rows[e.RowIndex].Cells[0].Value);
                if (typed.Trim().Length > 0 && typed != Resources.COM_AddNewColumnResX)
                {
                    MapColumn(typed.Trim());
                }
            };
            UpdateGrid(columns);
        }

        public void UpdateGrid(DataTable columns)
        {
            m_Grid.Rows.Clear();
            m_Grid.Columns.Clear();
            foreach (DataColumn column in columns.Columns)
            {
                m_Grid.Columns.Add(column.ColumnName, new MultiLanguageString(column.Caption, "Siemens.Welrator.Hmi.WinCCIDB.Common", "Siemens.Welrator.Hmi.WinCCIDB.Common.Resources").Text);
            }
            foreach (DataRow row in columns.Rows)
            {
                m_Grid.Rows[m_Grid.Rows.Add(row.ItemArray)].ReadOnly = !IsNewColumnRow(m_Grid.Rows.Count - 1);
            }
        }

        /// <summary>The trailing row, with no data type, takes a new column's name.</summary>
        private bool IsNewColumnRow(int rowIndex) =>
            rowIndex == m_Grid.Rows.Count - 1 && string.IsNullOrEmpty(Convert.ToString(m_Grid.Rows[rowIndex].Cells[1].Value));

        /// <summary>Maps the connection to that column: its name and the allowed data type.</summary>
        private void MapColumn(object columnName)
        {
            m_ColumnNameAdap.PropertyValue = Convert.ToString(columnName);
            m_DataTypeAdap.PropertyValue = m_DataTypes.First();
        }
    }
}
