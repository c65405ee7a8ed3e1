/*
 * Renders an exam as one HTML page for screen preview or print, with a title page followed by each
 * group and its questions. getTopQuestionPreview first narrows a clone of the exam by group names,
 * sections or a position range. It then walks the groups, writing question text, choices, answers,
 * sections and explanations as its boolean flags ask, and stops after topQuestion questions unless
 * that is zero. Rich text goes through Rtf2Html and then process_Image_Question_Explanation, which
 * shrinks oversized img tags. Base64 images go through base64String_ResizeImage, and answer images
 * are drawn with System.Drawing when none is stored.
 */
using Rectangle = System.Drawing.Rectangle;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using DalviVo.Models;
using DalviVo.Utils;
using ValvaRel_Libs;

namespace TelneVel.Helper
{
    /// <summary>
    /// Holds only static methods and no fields, so no state is shared between calls and they can be
    /// used in any order.
    /// </summary>
    public class Ultis
    {
        /// <summary>
        /// Returns the complete HTML document, string.Empty when exam is null, and null when any
        /// step throws, such as a bad image or a non-numeric width in an img tag. rbAllValue
        /// overrides the three filter flags, and among those, groups beats sections and sections
        /// beats range. A topQuestion of zero means no cap. widthA4_A3 is the pixel width that
        /// images are shrunk to, page_width is raw CSS placed in the style element, and top, right,
        /// bottom and left become body padding in millimetres.
        /// </summary>
        public static string getTopQuestionPreview(Exam exam, int topQuestion, int widthA4_A3, int top, int right, int bottom, int left, string page_width, bool rbAllValue, bool rbGroupExamsValue, bool rbSectionsValue, bool rbTakeRangeValue,List<string> groups,List<string> sections,int allQuestion, int fromNumber, int toNumber, bool ckQuestionValue, bool cbAnswerValue, bool cbExplanValue, bool is_printpreview = false)
        {
            try
            {
                if (exam == null)
                {
                    return string.Empty;
                }

                // Counts questions already written, across all groups, for the topQuestion cap.
                int cQ = 0;
                StringBuilder sb = new StringBuilder();

                // The title block ends with a forced page break, so the questions begin on a new
                // printed page.
                string strTitle = "<div style='page-break-after: always;clear:both;'><div style='font-weight:bold; text-align:center; font-size:16px;'>" + exam.Title + "</div>";
                strTitle += "<div style='text-align:right; font-size:12pt;'><span>Number: " + exam.Number + "</span><br /> <span>Passing Score: " + exam.PassingScore.ToString() + "</span><br /> <span>Time Limit: " + exam.TimeLimit.ToString() + "</span><br /> <span>File Version: " + exam.FileVersion + "</span><br /> </div>";

                // The description is converted from RTF to HTML, but unlike question text its img
                // tags are not shrunk.
                string strDescription = Rtf2Html.ToHtml(exam.Description);
                strTitle += "<div style='margin-top:100px; font-weight:bold'>" + strDescription + "</div><div class='appendix'></div></div> \f";
                sb.Append(strTitle);

                // Each filter below builds its result from a Clone of exam, while the values it
                // tests are read from exam itself.
                Exam cExam = exam.Clone() as Exam;
                // Taken before any filter; the range filter uses it as the group count for both
                // exam and its clone.
                int cChildSize = cExam.ChildExams.Count;
                if (!rbAllValue)
                {
                    if (rbGroupExamsValue)
                    {
                        Exam e2 = cExam.Clone() as Exam;
                        int iInt = cExam.ChildExams.Count;
                        // The list is rebuilt rather than pruned, so groups keep their order in
                        // exam, and a name given twice in groups still adds its group only once.
                        e2.ChildExams = new List<ChildExam>();
                        for (int j = 0; j < iInt; j++)
                        {
                            string name = exam.ChildExams[j].Name;
                            if (groups.Contains(name))
                            {
                                // Group objects added here come from exam, not from the clone.
                                e2.ChildExams.Add(exam.ChildExams[j]);
                            }
                        }
                        // Groups whose names are not listed are left out entirely, names and
                        // descriptions included.
                        cExam = e2;
                    }
                    else if (rbSectionsValue)
                    {
                        Exam e3 = exam.Clone() as Exam;
                        int kCount = exam.ChildExams.Count;
                        // Groups and questions are walked from last to first, so each removal
                        // leaves the positions still to be visited unchanged.
                        for (int j2 = 0; j2 < kCount; j2++)
                        {
                            // A group with null Questions counts as empty and is skipped.
                            int iCount = exam.ChildExams[kCount - 1 - j2].Questions?.Count ?? 0;
                            for (int i = 0; i < iCount; i++)
                            {
                                string section = exam.ChildExams[kCount - 1 - j2].Questions[iCount - 1 - i].Section;
                                // A question with no section is dropped whenever this filter is
                                // active, whatever the sections list holds.
                                if (string.IsNullOrEmpty(section) || !sections.Contains(section))
                                {
                                    // Removal is by object from the clone's list, at the same
                                    // position the test read from exam.
                                    e3.ChildExams[kCount - 1 - j2].Questions.Remove(e3.ChildExams[kCount - 1 - j2].Questions[iCount - 1 - i]);
                                }
                            }
                        }
                        cExam = e3;
                    }
                    else if (rbTakeRangeValue)
                    {
                        Exam e4 = exam.Clone() as Exam;
                        // After this decrement allQuestion is treated as the zero-based position
                        // of the last question, and it drops by one per question as the loop walks
                        // backwards. Example: with 5 questions, fromNumber 1 and toNumber 2,
                        // positions 4, 3 and 0 are removed and positions 1 and 2 are kept.
                        allQuestion--;
                        for (int j3 = 0; j3 < cChildSize; j3++)
                        {
                            // Groups with null Questions add no positions, so they do not move the
                            // counter.
                            if (exam.ChildExams[cChildSize - 1 - j3].Questions != null)
                            {
                                int count3 = exam.ChildExams[cChildSize - 1 - j3].Questions.Count;
                                for (int i2 = 0; i2 < count3; i2++)
                                {
                                    // A question is kept only when fromNumber <= position <=
                                    // toNumber, so both bounds are inclusive.
                                    if (fromNumber > allQuestion || toNumber < allQuestion)
                                    {
                                        e4.ChildExams[cChildSize - 1 - j3].Questions.Remove(e4.ChildExams[cChildSize - 1 - j3].Questions[count3 - 1 - i2]);
                                    }
                                    allQuestion--;
                                }
                            }
                        }
                        // Groups emptied by the range filter stay in place and still print their
                        // name.
                        cExam = e4;
                    }
                }

                sb.Append("<div style='margin-top:20px; '>");
                for (int i3 = 0; i3 < cExam.ChildExams.Count; i3++)
                {
                    // The groups iterated here come from the filtered copy, or from the clone when
                    // rbAllValue is set.
                    ChildExam child = cExam.ChildExams[i3];
                    // This check is repeated before each group, so the outer loop stops as soon as
                    // the cap is reached, before the next group's name is written.
                    if (topQuestion != 0 && cQ >= topQuestion)
                    {
                        break;
                    }
                    // The group name is written into the HTML as it stands, without escaping.
                    sb.Append("<br /><span style='font-weight:bold'>" + child.Name + "</span><br />");

                    #region ChildExam Description
                    // Only groups whose Type is 1 get their description, which appears before the
                    // group's questions.
                    if (child.Type == 1)
                    {
                        sb.Append("<div style='margin-top:20px;'>" + Rtf2Html.ToHtml(child.Description) + "</div><div class='appendix'></div> ");
                    }
                    #endregion

                    #region question
                    if (child.Questions != null)
                    {
                        for (int j4 = 0; j4 < child.Questions.Count; j4++)
                        {
                            if (topQuestion != 0 && cQ >= topQuestion)
                            {
                                break;
                            }
                            // A question is counted before it is rendered, so it uses up the cap
                            // even if no flag writes anything for it.
                            cQ++;
                            BaseQuestion q = child.Questions[j4];

                            // The div opened here stays open through the type-specific output and
                            // is closed after it under the same flag, so the two checks must stay
                            // in step.
                            if (ckQuestionValue)
                            {
                                sb.Append("<div style='margin-top:20px;'>");
                                // Numbering restarts at 1 in each group and follows the filtered
                                // list, so after a filter the numbers are positions rather than
                                // the original numbers.
                                sb.Append("<span style='font-weight:bold'>QUESTION " + (j4 + 1).ToString() + "</span><br />");
                                sb.Append("<div id='question' style='margin-top:0px;'>");
                                // Question text goes from RTF to HTML, and then its img tags are
                                // shrunk to widthA4_A3.
                                sb.Append(process_Image_Question_Explanation(Rtf2Html.ToHtml(q.Question), widthA4_A3));
                                sb.Append("</div>");
                            }

                            // Only these three question types produce output of their own; any
                            // other BaseQuestion shows only its number and text.
                            if (q is MultipleChoiceQuestion)
                            {
                                MultipleChoiceQuestion question = q as MultipleChoiceQuestion;
                                if (ckQuestionValue && question.Choices != null)
                                {
                                    // Print preview gives the table a top margin, while the screen
                                    // view starts it with an empty row of two cells.
                                    if (is_printpreview)
                                    {
                                        sb.Append("<div id='answer' style='margin-top:10px'><table>");
                                    }
                                    else
                                    {
                                        sb.Append("<div id='answer'><table>");
                                        sb.Append("<tr ><td style='padding:0px 0'></td>");
                                        sb.Append("<td style='padding:0px 0'></td>");
                                        sb.Append("</tr>");
                                    }

                                    for (int j5 = 0; j5 < question.Choices.Count; j5++)
                                    {
                                        // Choice letters come from the index: 0 + 65 gives 'A', 1
                                        // gives 'B', and so on.
                                        sb.Append("<tr style='line-height:15px;'><td style='vertical-align: top; text-align: left;'><span>" + ((char)(j5 + 65)).ToString() + ". </span></td>");
                                        sb.Append("<td style='vertical-align: top; text-align: left;'>" + Rtf2Html.ToHtml(question.Choices[j5]) + "</td>");
                                        sb.Append("</tr>");
                                    }
                                    sb.Append("</table></div>");
                                }
                                // CorrectAnswers holds zero-based choice indices that become the
                                // same letters, so [0, 2] prints as "A, C"; a null list prints no
                                // letters.
                                List<char> corres = new List<char>();
                                if (question.CorrectAnswers != null)
                                {
                                    for (int j6 = 0; j6 < question.CorrectAnswers.Count; j6++)
                                    {
                                        corres.Add((char)(question.CorrectAnswers[j6] + 65));
                                    }
                                }
                                // This block is written even when every flag is off, and then it
                                // is empty.
                                sb.Append("<div id='reffer' style='margin-top:15px;'>");
                                if (cbAnswerValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Correct Answer: " + string.Join(", ", corres) + "</span><br />");
                                }
                                if (ckQuestionValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Section: " + question.Section + "</span><br />");
                                }
                                // Unlike the other two types, here the Explanation label is left
                                // out when there is no explanation.
                                if (cbExplanValue && question.ExplanationReference != null)
                                {
                                    sb.Append("<span style='font-weight:bold'>Explanation: </span><br />");
                                    sb.Append("<div id='explanation'>");
                                    sb.Append(process_Image_Question_Explanation(Rtf2Html.ToHtml(question.ExplanationReference), widthA4_A3));
                                    sb.Append("</div>");
                                }

                                sb.Append("</div>");
                            }
                            else if (q is SelectAndPlaceQuestion)
                            {
                                SelectAndPlaceQuestion question2 = q as SelectAndPlaceQuestion;
                                if (ckQuestionValue)
                                {
                                    sb.Append("<div id='hotarea' style='margin-top:10px'>");
                                    sb.Append("<span style='font-weight:bold'>Select and Place:</span><br />");
                                    // The background is shrunk to the page width before it is
                                    // embedded.
                                    if (question2.BackgroundImage != null && question2.BackgroundImage != "")
                                    {
                                        sb.Append("<img  id='base64ImageForDisplay' alt='Select and Place' src='data:image/png;base64," + base64String_ResizeImage(question2.BackgroundImage, widthA4_A3) + "' style='max-width:100%'>");
                                    }
                                    sb.Append("</div>");
                                }

                                // Answer output depends only on cbAnswerValue, so answers can
                                // appear without the question image.
                                if (cbAnswerValue)
                                {
                                    sb.Append("<div id='answer-hotarea' style='margin-top:10px'>");
                                    sb.Append("<span style='font-weight:bold'>Correct Answer:</span><br />");
                                    // A stored answer image is used as it is; otherwise one is
                                    // built from the background and the placement rectangles.
                                    if (question2.CorrectImageAnswer != null && question2.CorrectImageAnswer != "")
                                    {
                                        sb.Append("<img id='base64ImageForDisplay' alt='Correct Answer' src='data:image/png;base64," + base64String_ResizeImage(question2.CorrectImageAnswer, widthA4_A3) + "' style='max-width:100%'>");
                                    }
                                    else
                                    {
                                        if (question2.BackgroundImage != null && question2.BackgroundImage != "")
                                        {
                                            // Drawing is done on a new Bitmap copy of the decoded
                                            // background.
                                            Bitmap image = new Bitmap(ImageUtils.Base64ToImage(question2.BackgroundImage));
                                            List<RectangleInfo> leftListDrop = question2.CorrectAnswers ?? new List<RectangleInfo>();
                                            // CorrectAnswers gives each item's source rectangle
                                            // and Targets gives where it goes; the two are paired
                                            // by index.
                                            List<Rectangle> rightListRec = (question2.Targets ?? new List<RecInfo>()).Select(t => new Rectangle(t.Info.X, t.Info.Y, t.Info.Width, t.Info.Height)).ToList();
                                            // If either list is empty, the background is embedded
                                            // unchanged as the answer.
                                            if (leftListDrop.Count > 0 && rightListRec.Count > 0)
                                            {
                                                Rectangle[] recs = rightListRec.ToArray();
                                                RectangleInfo[] dropRec = leftListDrop.ToArray();
                                                for (int j7 = 0; j7 < recs.Length; j7++)
                                                {
                                                    // Pairs stop at the shorter list, and extra targets
                                                    // or source rectangles are ignored.
                                                    if (j7 >= dropRec.Length)
                                                    {
                                                        break;
                                                    }
                                                    // Rectangles with width or height of 1 or less are
                                                    // skipped.
                                                    if (dropRec[j7].Width > 1 && dropRec[j7].Height > 1)
                                                    {
                                                        // A white box the size of the item, used to blank
                                                        // its source area.
                                                        Bitmap bm = new Bitmap(dropRec[j7].Width, dropRec[j7].Height);
                                                        using (Graphics g2 = Graphics.FromImage(bm))
                                                        {
                                                            Rectangle rect = new Rectangle(0, 0, dropRec[j7].Width, dropRec[j7].Height);
                                                            g2.FillRectangle(Brushes.White, rect);
                                                        }
                                                        // The source rectangle is read in pixels of the
                                                        // unscaled background.
                                                        Rectangle parent = new Rectangle(dropRec[j7].X, dropRec[j7].Y, dropRec[j7].Width, dropRec[j7].Height);
                                                        // The piece is cut out before anything is painted on
                                                        // the image. Otherwise, when DragType is SingleInstance,
                                                        // it would copy the white box drawn over the drop area.
                                                        Image subimage = image.Clone(parent, image.PixelFormat);
                                                        using (Graphics g3 = Graphics.FromImage(image))
                                                        {
                                                            PointF recPointF = new PointF(recs[j7].X, recs[j7].Y);
                                                            PointF dropPointF = new PointF(dropRec[j7].X, dropRec[j7].Y);
                                                            // When DragType is SingleInstance the source area is
                                                            // blanked white, which shows the item as moved rather
                                                            // than copied.
                                                            if (question2.DragType == SelectAndPlaceQuestion.DragTypeEnum.SingleInstance)
                                                            {
                                                                // The white box goes down before the item is pasted,
                                                                // so where the target overlaps the source, the
                                                                // pasted item stays on top.
                                                                g3.DrawImage(bm, dropPointF);
                                                            }
                                                            // The item is pasted with its top-left corner at the
                                                            // target's top-left corner; the target's width and
                                                            // height are unused, so the item keeps its own size.
                                                            g3.DrawImage(subimage, recPointF);
                                                        }
                                                    }
                                                }
                                            }
                                            // The edited bitmap is encoded to bytes with
                                            // ImageConverter, turned into base64, then shrunk to
                                            // the page width like any other image.
                                            ImageConverter converter = new ImageConverter();
                                            string base64String_Merge = Convert.ToBase64String((byte[])converter.ConvertTo(image, typeof(byte[])));
                                            sb.Append("<img id='base64ImageForDisplay' alt='Correct Answer' src='data:image/png;base64," + base64String_ResizeImage(base64String_Merge, widthA4_A3) + "' style='max-width:100%'>");
                                        }
                                    }
                                    sb.Append("</div>");
                                }

                                sb.Append("<div id='reffer' style='margin-top:5px;'>");
                                if (ckQuestionValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Section: " + question2.Section + "</span><br />");
                                }
                                // Here the Explanation label is written whenever the flag is set,
                                // even when there is no explanation.
                                if (cbExplanValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Explanation:</span><br />");
                                    if (question2.ExplanationReference != null)
                                    {
                                        sb.Append("<div id='explanation'>" + process_Image_Question_Explanation(Rtf2Html.ToHtml(question2.ExplanationReference), widthA4_A3) + "</div>");
                                    }
                                }
                                sb.Append("</div>");
                            }
                            else if (q is HotAreaQuestion)
                            {
                                HotAreaQuestion question3 = q as HotAreaQuestion;
                                if (ckQuestionValue)
                                {
                                    sb.Append("<div id='hotarea' style='margin-top:10px'>");
                                    sb.Append("<span style='font-weight:bold'>Hot Area:</span><br />");
                                    if (question3.BackgroundImage != null && question3.BackgroundImage != "")
                                    {
                                        sb.Append("<img id='base64ImageForDisplay' alt='Hot Area' src='data:image/png;base64," + base64String_ResizeImage(question3.BackgroundImage, widthA4_A3) + "' style='max-width:100%'>");
                                    }
                                    sb.Append("</div>");
                                }

                                if (cbAnswerValue)
                                {
                                    sb.Append("<div id='answer-hotarea' style='margin-top:10px'>");
                                    sb.Append("<span style='font-weight:bold'>Answer Area:</span><br />");
                                    // As with drag-and-drop, a stored answer image wins; otherwise
                                    // the areas are drawn onto the background.
                                    if (question3.CorrectImageAnswer != null && question3.CorrectImageAnswer != "")
                                    {
                                        sb.Append("<img id='base64ImageForDisplay' alt='Answer Arear' src='data:image/png;base64," + base64String_ResizeImage(question3.CorrectImageAnswer, widthA4_A3) + "' style='max-width:100%'>");
                                    }
                                    else
                                    {
                                        if (question3.BackgroundImage != null && question3.BackgroundImage != "")
                                        {
                                            Bitmap image2 = new Bitmap(ImageUtils.Base64ToImage(question3.BackgroundImage));
                                            // Choices are only outlined, while CorrectAnswers are
                                            // outlined and then shaded, so the correct areas stand
                                            // out from the other choices.
                                            List<Rectangle> parentRecs = (question3.Choices ?? new List<RectangleInfo>()).Select(r => new Rectangle(r.X, r.Y, r.Width, r.Height)).ToList();
                                            List<Rectangle> answerRec = (question3.CorrectAnswers ?? new List<RectangleInfo>()).Select(r => new Rectangle(r.X, r.Y, r.Width, r.Height)).ToList();
                                            // Alpha 100 of 255 makes the grey fill partly
                                            // see-through, so the picture under a correct area
                                            // stays visible.
                                            SolidBrush answerBrush = new SolidBrush(Color.FromArgb(100, Color.FromArgb(195, 195, 195)));
                                            if (parentRecs.Count > 0)
                                            {
                                                using (Graphics graph3 = Graphics.FromImage(image2))
                                                {
                                                    graph3.DrawRectangles(new Pen(SystemColors.ActiveBorder), parentRecs.ToArray());
                                                }
                                            }
                                            // Correct areas are drawn after the choice outlines,
                                            // so their shading lies over any outline they share.
                                            if (answerRec.Count > 0)
                                            {
                                                using (Graphics graphics2 = Graphics.FromImage(image2))
                                                {
                                                    graphics2.DrawRectangles(new Pen(SystemColors.ActiveBorder), answerRec.ToArray());
                                                    graphics2.FillRectangles(answerBrush, answerRec.ToArray());
                                                }
                                            }
                                            
                                            ImageConverter converter2 = new ImageConverter();
                                            string base64String_Merge2 = Convert.ToBase64String((byte[])converter2.ConvertTo(image2, typeof(byte[])));
                                            sb.Append("<img id='base64ImageForDisplay' alt='Answer Arear' src='data:image/png;base64," + base64String_ResizeImage(base64String_Merge2, widthA4_A3) + "' style='max-width:100%'>");
                                        }
                                    }
                                    sb.Append("</div>");
                                }

                                sb.Append("<div id='reffer' style='margin-top:5px;'>");
                                if (ckQuestionValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Section: " + question3.Section + "</span><br />");
                                }
                                if (cbExplanValue)
                                {
                                    sb.Append("<span style='font-weight:bold'>Explanation:</span><br />");
                                    if (question3.ExplanationReference != null)
                                    {
                                        sb.Append("<div id='explanation'>" + process_Image_Question_Explanation(Rtf2Html.ToHtml(question3.ExplanationReference), widthA4_A3) + "</div>");
                                    }
                                }
                                sb.Append("</div>");
                            }

                            // Closes the question div opened under the same flag.
                            if (ckQuestionValue)
                            {
                                sb.Append("</div>");
                            }
                        }
                    }
                    #endregion
                }
                // Closes the wrapper opened before the group loop.
                sb.Append("</div>");
                // With a cap set, this banner states the cap as the number previewed, even when
                // the exam has fewer questions than that.
                if (topQuestion != 0)
                {
                    sb.Append("<div style='width:100%; height:20px'></div><div style='text-align:center;padding: 20px; background: #CCC;border-radius: 25px; width:100%; margin-top:20px '><div style='width:100%; height:15px'>&nbsp;</div><span style='padding-top:20px;font-weight:bold; display:block;font-size: 16px;margin-top:20px '>Previewing " + topQuestion.ToString() + " questions</span><br /><span style='font-weight:bold; font-size: 18px; display:block;padding-bottom:20px; margin-bottom:20px'>More questions when click SAVE button.</span><div style='width:100%; height:15px'>&nbsp;</div></div>");
                }
                // page_width goes into the style element as it stands, so it must be valid CSS.
                string result = "<html><head><style> " + page_width + " img {max-width:100%}@media print {img {max-width:100%} .pagebreak { clear: both; page-break-before: always; }}</style></head><body style='font-family: Calibri,sans-serif;font-size: 12pt;padding-top:" + top.ToString() + "mm; padding-right:" + right.ToString() + "mm;padding-bottom:" + bottom.ToString() + "mm;padding-left:" + left.ToString() + "mm;'>" + sb.ToString() + "</body></html>";
                return result;
            }
            catch (Exception)
            {
                // Any exception from conversion, image work or parsing ends here, so callers get
                // null rather than a partial page.
                return null;
            }
        }

        /// <summary>
        /// Shrinks a base64 image to the given pixel width, keeping its aspect ratio, and returns
        /// it as base64. An image no wider than width comes back as the very same string, not
        /// re-encoded.
        /// </summary>
        public static string base64String_ResizeImage(string inputBase64, int width)
        {
            using (Image decoded = ImageUtils.Base64ToImage(inputBase64))
            using (Bitmap image = new Bitmap(decoded))
            if (image != null)
            {
                if (image.Width <= width)
                {
                    return inputBase64;
                }
                // Example: a 1600x1200 image with width 800 gives proportion 0.5 and an 800x600
                // result; a fractional height is cut down by the int cast.
                float proportion = (float)width / image.Width;
                float heightImage = image.Height * proportion;
                Bitmap bm = new Bitmap(width, (int)heightImage);
                using (Graphics graph = Graphics.FromImage(bm))
                {
                    // High-quality settings for every stage of drawing, to limit blur and jagged
                    // edges when shrinking.
                    graph.InterpolationMode = InterpolationMode.HighQualityBicubic;
                    graph.SmoothingMode = SmoothingMode.HighQuality;
                    graph.PixelOffsetMode = PixelOffsetMode.HighQuality;
                    graph.CompositingQuality = CompositingQuality.HighQuality;
                    graph.DrawImage(image, 0f, 0f, width, heightImage);
                }
                // The new bitmap is encoded through ImageConverter and disposed once its base64
                // text is made.
                ImageConverter converter = new ImageConverter();
                string resized = Convert.ToBase64String((byte[])converter.ConvertTo(bm, typeof(byte[])));
                bm.Dispose();
                return resized;
            }
            return string.Empty;
        }

        /// <summary>
        /// Rewrites img tags in an HTML string to fit widthA4_A3. A tag with a width attribute
        /// wider than that gets the width set to widthA4_A3 and its height scaled by the same
        /// ratio. A tag without width has its base64 data-URI image shrunk through
        /// base64String_ResizeImage instead. The rest of the HTML is returned unchanged.
        /// </summary>
        public static string process_Image_Question_Explanation(string document, int widthA4_A3)
        {
            List<string> string_img = new List<string>();
            // Matches whole opening img tags, in any letter case.
            Regex reImg = new Regex("<(img)\\b[^>]*>", RegexOptions.IgnoreCase);
            MatchCollection matchCollection = reImg.Matches(document);
            for (int i = 0, iInt = matchCollection.Count; i < iInt; i++)
            {
                string_img.Add(matchCollection[i].Value);
            }
            if (string_img.Count > 0)
            {
                // Each pattern needs a space after the value, and the lazy match stops at the
                // first space, so an attribute that ends right at '>' with no space after it is
                // not found.
                string pattern_width = "width=(.*?) ";
                string pattern_height = "height=(.*?) ";
                string pattern_src = "src=(.*?) ";
                Regex regex_max_width = new Regex(pattern_width, RegexOptions.IgnoreCase);
                Regex regex_max_src = new Regex(pattern_src, RegexOptions.IgnoreCase);
                Regex regex_max_height = new Regex(pattern_height, RegexOptions.IgnoreCase);

                // Tags come from the first scan, so each is searched for in the document by its
                // original text.
                foreach (string item in string_img)
                {
                    MatchCollection match_widths = regex_max_width.Matches(item);
                    if (match_widths != null && match_widths.Count > 0)
                    {
                        for (int j = 0, jInt = match_widths.Count; j < jInt; j++)
                        {
                            string string_width = match_widths[j].Value;
                            // Only the width=" prefix and the quotes are removed, and the rest
                            // must parse as an integer, so a value such as 50% makes int.Parse
                            // throw.
                            string result_width = string_width.Replace("width=\"", "").Replace("\"", "").Trim();
                            if (!string.IsNullOrEmpty(result_width) && int.Parse(result_width) > widthA4_A3)
                            {
                                // Example: width="1200" height="900" with widthA4_A3 600 gives
                                // proportion 0.5, so the tag becomes width="600" height="450".
                                float proportion = (float)widthA4_A3 / int.Parse(result_width);
                                string new_width_input = "width=\"" + widthA4_A3.ToString() + "\" ";
                                string new_item = item.Replace(string_width, new_width_input);
                                MatchCollection match_heights = regex_max_height.Matches(item);
                                if (match_heights != null && match_heights.Count > 0)
                                {
                                    // Only the first height match is used.
                                    string string_height = match_heights[0].Value;
                                    string result_height = string_height.Replace("height=\"", "").Replace("\"", "").Trim();
                                    if (!string.IsNullOrEmpty(result_height))
                                    {
                                        float new_height = int.Parse(result_height) * proportion;
                                        // The scaled height is cut down to an integer.
                                        string new_height_input = "height=\"" + ((int)new_height).ToString() + "\" ";
                                        new_item = new_item.Replace(match_heights[0].Value, new_height_input);
                                    }
                                }
                                // String.Replace swaps every identical copy of the tag in the
                                // document, not just this one.
                                document = document.Replace(item, new_item);
                            }
                        }
                    }
                    else
                    {
                        // Reached only for tags with no width attribute that the width pattern can
                        // find.
                        MatchCollection match_srcs = regex_max_src.Matches(item);
                        if (match_srcs != null && match_srcs.Count > 0)
                        {
                            for (int z = 0; z < match_srcs.Count; z++)
                            {
                                // The data-URI prefix of any image type is stripped. A source that
                                // is not a data URI is left as it stands.
                                Match data_prefix = Regex.Match(match_srcs[z].Value, "src=\"data:image/[^;]*;base64,", RegexOptions.IgnoreCase);
                                if (!data_prefix.Success)
                                {
                                    continue;
                                }
                                // What remains is the raw base64 payload, with its quotes removed.
                                string result_src = match_srcs[z].Value.Replace(data_prefix.Value, "").Replace("\"", "").Trim();
                                string base64String_ResizeResult = base64String_ResizeImage(result_src, widthA4_A3);
                                // The rewritten source is always labelled image/jpeg, whatever
                                // type the original data URI named.
                                string base64String_ResizeResult_final = "src=\"data:image/jpeg;base64," + base64String_ResizeResult + "\" ";
                                string new_item_z = item.Replace(match_srcs[z].Value, base64String_ResizeResult_final);
                                document = document.Replace(item, new_item_z);
                            }
                        }
                    }
                }
            }
            // The document is returned unchanged when it has no img tags or none needed rewriting.
            return document;
        }
    }
}
