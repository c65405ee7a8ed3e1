using System;
using System.ComponentModel;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace DalviVo.Models
{
    /// <summary>
    /// Property-grid editor that lists the owning BaseQuestion's Sections. It only works when
    /// context.Instance is a BaseQuestion, because the cast throws otherwise.
    /// </summary>
    internal class DropdownEditor : UITypeEditor
    {
        private IWindowsFormsEditorService _editorService;

        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.DropDown;
        }

        // Displays a drop-down list of available items.
        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            // Kept in a field so the selection handler can close the drop-down.
            _editorService = (IWindowsFormsEditorService)provider.GetService(typeof(IWindowsFormsEditorService));

            var lb = new ListBox
            {
                SelectionMode = SelectionMode.One
            };

            // Call the OnListBoxSelectedValueChanged method when the selected value 
            // of the ListBox changes.
            lb.SelectedValueChanged += OnListBoxSelectedValueChanged;
            lb.DisplayMember = "Name";

            BaseQuestion q = (BaseQuestion)context.Instance;
            // With no sections, this returns null rather than the current value.
            if (q.Sections == null)
                return null;

            foreach (string item in q.Sections)
            {
                // Add all available entries to the ListBox.
                // If an entry is the currently selected entry, 
                // also set it to be the currently selected item.
                int i = lb.Items.Add(item);
                // Pre-select the entry equal to the current value so the list opens on it.
                if (item.Equals(value))
                    lb.SelectedIndex = i;
            }

            // Show the control.  This is a blocking call.
            _editorService.DropDownControl(lb);

            // Closed without picking anything: keep the existing value.
            if (lb.SelectedItem == null)
                return value;

            return lb.SelectedItem;
        }

        /// <summary>
        /// Any selection change closes the list immediately, so a single click commits the choice.
        /// </summary>
        private void OnListBoxSelectedValueChanged(object sender, EventArgs e)
        {
            _editorService.CloseDropDown();
        }


    }
}
