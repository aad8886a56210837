/*
 * Builds DataGridView columns of three kinds (text, combo box and check box) from the name,
 * header, width, visibility and colours the caller passes. Each column is appended to the given
 * grid as soon as it is configured. Each call adds one column, so the order of calls sets the
 * left-to-right column order, and no state is kept between calls.
 */
using System.Windows.Forms;
using System.Data;
using System.Drawing;

namespace CopyJoe
{
    class AddColumnsToDataGrid
    {
        /// <summary>
        /// Builds a text column and appends it to the grid, so columns appear in call order.
        /// </summary>
        public void Add_TextBox_Columns(DataGridView dataGridView1, int clW, string sName, string sHeadertext, Color usBackColor, Color usForeColor, bool tbVisible, bool tbReadOnly, DataGridViewContentAlignment dgAli)
        {
            DataGridViewTextBoxColumn ResultColumn = new DataGridViewTextBoxColumn();
            ResultColumn.Name = sName;
            ResultColumn.HeaderText = sHeadertext;
            // Alignment and colours are set on DefaultCellStyle, so they are defaults for every
            // cell in the column, and a cell's own style can override them.
            ResultColumn.DefaultCellStyle.Alignment = dgAli;
            ResultColumn.DefaultCellStyle.ForeColor = usForeColor;
            ResultColumn.Width = clW;
            ResultColumn.Visible = tbVisible;
            ResultColumn.DefaultCellStyle.BackColor = usBackColor;
            ResultColumn.ReadOnly = tbReadOnly;

            dataGridView1.Columns.Add(ResultColumn);
        }

        /// <summary>
        /// Fills the drop-down with the value of column sNaim from each row, in array order. Rows
        /// whose sNaim values are A, B and C give the list A, B, C, and an empty array leaves the
        /// list empty; tf sets visibility.
        /// </summary>
        public void Add_ComboBox_Columns(DataRow[] datarows, DataGridView dataGridView1, int clW, string sName, string sHeadertext, Color usBackColor, bool tf, string sNaim)
        {

            DataGridViewComboBoxColumn ResultColumn = new DataGridViewComboBoxColumn();
            ResultColumn.Name = sName;
            ResultColumn.HeaderText = sHeadertext;
            ResultColumn.Width = clW;
            ResultColumn.Visible = tf;
            ResultColumn.DefaultCellStyle.BackColor = usBackColor;


            foreach (DataRow dr in datarows)
            {
                ResultColumn.Items.Add(dr[sNaim]);
            }

            dataGridView1.Columns.Add(ResultColumn);
        }

        /// <summary>
        /// Check box column; usForeColor and dgAli are accepted but never applied.
        /// </summary>
        public void Add_CheckBox_Columns(DataGridView dataGridView1, int clW, string sName, string sHeadertext, Color usBackColor, Color usForeColor, bool tf, bool usReadonly, DataGridViewContentAlignment dgAli)
        {
            DataGridViewCheckBoxColumn ResultColumn = new DataGridViewCheckBoxColumn();
            ResultColumn.Name = sName;
            ResultColumn.HeaderText = sHeadertext;
            ResultColumn.Width = clW;
            ResultColumn.Visible = tf;
            ResultColumn.DefaultCellStyle.BackColor = usBackColor;
            ResultColumn.ReadOnly = usReadonly;
            dataGridView1.Columns.Add(ResultColumn);
        }
    }
}
