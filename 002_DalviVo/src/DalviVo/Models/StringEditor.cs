/*
 * Gives a property grid a modal edit button for a string. When the Windows Forms editor service is
 * present, the edited value becomes the text "(Image)". The result then goes to the base editor.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms.Design;

namespace DalviVo.Models
{
    class StringEditor : UITypeEditor
    {
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            if (provider.GetService(typeof(IWindowsFormsEditorService)) != null)
            {
                value = "(Image)";
            }
            return base.EditValue(context, provider, value);
        }
    }
}
