/*
 * Checks that the plain text importer splits text on QUESTION headers and turns each block into a
 * typed question. Text before the first header becomes the exam description. The file import and
 * the rich text import must give the same exam, and the dictionary import gives the raw blocks by
 * key. A missing file gives empty results instead of an exception.
 */
using System.IO;
using System.Text.RegularExpressions;
using DalviVo.Models;
using DalviVo.Utils;
using Xunit;

namespace Tests.TelneVel
{
    public class TextImportTests
    {
        /// <summary>
        /// "Answer: AC" names two letters and gives a multiple select question with indexes 0 and
        /// 2. "Answer: B" gives a single select question with index 1. The HOTSPOT and DRAG DROP
        /// lines choose the hot area and drag types.
        /// </summary>
        private const string Text = "About this exam\nQUESTION 1\nWhich are oceans?\nA. Pacific\nB. Sahara\nC. Atlantic\nAnswer: AC\nSahara is a desert.\n"
            + "QUESTION 2\nCapital of France?\nA. Berlin\nB. Paris\nAnswer: B\nQUESTION 3\nHOTSPOT\nClick the map.\nQUESTION 4\nDRAG DROP\nPlace the rivers.\n";

        /// <summary>
        /// The pattern is anchored at the start, so only lines that begin with "QUESTION " and a
        /// number start a new block.
        /// </summary>
        private static readonly Regex Header = new Regex("^QUESTION \\d+");

        private static void AssertExam(Exam exam)
        {
            Assert.Equal("About this exam", exam.Description);
            var questions = exam.ChildExams[0].Questions;
            Assert.Equal(4, questions.Count);
            var first = (MultipleChoiceQuestion)questions[0];
            Assert.Equal("Which are oceans?", first.Question);
            Assert.Equal(new[] { "Pacific", "Sahara", "Atlantic" }, first.Choices);
            Assert.Equal(new[] { 0, 2 }, first.CorrectAnswers);
            Assert.Equal(MultipleChoiceQuestion.AnswerTypeEnum.MultipleSelect, first.AnswerType);
            Assert.Equal("Sahara is a desert.", first.ExplanationReference);
            var second = (MultipleChoiceQuestion)questions[1];
            Assert.Equal(new[] { 1 }, second.CorrectAnswers);
            Assert.Equal(MultipleChoiceQuestion.AnswerTypeEnum.SingleSelect, second.AnswerType);
            Assert.IsType<HotAreaQuestion>(questions[2]);
            // The type keyword stays in the question text, and lines are joined with \n.
            Assert.Equal("HOTSPOT\nClick the map.", questions[2].Question);
            Assert.IsType<SelectAndPlaceQuestion>(questions[3]);
        }

        [Fact]
        public void TextAndFileImportsReadTheSameExam()
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, Text);
            var fromFile = FileHelper.ReadTextFileExam(path, Header);
            AssertExam(fromFile.Item2);
            AssertExam(FileHelper.ReadRichTextExam(Text, Header, true).Item2);
            // The block for each question leaves out its header line and the final newline.
            Assert.Equal("Which are oceans?\nA. Pacific\nB. Sahara\nC. Atlantic\nAnswer: AC\nSahara is a desert.", fromFile.Item1["Question 1"]);

            var dictionary = FileHelper.ReadTextFileToDictionary(path, Header, true);
            // The keys come back in file order, with Description first and then Question 1 to
            // Question 4.
            Assert.Equal(new[] { "Description", "Question 1", "Question 2", "Question 3", "Question 4" }, dictionary.Keys);
            Assert.Equal("About this exam", dictionary["Description"]);
        }

        [Fact]
        public void MissingFileGivesEmptyResults()
        {
            string path = Path.Combine(Path.GetTempPath(), "no-such-exam.txt");
            var result = FileHelper.ReadTextFileExam(path, Header);
            // A missing file gives an empty block dictionary and a null exam.
            Assert.Empty(result.Item1);
            Assert.Null(result.Item2);
            Assert.Empty(FileHelper.ReadTextFileToDictionary(path, Header, true));
        }
    }
}
