/*
 * Runs the Items editor of a RenteRoComboBox the way the property grid does. A test Grid object
 * serves as both context and service: it fills the editor's dialog with rows and clicks OK or
 * Cancel. The test then checks the resulting items and how many change notifications were raised.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using LorvoTro;
using Xunit;

namespace LorvoTro.Tests
{
    public class ItemEditorTests
    {
        /// <summary>
        /// Stands where a property grid does: hands the editor its service and context, and acts
        /// as the user on the dialog that it is asked to show.
        /// </summary>
        private class Grid : IWindowsFormsEditorService, ITypeDescriptorContext
        {
            /// <summary>
            /// Name of the dialog button clicked last, "okButton" or "cancelButton" in these tests.
            /// </summary>
            public string Button;
            /// <summary>
            /// Counts OnComponentChanged calls; the editor makes one only after OK with a context.
            /// </summary>
            public int Changed;

            public DialogResult ShowDialog(Form dialog)
            {
                // The clicks run from Shown so they happen inside the modal loop once the dialog
                // is up; the test relies on the final click closing it, or ShowDialog below would
                // not return.
                dialog.Shown += delegate
                {
                    // Controls[string] searches direct children by Name and gives null when none
                    // matches, so these names must stay top-level on the dialog.
                    var grid = (DataGridView)dialog.Controls["_grid"];
                    var add = (Button)dialog.Controls["addButton"];
                    // Three rows: a full one, one of two nulls and one with an empty name. OK is
                    // expected to drop only the null row, keep the empty-named one, and append
                    // both kept rows after the existing Old item.
                    foreach (var row in new[] { new[] { "One", "1" }, new string[2], new[] { "", "2" } })
                    {
                        add.PerformClick();
                        // EndEdit ends any cell edit in progress before the new last row's values
                        // are replaced.
                        grid.EndEdit();
                        grid.Rows[grid.Rows.Count - 1].SetValues(row);
                    }
                    ((Button)dialog.Controls[Button]).PerformClick();
                };
                return dialog.ShowDialog();
            }

            public void DropDownControl(Control control) { }
            public void CloseDropDown() { }
            /// <summary>
            /// The editor asks for the editor service and calls ShowDialog on it, so this object is
            /// both provider and service.
            /// </summary>
            public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }
            public IContainer Container { get { return null; } }
            public object Instance { get { return null; } }
            public PropertyDescriptor PropertyDescriptor { get { return null; } }
            public bool OnComponentChanging() { return true; }
            public void OnComponentChanged() { Changed++; }
        }

        private static string[] Edit(string button, out int changed)
        {
            var comboBox = new RenteRoComboBox();
            comboBox.Items.Add(new ListControlItem { Name = "Old", Value = "0" });
            // Gets the editor through the Items property's descriptor, as the designer does; with
            // no editor on that property this is null and the next line throws.
            var editor = (UITypeEditor)TypeDescriptor.GetProperties(comboBox)["Items"].GetEditor(typeof(UITypeEditor));
            Assert.Equal(UITypeEditorEditStyle.Modal, editor.GetEditStyle(null));
            var grid = new Grid { Button = button };
            // The editor must hand back the same collection object, edited in place.
            Assert.Same(comboBox.Items, editor.EditValue(grid, grid, comboBox.Items));
            changed = grid.Changed;
            return comboBox.Items.Cast<ListControlItem>().Select(i => i.Name + "=" + i.Value).ToArray();
        }

        [Fact]
        public void OkWritesTheRowsInOrderWithoutEmptyOnes()
        {
            int changed;
            Assert.Equal(new[] { "Old=0", "One=1", "=2" }, Edit("okButton", out changed));
            Assert.Equal(1, changed);
        }

        [Fact]
        public void CancelLeavesTheItems()
        {
            int changed;
            Assert.Equal(new[] { "Old=0" }, Edit("cancelButton", out changed));
            Assert.Equal(0, changed);
        }
    }
}
