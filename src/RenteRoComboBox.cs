/*
 * Re-exposes the ComboBox's own item list so that the designer edits it with the named key-value
 * collection editor, under the Data category.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace LorvoTro
{
    [ToolboxBitmap(typeof (ComboBox))]
    [Category("abc")]
    public class RenteRoComboBox : ComboBox
    {
        [Category("Data")]
        [Editor("LorvoTro.ListControlKeyValueCollectionEditor", typeof(UITypeEditor))]
        public new ObjectCollection Items
        {
            get { return base.Items; }
        }
    }
}
