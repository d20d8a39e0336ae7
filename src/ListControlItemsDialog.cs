/*
 * Lets the user edit a list of ListControlItem name/value pairs in a grid. The constructor copies
 * the list's ListControlItem entries into rows and skips other objects. Add and Remove change only
 * the grid. Only OK writes back: it clears the list and refills it from the rows, so Cancel leaves
 * the list as it was.
 */
#region Using directives

using System;
using System.Collections;
using System.Drawing;
using System.Windows.Forms;

#endregion

namespace LorvoTro
{
    internal class ListControlItemsDialog : Form
    {
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button cancelButton;
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.Button addButton;
        private System.Windows.Forms.Button removeButton;
        private System.Windows.Forms.DataGridView _grid;
        private System.Windows.Forms.DataGridViewTextBoxColumn nameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn valueColumn;
        /// <summary>
        /// The caller's list, rewritten in place on OK; any entries that are not ListControlItem
        /// are gone after OK, because Clear removes them and the rows never held them.
        /// </summary>
        private IList _list;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            cancelButton = new System.Windows.Forms.Button();
            okButton = new System.Windows.Forms.Button();
            _grid = new System.Windows.Forms.DataGridView();
            nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            removeButton = new System.Windows.Forms.Button();
            addButton = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(_grid)).BeginInit();
            SuspendLayout();
            //
            // cancelButton
            //
            cancelButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            cancelButton.Location = new System.Drawing.Point(152, 258);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new System.Drawing.Size(75, 23);
            cancelButton.TabIndex = 7;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            //
            // okButton
            //
            okButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            okButton.DialogResult = System.Windows.Forms.DialogResult.OK;
            okButton.Location = new System.Drawing.Point(67, 258);
            okButton.Name = "okButton";
            okButton.Size = new System.Drawing.Size(75, 23);
            okButton.TabIndex = 8;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += new EventHandler(OnOKClickHandler);
            //
            // _grid
            //
            _grid.AllowUserToAddRows = false;
            _grid.AllowUserToDeleteRows = false;
            _grid.AllowUserToResizeColumns = false;
            _grid.AllowUserToResizeRows = false;
            _grid.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            _grid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            _grid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            _grid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
			this.nameColumn,
			this.valueColumn});
            _grid.Location = new System.Drawing.Point(12, 41);
            _grid.MultiSelect = false;
            _grid.Name = "_grid";
            _grid.RowHeadersVisible = false;
            _grid.Size = new System.Drawing.Size(271, 209);
            _grid.TabIndex = 11;
            //
            // nameColumn
            //
            nameColumn.HeaderText = "Name";
            nameColumn.Name = "nameColumn";
            //
            // valueColumn
            //
            valueColumn.HeaderText = "Value";
            valueColumn.Name = "valueColumn";
            //
            // removeButton
            //
            removeButton.Image = LorvoTro.Properties.Resources.Delete;
            removeButton.ImageAlign = ContentAlignment.MiddleLeft;
            removeButton.Location = new System.Drawing.Point(93, 9);
            removeButton.Name = "removeButton";
            removeButton.Size = new System.Drawing.Size(75, 23);
            removeButton.TabIndex = 10;
            removeButton.Text = "     Remove";
            removeButton.UseVisualStyleBackColor = true;
            removeButton.Click += new System.EventHandler(OnRemoveClick);
            //
            // addButton
            //
            addButton.Image = LorvoTro.Properties.Resources.Add;
            addButton.ImageAlign = ContentAlignment.MiddleLeft;
            addButton.Location = new System.Drawing.Point(12, 9);
            addButton.Name = "addButton";
            addButton.Size = new System.Drawing.Size(75, 23);
            addButton.TabIndex = 9;
            addButton.Text = "  Add";
            addButton.UseVisualStyleBackColor = true;
            addButton.Click += new System.EventHandler(OnAddClick);
            //
            // ListControlItemsDialog
            //
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            CancelButton = cancelButton;
            ClientSize = new System.Drawing.Size(295, 291);
            Controls.Add(_grid);
            Controls.Add(removeButton);
            Controls.Add(addButton);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ListControlItemsDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Edit Items";
            ((System.ComponentModel.ISupportInitialize)(_grid)).EndInit();
            ResumeLayout(false);
        }

        #endregion

        public ListControlItemsDialog(IList list)
        {
            InitializeComponent();

            _list = list;

            foreach (object obj in list)
			{
                ListControlItem item = obj as ListControlItem;
				if (item != null)
					_grid.Rows.Add(new object[] {item.Name, item.Value});
			}
        }

        private void OnAddClick(object sender, EventArgs e)
        {
            // Adds an empty row and opens its Name cell for typing.
            int row = _grid.Rows.Add();
            _grid.CurrentCell = _grid.Rows[row].Cells[0];
            _grid.BeginEdit(false);
        }

        private void OnRemoveClick(object sender, EventArgs e)
        {
            // CurrentCell is null when the grid has no rows.
            if (_grid.CurrentCell != null)
            {
                _grid.Rows.Remove(_grid.CurrentCell.OwningRow);
            }
        }

        private void OnOKClickHandler(object sender, EventArgs e)
        {
            _list.Clear();

            foreach (DataGridViewRow row in _grid.Rows)
			{
                string name = GetValue(row.Cells[0]);
                string value = GetValue(row.Cells[1]);

                // A row is dropped only when both cells are empty; a row with Name "" and Value
                // "5" is kept.
                if (name != "" || value != "")
                    _list.Add(new ListControlItem() { Name = name, Value = value});
			}
        }

        private string GetValue(DataGridViewCell cell)
        {
            // An added row holds null until the user types into it, so null becomes "" for the
            // empty-row check.
            if (cell.Value == null)
                return "";
            return cell.Value.ToString();
        }
    }
}
