/*
 * Extension methods that print or preview a RichTextBox's content through a new
 * RichTextBoxPrintHelper. The page and printer settings are applied before output starts, and
 * whatever error the helper reports afterwards is handed back through a ref parameter.
 */
using System;
using System.Windows.Forms;

public static class RichTextBoxExtensions
{
    public static void Print(this RichTextBox control,
                             System.Drawing.Printing.PageSettings page,
                             System.Drawing.Printing.PrinterSettings printer,
                             ref Exception HelperException)
    {
        RichTextBoxPrintHelper objReport = new RichTextBoxPrintHelper(control);
        objReport.ApplyPageSettings(page);
        objReport.ApplyPrintSettings(printer);
        objReport.PrintRTF();
        // The caller's variable is overwritten on every call, so it holds only what the helper
        // reported for this print.
        HelperException = objReport.GetHelperException();
    }
    public static void Preview(this RichTextBox control,
                             System.Drawing.Printing.PageSettings page,
                             System.Drawing.Printing.PrinterSettings printer,
                             ref Exception HelperException)
    {
        RichTextBoxPrintHelper objReport = new RichTextBoxPrintHelper(control);
        objReport.ApplyPageSettings(page);
        objReport.ApplyPrintSettings(printer);
        objReport.PreviewRTF();
        // As with printing, any earlier value in the caller's variable is replaced.
        HelperException = objReport.GetHelperException();
    }
}
