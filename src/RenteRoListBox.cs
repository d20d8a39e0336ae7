/*
 * Re-exposes the ListBox's own item list so that the designer edits it with the named key-value
 * collection editor, under Data.
 */
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Windows.Forms;

namespace LorvoTro
{
    [ToolboxBitmap(typeof (ListBox))]
    public class RenteRoListBox : ListBox
    {
        [Category("Data")]
        [Editor("LorvoTro.ListControlKeyValueCollectionEditor", typeof(UITypeEditor))]
        public new ObjectCollection Items
        {
            get { return base.Items; }
        }
    }
}
