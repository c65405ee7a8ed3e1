/*
 * Runs the print preview form inside a real WinForms message loop. A timer drives the form by
 * clicking its back button and by reading and closing any message box that pops up. Test
 * parallelization is turned off for the whole assembly because Application.Run, the
 * synchronization context and the PATH changed in UtilsTests all belong to the whole process. One
 * test opens a plain text exam file and checks the built page. The other checks that an exam with
 * a broken image shows a message instead of a preview.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DalviVo.Models;
using DalviVo.Utils;
using TelneVel;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests.TelneVel
{
    public class StartTests
    {
        [Fact]
        public void TextExamOpensInPrintPreview()
        {
            string path = Path.GetTempFileName();
            // The file starts with a line before the first QUESTION header and has no title, so
            // the page shows "Untitled Exam" and the first line as text.
            File.WriteAllText(path, "Geography\nQUESTION 1\nWhat is the capital of France?\nA. Berlin\nB. Paris\nAnswer: B\nParis is the capital.\n");
            var form = new frmPrintPreview(Program.OpenExam(path));
            FieldInfo html = typeof(frmPrintPreview).GetField("htmlAll", BindingFlags.NonPublic | BindingFlags.Instance);
            var button = (Button)typeof(frmPrintPreview).GetField("btnBackToMain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var timer = new Timer { Interval = 50 };
            // Application.Run returns only when the form closes. The timer waits until
            // btnBackToMain is visible, which the test takes as the sign the preview is done, and
            // then clicks it to end the loop.
            timer.Tick += (s, e) => { if (button.Visible) { button.PerformClick(); } };
            timer.Start();
            Application.Run(form);
            timer.Stop();

            // The built HTML is read from the private htmlAll field after the loop ends.
            string page = (string)html.GetValue(form);
            Assert.Contains("Untitled Exam", page);
            Assert.Contains("Geography", page);
            Assert.Contains("QUESTION 1", page);
            Assert.Contains("What is the capital of France?", page);
            // Each choice is written as a table row, with the letter in one cell and the choice
            // text in the next.
            Assert.Contains("<span>B. </span></td><td>Paris</td>", page);
            Assert.Contains("Correct Answer: B", page);
            Assert.Contains("Paris is the capital.", page);
        }

        [Fact]
        public void BrokenExamShowsMessageInsteadOfEmptyPreview()
        {
            Exam exam = Sample.Exam();
            ((HotAreaQuestion)exam.ChildExams[0].Questions[1]).BackgroundImage = "not an image";
            FieldInfo button = typeof(frmPrintPreview).GetField("btnBackToMain", BindingFlags.NonPublic | BindingFlags.Instance);
            frmPrintPreview form = null;
            string message = null;
            bool previewed = false;
            // The message may come while the form is still being built, so the timer runs first.
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) =>
            {
                // Any visible form other than the preview is taken to be the message box.
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f != form && f.Visible);
                // previewed is built up with |= so that once the back button has been seen, the
                // flag stays true.
                previewed |= form != null && ((Button)button.GetValue(form)).Visible;
                if (box != null)
                {
                    message = box.Text;
                    box.Close();
                }
                else if (message != null || previewed)
                {
                    // The form is closed only when no box is open and either the message has been
                    // read or the preview appeared. This ends Application.Run in both cases.
                    form?.Close();
                }
            };
            timer.Start();
            var testContext = System.Threading.SynchronizationContext.Current;
            // The form is built and run under a WinForms synchronization context, and the test
            // runner's context is put back after the loop.
            System.Threading.SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            form = new frmPrintPreview(exam);
            Application.Run(form);
            timer.Stop();
            System.Threading.SynchronizationContext.SetSynchronizationContext(testContext);

            // The message box caption must be the converter title, and the back button must never
            // have shown.
            Assert.Equal(Constants.ConverterTitle, message);
            Assert.False(previewed);
        }
    }
}
