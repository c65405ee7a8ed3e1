/*
 * These tests check the HTML print preview that Ultis.getTopQuestionPreview and the
 * frmPrintPreview form build from the Sample exam. Each test calls the Preview helper, which fixes
 * the layout arguments so that only the filter and switch arguments change. The tests then look
 * for marker text in the returned HTML. The image tests check that pictures wider than the page
 * are scaled down with their aspect ratio kept. They also decode the answer images and read single
 * pixels to prove the correct areas are drawn.
 */
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using DalviVo.Models;
using DalviVo.Utils;
using TelneVel;
using TelneVel.Helper;
using Xunit;

namespace Tests.TelneVel
{
    public class PreviewTests
    {
        private static string Preview(Exam exam, int top = 0, bool group = false, bool section = false, bool range = false,
            List<string> names = null, int from = 0, int to = 0, bool question = true, bool answer = true, bool explanation = true)
        {
            // The all-questions mode is on only when none of the group, section or range filters
            // is chosen, so passing any filter turns it off.
            bool all = !group && !section && !range;
            // The same names list is passed for both the group and the section name arguments, and
            // the set filter decides which one is read. 500 is the page width that the image tests
            // also scale to.
            return Ultis.getTopQuestionPreview(exam, top, 500, 10, 10, 10, 10, "", all, group, section, range,
                names, names, 3, from, to, question, answer, explanation);
        }

        [Fact]
        public void AllGroupsWriteTitlePageAndEveryQuestion()
        {
            // With no filter and top 0, the page holds the title page and every question from both
            // groups.
            string page = Preview(Sample.Exam());
            Assert.Contains("Geography", page);
            Assert.Contains("Number: 100-101", page);
            Assert.Contains("Intro text", page);
            Assert.Contains("Group A", page);
            Assert.Contains("Capital of France?", page);
            // CorrectAnswers holds index 1, and the answer line shows it as the letter B, so
            // choice letters start at A for index 0.
            Assert.Contains("<span>B. </span>", page);
            Assert.Contains("Correct Answer: B", page);
            Assert.Contains("Paris it is.", page);
            Assert.Contains("Click the right box", page);
            Assert.Contains("Drag the red box", page);
            // The "Previewing" banner appears only when top limits the count, as the top: 1 case
            // in the next test shows.
            Assert.DoesNotContain("Previewing", page);
            // A null exam gives an empty string and does not throw.
            Assert.Equal(string.Empty, Preview(null));
        }

        [Fact]
        public void FiltersKeepOnlyTheChosenQuestions()
        {
            // Filtering by group name keeps only the drag question, which is the one question in
            // Group B.
            string groups = Preview(Sample.Exam(), group: true, names: new List<string> { "Group B" });
            Assert.DoesNotContain("Capital of France?", groups);
            Assert.Contains("Drag the red box", groups);

            // The section filter works across groups. S2 holds only the hot area question, while
            // both S1 questions are dropped.
            string sections = Preview(Sample.Exam(), section: true, names: new List<string> { "S2" });
            Assert.DoesNotContain("Capital of France?", sections);
            Assert.Contains("Click the right box", sections);
            Assert.DoesNotContain("Drag the red box", sections);
            Exam withEmptyGroup = Sample.Exam();
            // Group C has no questions set, and section filtering must still work when a group
            // like that is present.
            withEmptyGroup.ChildExams.Add(new ChildExam { Name = "Group C" });
            Assert.Contains("Click the right box", Preview(withEmptyGroup, section: true, names: new List<string> { "S2" }));

            // from 1 to 1 picks only the second question in document order, so the range counts
            // from zero across the groups.
            string range = Preview(Sample.Exam(), range: true, from: 1, to: 1);
            Assert.DoesNotContain("Capital of France?", range);
            Assert.Contains("Click the right box", range);
            Assert.DoesNotContain("Drag the red box", range);

            string top = Preview(Sample.Exam(), top: 1);
            Assert.Contains("Capital of France?", top);
            Assert.DoesNotContain("Click the right box", top);
            Assert.Contains("Previewing 1 questions", top);
        }

        [Fact]
        public void SwitchesLeaveTheirPartsOut()
        {
            // Each switch removes only its own part: without the question text, the answer line is
            // still written.
            string noQuestion = Preview(Sample.Exam(), question: false);
            Assert.DoesNotContain("QUESTION 1", noQuestion);
            Assert.Contains("Correct Answer: B", noQuestion);
            string noAnswer = Preview(Sample.Exam(), answer: false);
            Assert.DoesNotContain("Correct Answer", noAnswer);
            Assert.DoesNotContain("Answer Area", noAnswer);
            string noExplanation = Preview(Sample.Exam(), explanation: false);
            Assert.DoesNotContain("Explanation", noExplanation);
            Assert.Contains("Correct Answer: B", noExplanation);
        }

        [Fact]
        public void WideImagesAreScaledToThePageWidth()
        {
            // The width is capped at 500 and the height is scaled by the same factor: 400 × 500 /
            // 800 = 250.
            string tag = Ultis.process_Image_Question_Explanation("<p><img width=\"800\" height=\"400\" src=\"a.png\" ></p>", 500);
            Assert.Equal("<p><img width=\"500\" height=\"250\" src=\"a.png\" ></p>", tag);

            string wide = Sample.Png(1000, 600, Color.Blue);
            // The data URI path works on the pixels themselves. A 1000×600 image is resized to
            // 500×300, and both jpeg and png mime types are handled.
            string data = Ultis.process_Image_Question_Explanation("<img src=\"data:image/jpeg;base64," + wide + "\" >", 500);
            string resized = Regex.Match(data, "base64,([^\"]+)").Groups[1].Value;
            Assert.Equal(new Size(500, 300), ImageUtils.Base64ToImage(resized).Size);
            string png = Ultis.process_Image_Question_Explanation("<img src=\"data:image/png;base64," + wide + "\" >", 500);
            Assert.Equal(new Size(500, 300), ImageUtils.Base64ToImage(Regex.Match(png, "base64,([^\"]+)").Groups[1].Value).Size);
            // A tag with no width and no inline data passes through unchanged.
            Assert.Equal("<img src=\"a.png\" >", Ultis.process_Image_Question_Explanation("<img src=\"a.png\" >", 500));

            string narrow = Sample.Png(100, 60, Color.Blue);
            // A base64 image already narrower than the limit is returned as the same string.
            Assert.Equal(narrow, Ultis.base64String_ResizeImage(narrow, 500));
        }

        private static Bitmap AnswerImage(string page, string alt)
        {
            // The alt text is matched exactly as the page writes it, including "Answer Arear", and
            // the attributes use single quotes.
            string data = Regex.Match(page, "alt='" + alt + "' src='data:image/png;base64,([^']+)'").Groups[1].Value;
            // Copies the decoded image into a new Bitmap so that GetPixel works on an image the
            // test owns.
            return new Bitmap(ImageUtils.Base64ToImage(data));
        }

        [Fact]
        public void AnswerImagesShowTheCorrectAreas()
        {
            var form = new frmPrintPreview(Sample.Exam());
            // The form's page comes from its private ExamToHtmlString through reflection, so both
            // renderers can be checked with the same pixel assertions.
            string formPage = (string)typeof(frmPrintPreview).GetMethod("ExamToHtmlString", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form, null);
            MethodInfo formImages = typeof(frmPrintPreview).GetMethod("process_Image_Question_Explanation", BindingFlags.NonPublic | BindingFlags.Instance);
            // The form's own image method takes only the tag and leaves a plain file tag
            // unchanged.
            Assert.Equal("<img src=\"a.png\" >", formImages.Invoke(form, new object[] { "<img src=\"a.png\" >" }));
            foreach (string page in new[] { Preview(Sample.Exam()), formPage })
            {
                Bitmap hotArea = AnswerImage(page, "Answer Arear");
                // (5,5) lies in the wrong choice box (0,0,10,10) and stays white. (25,5) lies in
                // the correct box (20,0,10,10) and is marked.
                Assert.Equal(Color.White.ToArgb(), hotArea.GetPixel(5, 5).ToArgb());
                Assert.NotEqual(Color.White.ToArgb(), hotArea.GetPixel(25, 5).ToArgb());
                Bitmap placed = AnswerImage(page, "Correct Answer");
                // The red box from (0,10) is drawn into the target at (20,10), so (25,15) is red.
                // Its old spot at (5,15), red in the background, is now white.
                Assert.Equal(Color.Red.ToArgb(), placed.GetPixel(25, 15).ToArgb());
                Assert.Equal(Color.White.ToArgb(), placed.GetPixel(5, 15).ToArgb());
            }
            form.Dispose();
        }
    }
}
