/*
 * Builds the in-memory test exam used by the preview, start and listing tests. It has two groups,
 * three questions and the sections S1 and S2, and its pictures are made on the fly as base64 PNG
 * strings. The pixel positions in the hot area and drag questions are chosen to match the GetPixel
 * checks in PreviewTests.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using DalviVo.Models;

namespace Tests.TelneVel
{
    /// <summary>
    /// An exam with a question of each type, and the pictures it needs.
    /// </summary>
    internal static class Sample
    {
        public const string Key = "0123456789abcdef0123456789ABCDEF";

        /// <summary>
        /// Returns a base64 PNG filled with one color. When mark is given, a red rectangle is
        /// painted over it, which the drag question uses as the piece to move.
        /// </summary>
        public static string Png(int width, int height, Color color, Rectangle? mark = null)
        {
            using (var bitmap = new Bitmap(width, height))
            using (var graphics = Graphics.FromImage(bitmap))
            using (var stream = new MemoryStream())
            {
                graphics.Clear(color);
                if (mark != null)
                {
                    graphics.FillRectangle(Brushes.Red, mark.Value);
                }
                // The image is encoded before the using blocks end, so the stream still holds the
                // bytes that ToArray reads.
                bitmap.Save(stream, ImageFormat.Png);
                return Convert.ToBase64String(stream.ToArray());
            }
        }

        public static RectangleInfo Rect(int x, int y, int width, int height)
        {
            return new RectangleInfo { X = x, Y = y, Width = width, Height = height };
        }

        /// <summary>
        /// Each call builds a new exam, so a test can change its copy without affecting other
        /// tests.
        /// </summary>
        public static Exam Exam()
        {
            return new Exam
            {
                Id = "exam-1", Name = "Exam 1", Title = "Geography", Number = "100-101", FileVersion = "1.0",
                PassingScore = 700, TimeLimit = 90, Description = "Intro text", Sections = new List<string> { "S1", "S2" },
                ChildExams = new List<ChildExam>
                {
                    new ChildExam
                    {
                        // Group A has two questions: a multiple choice question in S1 and a hot
                        // area question in S2. Group B has one drag question in S1, so the exam
                        // has three questions in total.
                        Name = "Group A",
                        Questions = new List<BaseQuestion>
                        {
                            new MultipleChoiceQuestion
                            {
                                // CorrectAnswers uses zero-based indexes into Choices, so 1 means
                                // "Paris", which the preview shows as B.
                                QuestionType = BaseQuestion.QuestionTypeEnum.MultipleChoice, Question = "Capital of France?", Section = "S1",
                                Choices = new List<string> { "Berlin", "Paris", "Rome" }, CorrectAnswers = new List<int> { 1 }, ExplanationReference = "Paris it is."
                            },
                            new HotAreaQuestion
                            {
                                QuestionType = BaseQuestion.QuestionTypeEnum.HotArea, Question = "Click the right box", Section = "S2",
                                BackgroundImage = Png(40, 30, Color.White),
                                Choices = new List<RectangleInfo> { Rect(0, 0, 10, 10), Rect(20, 0, 10, 10) },
                                CorrectAnswers = new List<RectangleInfo> { Rect(20, 0, 10, 10) }
                            }
                        }
                    },
                    new ChildExam
                    {
                        Name = "Group B",
                        Questions = new List<BaseQuestion>
                        {
                            new SelectAndPlaceQuestion
                            {
                                // The red box at (0,10) is the correct answer, and it should be
                                // placed on the single target at (20,10). Both areas are 10×10.
                                QuestionType = BaseQuestion.QuestionTypeEnum.DragAndDrop, Question = "Drag the red box", Section = "S1",
                                BackgroundImage = Png(40, 30, Color.White, new Rectangle(0, 10, 10, 10)),
                                Targets = new List<RecInfo> { new RecInfo { Info = Rect(20, 10, 10, 10) } },
                                CorrectAnswers = new List<RectangleInfo> { Rect(0, 10, 10, 10) }
                            }
                        }
                    }
                }
            };
        }
    }
}
