/*
 * Prints or previews a RichTextBox's plain text in its font: BeginPrint resets the position, and
 * each PrintPage draws as much of the remaining text as fits within the margins and moves on.
 * Exceptions are kept for GetHelperException instead of thrown.
 */
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

/// <summary>
/// Lays the text of a RichTextBox out in the box's font, page after page inside the page margins,
/// and prints or previews those pages.
/// </summary>
public class RichTextBoxPrintHelper
{
    private readonly RichTextBox richTextBox;
    private readonly PrintDocument printDocument = new PrintDocument();
    private Exception helperException;
    private int nextChar;

    public RichTextBoxPrintHelper(RichTextBox richTextBox)
    {
        this.richTextBox = richTextBox;
        // Without this reset, a second print or a preview after printing would start where the
        // last run stopped.
        printDocument.BeginPrint += (sender, e) => nextChar = 0;
        printDocument.PrintPage += PrintPage;
    }

    public void ApplyPageSettings(PageSettings pageSettings)
    {
        printDocument.DefaultPageSettings = pageSettings;
    }

    public void ApplyPrintSettings(PrinterSettings printerSettings)
    {
        printDocument.PrinterSettings = printerSettings;
    }

    public void PrintRTF()
    {
        try
        {
            printDocument.Print();
        }
        catch (Exception ex)
        {
            // The stored exception stays until another failure replaces it; a later successful
            // print doesn't clear it.
            helperException = ex;
        }
    }

    public void PreviewRTF()
    {
        try
        {
            using (PrintPreviewDialog dialog = new PrintPreviewDialog())
            {
                dialog.Document = printDocument;
                dialog.ShowDialog();
            }
        }
        catch (Exception ex)
        {
            helperException = ex;
        }
    }

    public Exception GetHelperException()
    {
        return helperException;
    }

    private void PrintPage(object sender, PrintPageEventArgs e)
    {
        string text = richTextBox.Text.Substring(nextChar);
        int chars;
        int lines;
        e.Graphics.MeasureString(text, richTextBox.Font, e.MarginBounds.Size, StringFormat.GenericTypographic, out chars, out lines);
        e.Graphics.DrawString(text.Substring(0, chars), richTextBox.Font, Brushes.Black, e.MarginBounds, StringFormat.GenericTypographic);
        nextChar += chars;
        // Stops when nothing fits, which would otherwise print blank pages without end; 5000
        // characters at 1800 per page give pages starting at 0, 1800 and 3600.
        e.HasMorePages = chars > 0 && nextChar < richTextBox.Text.Length;
    }
}
