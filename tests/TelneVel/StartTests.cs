using System.IO;
using System.Reflection;
using System.Windows.Forms;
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
            File.WriteAllText(path, "Geography\nQUESTION 1\nWhat is the capital of France?\nA. Berlin\nB. Paris\nAnswer: B\nParis is the capital.\n");
            var form = new frmPrintPreview(Program.OpenExam(path));
            FieldInfo html = typeof(frmPrintPreview).GetField("htmlAll", BindingFlags.NonPublic | BindingFlags.Instance);
            var button = (Button)typeof(frmPrintPreview).GetField("btnBackToMain", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
            var timer = new Timer { Interval = 50 };
            timer.Tick += (s, e) => { if (button.Visible) { button.PerformClick(); } };
            timer.Start();
            Application.Run(form);
            timer.Stop();

            string page = (string)html.GetValue(form);
            Assert.Contains("Untitled Exam", page);
            Assert.Contains("Geography", page);
            Assert.Contains("QUESTION 1", page);
            Assert.Contains("What is the capital of France?", page);
            Assert.Contains("<span>B. </span></td><td>Paris</td>", page);
            Assert.Contains("Correct Answer: B", page);
            Assert.Contains("Paris is the capital.", page);
        }
    }
}
