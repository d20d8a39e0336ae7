/*
 * Builds a demo window with one of each library control stacked down the left and a property grid
 * docked on the right. The three list controls get the same three item objects, and every
 * control's Enter event points the grid at that control, so the grid edits whichever control was
 * entered last.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LorvoTro.Example
{
    /// <summary>
    /// A form with each of the library's controls, and a property grid that shows the control last
    /// entered: its Items "..." opens the item editor as the designer does.
    /// </summary>
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            var form = new Form { Text = "LorvoTro", ClientSize = new Size(620, 420) };
            var grid = new PropertyGrid { Dock = DockStyle.Right, Width = 280 };
            var radioButtonList = new RenteRoRadioButtonList { Size = new Size(300, 60), Columns = 2 };
            var comboBox = new RenteRoComboBox { Width = 300 };
            var listBox = new RenteRoListBox { Size = new Size(300, 60) };
            // The same ListControlItem instance goes into all three lists, so they hold shared
            // objects, not copies; Value is the first letter, so "Red" gives "R".
            foreach (string name in new[] { "Red", "Green", "Blue" })
            {
                var item = new ListControlItem { Name = name, Value = name.Substring(0, 1) };
                radioButtonList.Items.Add(item);
                comboBox.Items.Add(item);
                listBox.Items.Add(item);
            }
            Control[] controls =
            {
                new RenteRoTextBox { Type = RenteRoTextBox.TextBoxType.Numeric, Commas = true, MaxLength = 9, Width = 300 },
                new RenteRoTextBox { MustInput = true, Width = 300 },
                new RenteRoOvalShape { Text = "Oval", Size = new Size(160, 70) },
                radioButtonList,
                comboBox,
                listBox,
            };
            int top = 10;
            foreach (Control control in controls)
            {
                control.Location = new Point(10, top);
                // Each control goes 10 pixels below the one before, so sizes must be set before
                // this loop: a control 60 high placed at top 10 moves the next one to 80.
                top += control.Height + 10;
                // The lambda captures grid, and sender is the control just entered.
                control.Enter += (sender, e) => grid.SelectedObject = sender;
                form.Controls.Add(control);
            }
            form.Controls.Add(grid);
            Application.Run(form);
        }
    }
}
