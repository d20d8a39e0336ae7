/*
 * Checks that the radio button list keeps one button per item in its inner table, in item order.
 * It also checks that Columns sets the table's rows and that SelectedIndex reads and checks the
 * buttons. A last test checks that new buttons copy the list's settings.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using LorvoTro;
using Xunit;

namespace LorvoTro.Tests
{
    public class RadioButtonListTests
    {
        private static RadioButton[] Buttons(RenteRoRadioButtonList list)
        {
            // The buttons are the children of the list's first child control, the table layout
            // panel.
            return list.Controls[0].Controls.Cast<RadioButton>().ToArray();
        }

        [Fact]
        public void ItemsKeepTheButtonsInListOrder()
        {
            var list = new RenteRoRadioButtonList();
            var b = new ListControlItem { Name = "b" };
            list.Items.Add("a");
            list.Items.Add(b);
            list.Items.Add("c");
            // Trace: a,b,c; Insert gives a,x,b,c; Remove(b) gives a,x,c; RemoveAt(0) gives x,c;
            // the setter gives x,y; the boxed 7 is added and then removed by equality, leaving
            // x,y.
            list.Items.Insert(1, "x");
            list.Items.Remove(b);
            list.Items.RemoveAt(0);
            list.Items[1] = "y";
            list.Items.Add(7);
            list.Items.Remove(7);
            Assert.Equal(new[] { "x", "y" }, Buttons(list).Select(r => r.Text));
            Assert.Equal(new object[] { "x", "y" }, list.Items.Cast<object>());
            list.Items.Clear();
            Assert.Empty(Buttons(list));
        }

        [Fact]
        public void ColumnsGivesItemsDividedByColumnsRoundedUpAsRows()
        {
            var list = new RenteRoRadioButtonList { Size = new Size(300, 90) };
            for (int i = 0; i < 7; i++)
                list.Items.Add("item" + i);
            list.Columns = 3;
            var table = (TableLayoutPanel)list.Controls[0];
            Assert.Equal(3, table.RowCount);
            // Cells of controls placed by the table's flow are only settled by a layout pass.
            table.PerformLayout();
            // Filled row by row: with 3 columns, index 6 is column 6%3=0, row 6/3=2, and index 2
            // is column 2, row 0.
            Assert.Equal(new TableLayoutPanelCellPosition(0, 2), table.GetPositionFromControl(Buttons(list)[6]));
            Assert.Equal(new TableLayoutPanelCellPosition(2, 0), table.GetPositionFromControl(Buttons(list)[2]));
            list.Columns = 0;
            Assert.Equal(1, table.RowCount);
        }

        [Fact]
        public void SelectedIndexReadsAndChecksTheButtons()
        {
            var list = new RenteRoRadioButtonList();
            list.Items.Add("a");
            list.Items.Add("b");
            Assert.Equal(-1, list.SelectedIndex);
            list.SelectedIndex = 1;
            // 2 is past the last index and -1 does not uncheck; the test expects both to leave
            // button 1 checked.
            list.SelectedIndex = 2;
            list.SelectedIndex = -1;
            Assert.True(Buttons(list)[1].Checked);
            Assert.Equal(1, list.SelectedIndex);
        }

        [Fact]
        public void NewButtonsTakeTheListsSettings()
        {
            var list = new RenteRoRadioButtonList { CheckAlign = ContentAlignment.MiddleRight, FlatStyle = FlatStyle.Flat, Appearance = Appearance.Button };
            list.Items.Add("x");
            RadioButton button = Buttons(list)[0];
            // Anchor None centres the button in its cell.
            Assert.Equal(AnchorStyles.None, button.Anchor);
            Assert.Equal(ContentAlignment.MiddleRight, button.CheckAlign);
            Assert.Equal(FlatStyle.Flat, button.FlatStyle);
            Assert.Equal(Appearance.Button, button.Appearance);
        }
    }
}
