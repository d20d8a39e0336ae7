using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace LorvoTro
{
    /// <summary>
    /// The designer's editor for the Items of the list controls: opens ListControlItemsDialog,
    /// which rebuilds the same collection in place on OK.
    /// </summary>
    public class ListControlKeyValueCollectionEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            var service = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));
            using (var dialog = new ListControlItemsDialog((IList)value))
            {
                if (service.ShowDialog(dialog) == DialogResult.OK && context != null)
                {
                    context.OnComponentChanged();
                }
            }
            return value;
        }
    }
}
