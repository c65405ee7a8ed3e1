/*
 * Checks the WinForms helpers behind the exam screens: image zooming and base64 conversion, the
 * list view column comparer, the property grid's drop-down and image editors, and printing and
 * previewing a RichTextBox. Grid plays both the type descriptor context and the editor service, so
 * the editors run without a real property grid. The print test drives the modal preview from a
 * timer.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using DalviVo.Models;
using DalviVo.Utils;
using Xunit;

namespace Tests.TelneVel
{
    public class ControlsTests
    {
        [Fact]
        public void ZoomScalesPictureAndRectangles()
        {
            var box = new PictureBox { Size = new Size(100, 50), Image = new Bitmap(100, 50) };
            var rectangles = new List<Rectangle> { new Rectangle(10, 10, 20, 4) };
            // When the third and fourth arguments are equal, the same list instance comes back
            // with its rectangles unchanged.
            Assert.Same(rectangles, ImageUtils.zoomImage(box, rectangles, 2, 2, true));
            Assert.Equal(new Rectangle(10, 10, 20, 4), rectangles[0]);
            // Going from 1 to 2 doubles everything: the 100x50 image becomes 200x100 and the
            // rectangle 10,10,20,4 becomes 20,20,40,8.
            ImageUtils.zoomImage(box, rectangles, 1, 2, true);
            Assert.Equal(new Size(200, 100), box.Image.Size);
            Assert.Equal(new Rectangle(20, 20, 40, 8), rectangles.Single());
            var zoomed = new List<Rectangle> { new Rectangle(20, 20, 40, 8) };
            // A ratio of 300/200 gives 1.5. The expected 150x75 is the 100x50 box size times 1.5,
            // not the 200x100 image left by the last call, and the rectangle grows from 20,20,40,8
            // to 30,30,60,12.
            ImageUtils.zoomImage(box, zoomed, 200, 300, true);
            Assert.Equal(new Size(150, 75), box.Image.Size);
            Assert.Equal(new Rectangle(30, 30, 60, 12), zoomed.Single());

            // A picture goes from base64 to an image, back to base64 and to an image again, and
            // keeps its size and pixel colour; an empty string gives null instead of an image.
            Image picture = ImageUtils.Base64ToImage(ImageUtils.ConvertImageToBase64(ImageUtils.Base64ToImage(Sample.Png(30, 20, Color.Green))));
            Assert.Equal(new Size(30, 20), picture.Size);
            Assert.Equal(Color.Green.ToArgb(), ((Bitmap)picture).GetPixel(5, 5).ToArgb());
            Assert.Null(ImageUtils.Base64ToImage(""));

            // Conversion keeps each rectangle's position and size exactly as they are.
            RectangleInfo info = RectangleUtils.convertListRectangleToListRectangleInfo(rectangles).Single();
            Assert.Equal(new[] { 20, 20, 40, 8 }, new[] { info.X, info.Y, info.Width, info.Height });
        }

        private static int Compare(ItemComparer comparer, string a, string b)
        {
            // Column 1 of each item holds the value under test, and column 0 differs so it cannot
            // decide the order; Math.Sign reduces the result to -1, 0 or 1.
            return Math.Sign(comparer.Compare(new ListViewItem(new[] { "x", a }), new ListViewItem(new[] { "y", b })));
        }

        [Fact]
        public void ComparerOrdersByDateThenNumberThenText()
        {
            var comparer = new ItemComparer(1);
            // Values are tried as dates first, then as numbers, and only then as text, so 9 sorts
            // before 10 although as text it would come after it.
            Assert.Equal(-1, Compare(comparer, "2026-01-02", "2026-03-01"));
            Assert.Equal(-1, Compare(comparer, "9", "10"));
            Assert.Equal(1, Compare(comparer, "pear", "apple"));
            comparer.Order = SortOrder.Descending;
            // Descending order flips the sign of the same comparison.
            Assert.Equal(1, Compare(comparer, "9", "10"));
        }

        /// <summary>
        /// Acts as its own editor service only while HasEditorService is set. Its DropDownControl
        /// selects Choice in the list box at once, as a user picking an item would.
        /// </summary>
        private class Grid : ITypeDescriptorContext, IWindowsFormsEditorService
        {
            public object Instance { get; set; }
            public string Choice;
            public bool HasEditorService = true;
            public IContainer Container => null;
            public PropertyDescriptor PropertyDescriptor => null;
            public object GetService(Type serviceType) => HasEditorService && serviceType == typeof(IWindowsFormsEditorService) ? this : null;
            public bool OnComponentChanging() => true;
            public void OnComponentChanged() { }
            public void DropDownControl(Control control)
            {
                var list = (ListBox)control;
                list.SelectedItem = Choice;
            }
            public void CloseDropDown() { }
            public DialogResult ShowDialog(Form dialog) => DialogResult.OK;
        }

        private static UITypeEditor Editor(object question, string property)
        {
            // Returns the UITypeEditor attached to the named property of the given question.
            return (UITypeEditor)TypeDescriptor.GetProperties(question)[property].GetEditor(typeof(UITypeEditor));
        }

        [Fact]
        public void PropertyGridEditors()
        {
            var question = new MultipleChoiceQuestion { Sections = new List<string> { "S1", "S2" }, Section = "S1" };
            var grid = new Grid { Instance = question, Choice = "S2" };
            UITypeEditor sections = Editor(question, "Section");
            // The section editor is a drop-down filled from the question's Sections and returns
            // the chosen item; when Sections is null it returns null.
            Assert.Equal(UITypeEditorEditStyle.DropDown, sections.GetEditStyle(grid));
            Assert.Equal("S2", sections.EditValue(grid, grid, "S1"));
            question.Sections = null;
            Assert.Null(sections.EditValue(grid, grid, "S1"));

            var hotArea = new HotAreaQuestion();
            UITypeEditor image = Editor(hotArea, "BackgroundImage");
            // The image editor returns "(Image)" when an editor service is there and hands back
            // the old value when it is not.
            Assert.Equal("(Image)", image.EditValue(grid, grid, "old"));
            grid.HasEditorService = false;
            Assert.Equal("old", image.EditValue(grid, grid, "old"));
        }

        [Fact]
        public void RichTextBoxPrintsAndPreviewsPages()
        {
            // Both the preview and the print need a valid printer to be set up.
            Assert.True(new PrinterSettings().IsValid, "Print preview under Mono needs a printer: see the README.");
            var box = new RichTextBox { Text = string.Join("\n", Enumerable.Range(1, 300).Select(i => "Line " + i)) };
            int pages = 0;
            bool counting = false;
            // Preview opens a modal dialog and returns only after it closes, so a timer that ticks
            // on the UI thread looks for that dialog. The first tick hooks PrintPage and redraws
            // the preview so that pages are counted; a later tick closes the dialog once a page
            // has been counted.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                PrintPreviewDialog dialog = Application.OpenForms.OfType<PrintPreviewDialog>().FirstOrDefault();
                if (dialog != null && !counting)
                {
                    counting = true;
                    dialog.Document.PrintPage += (o, a) => pages++;
                    dialog.PrintPreviewControl.InvalidatePreview();
                }
                else if (dialog != null && pages > 0)
                {
                    dialog.Close();
                }
            };
            timer.Start();
            Exception error = null;
            box.Preview(new PageSettings(), new PrinterSettings(), ref error);
            timer.Stop();
            Assert.Null(error);
            // Three hundred lines are expected to need more than one page.
            Assert.True(pages > 1);

            // The printer is expected to write one new file into the PDF folder of the user
            // profile, and the loop waits for it up to 100 times, 100 ms each.
            string folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), "PDF");
            int before = Directory.Exists(folder) ? Directory.GetFiles(folder).Length : 0;
            box.Print(new PageSettings(), new PrinterSettings(), ref error);
            Assert.Null(error);
            for (int i = 0; i < 100 && (!Directory.Exists(folder) || Directory.GetFiles(folder).Length == before); i++)
            {
                Thread.Sleep(100);
            }
            Assert.Equal(before + 1, Directory.GetFiles(folder).Length);

            // Failures come back through the error argument rather than as a thrown exception;
            // null page settings give a NullReferenceException there.
            box.Print(null, new PrinterSettings(), ref error);
            Assert.IsType<NullReferenceException>(error);
        }
    }
}
