/*
 * Builds a printable HTML page from an exam and opens the browser control's print preview dialog
 * for it. The constructor starts PreviewPDF. PreviewPDF shows the loading picture, runs
 * stringAllHtml on a thread-pool thread and then loads the finished htmlAll into webPreview, whose
 * DocumentCompleted handler opens the preview. stringAllHtml wraps the output of ExamToHtmlString.
 * That method writes a title page, then each question of every child exam by kind, with its
 * answers, section and explanation. Images are kept to at most widthA4_A3 pixels wide, either by
 * re-encoding base64 data in base64String_ResizeImage or by rewriting img attributes in
 * process_Image_Question_Explanation.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using System.Windows.Forms;
using DalviVo.Models;
using DalviVo.Utils;
using ValvaRel_Libs;

namespace TelneVel
{
    public partial class frmPrintPreview : Form
    {
        /// <summary>
        /// The exam being previewed. The constructor replaces it with its argument before any HTML
        /// is built. A null argument leaves the page body empty, because stringAllHtml checks for
        /// null.
        /// </summary>
        Exam exam = new Exam();
        /// <summary>
        /// CSS that forces a page break before and after every div with class chapter or appendix.
        /// The title page ends with such an empty appendix div, so the questions start on a new
        /// page.
        /// </summary>
        readonly string style_page_break = "div.chapter, div.appendix {page-break-after: always;page-break-before: always;clear:both;}";
        /// <summary>
        /// Spliced verbatim into the style block of the generated page by stringAllHtml.
        /// </summary>
        string page_a4 = "";
        /// <summary>
        /// Maximum image width in pixels used everywhere. Base64 images wider than this are scaled
        /// down to it. Img width attributes above it are rewritten to it, and the height is scaled
        /// by the same ratio.
        /// </summary>
        readonly int widthA4_A3 = 500;
        /// <summary>
        /// The finished page. stringAllHtml writes it on a thread-pool thread, and PreviewPDF reads
        /// it on the UI thread only after the await has completed.
        /// </summary>
        string htmlAll = string.Empty;
        /// <summary>
        /// Holds the result of stringAllHtml. That method either returns true or throws, so a
        /// failed build reaches the catch in PreviewPDF.
        /// </summary>
        bool isOK = true;
        public frmPrintPreview(Exam _exam)
        {
            // The controls must exist before PreviewPDF runs, because it changes their visibility
            // straight away.
            InitializeComponent();
            exam = _exam;
            // PreviewPDF is async void, so the constructor returns at its first await and the form
            // can be shown while the HTML is still being built. Exceptions are handled inside
            // PreviewPDF, not here.
            PreviewPDF();
        }

        private async void PreviewPDF()
        {
            try
            {
                // The animated loading picture stays up for the whole build, and the browser is
                // hidden meanwhile.
                this.pbLoading.Visible = true;
                this.webPreview.Visible = false;
                htmlAll = string.Empty;
                // Building runs off the UI thread so the form stays responsive; the building code
                // reads exam data and images but no controls. An exception from stringAllHtml is
                // rethrown by this await and lands in the catch below.
                await Task.Run(async () =>
                {
                    isOK = await stringAllHtml();
                });
                if (isOK)
                {
                    this.pbLoading.Visible = false;
                    this.btnBackToMain.Visible = true;
                    // Setting DocumentText loads the page asynchronously. When loading completes,
                    // webBrowser_DocumentCompleted opens the print preview.
                    this.webPreview.DocumentText = htmlAll;
                    this.webPreview.DocumentCompleted += webBrowser_DocumentCompleted;
                }
            }
            catch (Exception)
            {
                // Reached when building fails, including when ExamToHtmlString returns null. The
                // loading picture stays visible and no preview is loaded.
                MessageBox.Show("An error occurred while performing the setup. Please try again!", Constants.ConverterTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// Runs each time webPreview finishes loading a document, and opens the browser control's
        /// print preview dialog over the loaded page.
        /// </summary>
        private void webBrowser_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
        {
            this.webPreview.ShowPrintPreviewDialog();
        }

        /// <summary>
        /// Summary: Convert binding all to string HTML
        /// </summary>
        private async Task<bool> stringAllHtml()
        {
            StringBuilder pBuilder = new StringBuilder();
            // Page skeleton. It holds the page-break CSS, rules that keep images within their
            // container on screen and in print, and a Calibri 12pt body. The body padding is 25px
            // top and bottom, 20px right and 35px left.
            pBuilder.Append("<html><head><style>" + style_page_break + " " + page_a4 + " img {max-width:100%} @media print {img {max-width:100%} div.chapter, div.appendix { page-break-after: always; clear: both; page-break-before: always; }}</style></head><body style='font-family: Calibri, sans-serif;font-size: 12pt; padding-top:" + 25 + "px; padding-right:" + 20 + "px;padding-bottom:" + 25 + "px;padding-left:" + 35 + "px;'>");

            // A null exam still produces a complete but empty page, and the method returns true.
            if (exam != null)
            {
                // ExamToHtmlString returns null on any failure. That is thrown on, so PreviewPDF
                // shows its message instead of previewing an empty page.
                pBuilder.Append(ExamToHtmlString() ?? throw new InvalidOperationException("The exam could not be converted to HTML."));
            }
            pBuilder.Append("</body></html>");
            // Stored in the field rather than returned, because PreviewPDF reads it after the
            // await.
            htmlAll = pBuilder.ToString();
            return true;
        }

        /// <summary>
        /// Convert ExamToHtmlString
        /// </summary>
        private string ExamToHtmlString()
        {
            try
            {
                StringBuilder pResult = new StringBuilder();
                // Title page: the exam title is centred, with right-aligned metadata below it.
                // Each plain field goes through HtmlText, so a title containing '<' prints as text
                // rather than markup.
                string first_page = "<div style='page-break-after: always;clear:both;'>"
                + "<div style='font-weight:bold; text-align:center; font-size:16px;'>" + HtmlText(exam.Title) + "</div>";
                first_page += "<div style='text-align:right; font-size:12px;'>" +
                "<span>Number: " + HtmlText(exam.Number) + "</span><br /> " +
                "<span>Passing Score: " + HtmlText(exam.PassingScore) + "</span><br /> " +
                "<span>Time Limit: " + HtmlText(exam.TimeLimit) + "</span><br /> " +
                "<span>File Version: " + HtmlText(exam.FileVersion) + "</span><br /> " +
                "</div>";
                // The description is stored as RTF and converted to HTML by the library. It is
                // inserted without encoding and without image width rewriting.
                string html_rtf = ValvaRel_Libs.Rtf2Html.ToHtml(exam.Description);
                first_page += "<div style='margin-top:100px; font-weight:bold'>" + html_rtf + "</div>";
                // The empty appendix div picks up style_page_break and ends the title page. The
                // trailing form feed character sits in the markup outside any tag.
                first_page += "<div class='appendix'></div></div> \f";

                //APPEND HTML FIRST PAGE
                pResult.Append(first_page);

                // The loop below reads child exams and questions from the clone returned by
                // exam.Clone(), not from exam itself.
                Exam exam_clone = exam.Clone() as Exam;
                pResult.Append("<div style='margin-top:20px; '>");
                // Child exams without questions are skipped entirely, including their name
                // heading.
                for (int i = 0; i < exam_clone.ChildExams.Count; i++)
                {
                    ChildExam item = exam_clone.ChildExams[i];
                    if (item.Questions == null || item.Questions.Count == 0)
                        continue;

                    pResult.Append("<span style='font-weight:bold'>" + HtmlText(item.Name) + "</span><br />");
                    for (int j = 0; j < item.Questions.Count; j++)
                    {
                        BaseQuestion question = item.Questions[j];
                        pResult.Append("<div style='margin-top:20px;'>");//question
                        // Numbering comes from j, so it restarts at 1 for each child exam; the
                        // third question of a child exam prints as QUESTION 3.
                        pResult.Append("<span style='font-weight:bold'>QUESTION " + (j + 1) + "</span><br />");
                        // Question text is converted from RTF to HTML and then passed through
                        // process_Image_Question_Explanation, which caps the widths of embedded
                        // images.
                        pResult.Append("<div id='question' style='margin-top:10px'>" + process_Image_Question_Explanation(ValvaRel_Libs.Rtf2Html.ToHtml(question.Question)) + "</div>");
                        if (question is MultipleChoiceQuestion)
                        {
                            MultipleChoiceQuestion mul_Question = question as MultipleChoiceQuestion;
                            //Choice
                            if (mul_Question.Choices != null)
                            {
                                pResult.Append("<div id='answer' style='margin-top:10px'>");
                                pResult.Append("<table>");
                                for (int p = 0; p < mul_Question.Choices.Count; p++)
                                {
                                    // Choices are lettered by index: index 0 gives A and index 2
                                    // gives C ('A' plus 2). Choice text is converted from RTF, but
                                    // its images skip the width rewriting used for questions.
                                    pResult.Append("<tr><td><span>" + (char)(p + 'A') + ". </span></td>");
                                    pResult.Append("<td>" + ValvaRel_Libs.Rtf2Html.ToHtml(mul_Question.Choices[p]) + "</td>");
                                    pResult.Append("</tr>");
                                }
                                pResult.Append("</table>");
                                pResult.Append("</div>");
                            }
                            //Correct answers
                            List<char> listCorrectAnswers = new List<char>();
                            if (mul_Question.CorrectAnswers != null)
                            {
                                for (int p = 0; p < mul_Question.CorrectAnswers.Count; p++)
                                {
                                    // Correct answers are stored as zero-based choice indices and
                                    // lettered the same way, so indices 0 and 2 print as "A, C". A
                                    // null list prints an empty Correct Answer line.
                                    listCorrectAnswers.Add((char)(mul_Question.CorrectAnswers[p] + 'A'));
                                }
                            }
                            //reffer
                            pResult.Append("<div id='reffer' style='margin-top:5px;'>");
                            pResult.Append("<span style='font-weight:bold'>Correct Answer: " + string.Join(", ", listCorrectAnswers) + "</span><br />");
                            pResult.Append("<span style='font-weight:bold'>Section: " + HtmlText(mul_Question.Section) + "</span><br />");
                            // Here the Explanation heading appears only when an explanation
                            // exists. The other two question kinds always write the heading.
                            if (mul_Question.ExplanationReference != null)
                            {
                                pResult.Append("<span style='font-weight:bold'>Explanation: </span><br />");
                                pResult.Append("<div id='explanation'>" + process_Image_Question_Explanation(ValvaRel_Libs.Rtf2Html.ToHtml(mul_Question.ExplanationReference)) + "</div>");
                            }
                            pResult.Append("</div>");//end reffer                   
                        }
                        else if (question is SelectAndPlaceQuestion)
                        {
                            SelectAndPlaceQuestion selectAndPlace_Question = question as SelectAndPlaceQuestion;
                            pResult.Append("<div id='hotarea' style='margin-top:10px'>");
                            pResult.Append("<span style='font-weight:bold'>Select and Place:</span><br />");
                            // The background is shown scaled to at most widthA4_A3 pixels. A null
                            // or empty string shows no image.
                            if (selectAndPlace_Question.BackgroundImage != null && selectAndPlace_Question.BackgroundImage != "")
                            {
                                pResult.Append("<img  id='base64ImageForDisplay' alt='Select and Place' src='data:image/png;base64," + base64String_ResizeImage(selectAndPlace_Question.BackgroundImage, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            pResult.Append("</div>");//end hotarea

                            pResult.Append("<div id='answer-hotarea' style='margin-top:10px'>");
                            pResult.Append("<span style='font-weight:bold'>Correct Answer:</span><br />");
                            // A stored correct-answer image is used, after resizing. Otherwise one
                            // is composed from the background and the answer rectangles. With
                            // neither image, the answer section stays empty.
                            if (selectAndPlace_Question.CorrectImageAnswer != null && selectAndPlace_Question.CorrectImageAnswer != "")
                            {
                                pResult.Append("<img id='base64ImageForDisplay' alt='Correct Answer' src='data:image/png;base64," + base64String_ResizeImage(selectAndPlace_Question.CorrectImageAnswer, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            else if (selectAndPlace_Question.BackgroundImage != null && selectAndPlace_Question.BackgroundImage != "")
                            {
                                // Working copy of the background; every move below is drawn onto
                                // it.
                                Bitmap bmMain = new Bitmap(ImageUtils.Base64ToImage(selectAndPlace_Question.BackgroundImage));
                                List<RectangleInfo> listCorrectArea = selectAndPlace_Question.CorrectAnswers ?? new List<RectangleInfo>();
                                // CorrectAnswers give the rectangles that are cut out, and Targets
                                // give the positions they are drawn at, paired by index. A null
                                // list counts as empty, and if either list is empty the background
                                // is shown unchanged.
                                List<Rectangle> listBoundsCorrectArea = (selectAndPlace_Question.Targets ?? new List<RecInfo>()).Select(t => new Rectangle(t.Info.X, t.Info.Y, t.Info.Width, t.Info.Height)).ToList();
                                if (listCorrectArea.Count > 0 && listBoundsCorrectArea.Count > 0)
                                {
                                    Rectangle[] arrBounds = listBoundsCorrectArea.ToArray();
                                    RectangleInfo[] arrTag = listCorrectArea.ToArray();
                                    for (int k = 0; k < arrBounds.Length; k++)
                                    {
                                        // Pairing stops at the shorter list. With 3 targets and 2
                                        // answers, only two crops are drawn.
                                        if (k >= arrTag.Length)
                                            break;
                                        // Answer rectangles 1 pixel or less in width or height are
                                        // skipped.
                                        if (arrTag[k].Width <= 1 || arrTag[k].Height <= 1)
                                            continue;
                                        // A white bitmap the size of the source rectangle, used to
                                        // blank the source area.
                                        Bitmap bitmap = new Bitmap(arrTag[k].Width, arrTag[k].Height);

                                        using (Graphics graphics = Graphics.FromImage(bitmap))
                                        {
                                            Rectangle rectangle = new Rectangle(0, 0, arrTag[k].Width, arrTag[k].Height);
                                            graphics.FillRectangle(Brushes.White, rectangle);
                                        }

                                        Rectangle section = new Rectangle(arrTag[k].X, arrTag[k].Y, arrTag[k].Width, arrTag[k].Height);
                                        // The crop is taken before this pair draws anything, so it
                                        // keeps the source content even though that area is
                                        // blanked next. It is taken from bmMain as already changed
                                        // by earlier pairs. Clone throws if the rectangle reaches
                                        // outside the image, and the catch then returns null.
                                        var cropped = bmMain.Clone(section, bmMain.PixelFormat);

                                        using (Graphics graphics = Graphics.FromImage(bmMain))
                                        {
                                            // Only the top-left corner of each target is used. The
                                            // crop keeps its own size and is not scaled to the
                                            // target bounds.
                                            Point mp1 = new Point(arrBounds[k].X, arrBounds[k].Y);
                                            Point mp2 = new Point(arrTag[k].X, arrTag[k].Y);
                                            // With DragType SingleInstance the source area is first
                                            // painted white, so the item appears moved rather than copied.
                                            // The crop is then drawn at the target bounds.
                                            if (selectAndPlace_Question.DragType == SelectAndPlaceQuestion.DragTypeEnum.SingleInstance)//Replace
                                            {
                                                graphics.DrawImage(bitmap, mp2);
                                            }
                                            graphics.DrawImage(cropped, mp1);
                                        }

                                    }
                                }

                                ImageConverter converter = new ImageConverter();
                                // The composed bitmap is turned into bytes and then base64, so it
                                // goes through the same resize path as stored images.
                                string base64_ResultImage = Convert.ToBase64String((byte[])converter.ConvertTo(bmMain, typeof(byte[])));
                                pResult.Append("<img id='base64ImageForDisplay' alt='Correct Answer' src='data:image/png;base64," + base64String_ResizeImage(base64_ResultImage, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            pResult.Append("</div>");//end answer hotArea

                            //reffer
                            pResult.Append("<div id='reffer' style='margin-top:5px;'>");
                            pResult.Append("<span style='font-weight:bold'>Section: " + HtmlText(selectAndPlace_Question.Section) + "</span><br />");
                            pResult.Append("<span style='font-weight:bold'>Explanation:</span><br />");
                            if (selectAndPlace_Question.ExplanationReference != null)
                            {
                                pResult.Append("<div id='explanation'>" + process_Image_Question_Explanation(ValvaRel_Libs.Rtf2Html.ToHtml(selectAndPlace_Question.ExplanationReference)) + "</div>");
                            }
                            pResult.Append("</div>");
                        }
                        else if (question is HotAreaQuestion)
                        {
                            HotAreaQuestion hotArea_Question = question as HotAreaQuestion;
                            pResult.Append("<div id='hotarea' style='margin-top:10px'>");
                            pResult.Append("<span style='font-weight:bold'>Hot Area:</span><br />");
                            // Same display rule as for select-and-place: the background is shown
                            // scaled, or omitted when null or empty.
                            if (hotArea_Question.BackgroundImage != null && hotArea_Question.BackgroundImage != "")
                            {
                                pResult.Append("<img id='base64ImageForDisplay' alt='Hot Area' src='data:image/png;base64," + base64String_ResizeImage(hotArea_Question.BackgroundImage, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            pResult.Append("</div>");//end hotarea

                            pResult.Append("<div id='answer-hotarea' style='margin-top:10px'>");
                            pResult.Append("<span style='font-weight:bold'>Answer Area:</span><br />");
                            // A stored answer image is preferred. Otherwise the answer is drawn
                            // onto a copy of the background, and with neither image nothing is
                            // shown.
                            if (hotArea_Question.CorrectImageAnswer != null && hotArea_Question.CorrectImageAnswer != "")
                            {
                                pResult.Append("<img id='base64ImageForDisplay' alt='Answer Arear' src='data:image/png;base64," + base64String_ResizeImage(hotArea_Question.CorrectImageAnswer, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            else if (hotArea_Question.BackgroundImage != null && hotArea_Question.BackgroundImage != "")
                            {                               
                                Bitmap bmMain = new Bitmap(ImageUtils.Base64ToImage(hotArea_Question.BackgroundImage));
                                // A null Choices or CorrectAnswers list counts as empty. With both
                                // empty, the background is shown unmarked.
                                List<Rectangle> listRect_Wrong = (hotArea_Question.Choices ?? new List<RectangleInfo>()).Select(r => new Rectangle(r.X, r.Y, r.Width, r.Height)).ToList();
                                List<Rectangle> listRect_Correct = (hotArea_Question.CorrectAnswers ?? new List<RectangleInfo>()).Select(r => new Rectangle(r.X, r.Y, r.Width, r.Height)).ToList();
                                // Gray at alpha 100 of 255, so filled correct areas stay
                                // see-through over the background.
                                SolidBrush solidbrush_correct = new SolidBrush(Color.FromArgb(100, 195, 195, 195));
                                if(listRect_Wrong.Count > 0)
                                {                                   
                                    using (Graphics graphics = Graphics.FromImage(bmMain))
                                    {
                                        // Every choice rectangle, correct or not, gets a thin
                                        // outline.
                                        graphics.DrawRectangles(new Pen(SystemColors.ActiveBorder), listRect_Wrong.ToArray());
                                    }
                                }
                                if(listRect_Correct.Count > 0)
                                {                                    
                                    using (Graphics graphics = Graphics.FromImage(bmMain))
                                    {
                                        graphics.DrawRectangles(new Pen(SystemColors.ActiveBorder), listRect_Correct.ToArray());
                                        // The fill is drawn after the outline, over it, which
                                        // marks correct areas apart from the other choices.
                                        graphics.FillRectangles(solidbrush_correct, listRect_Correct.ToArray());
                                    }
                                }
                                ImageConverter converter = new ImageConverter();
                                string base64_ResultImage = Convert.ToBase64String((byte[])converter.ConvertTo(bmMain, typeof(byte[])));
                                pResult.Append("<img id='base64ImageForDisplay' alt='Answer Arear' src='data:image/png;base64," + base64String_ResizeImage(base64_ResultImage, widthA4_A3) + "' style='max-width:1000px'>");
                            }
                            pResult.Append("</div>");//end answer hotArea

                            //reffer
                            pResult.Append("<div id='reffer' style='margin-top:5px;'>");
                            pResult.Append("<span style='font-weight:bold'>Section: " + HtmlText(hotArea_Question.Section) + "</span><br />");
                            pResult.Append("<span style='font-weight:bold'>Explanation:</span><br />");
                            if (hotArea_Question.ExplanationReference != null)
                            {
                                pResult.Append("<div id='explanation'>" + process_Image_Question_Explanation(ValvaRel_Libs.Rtf2Html.ToHtml(hotArea_Question.ExplanationReference)) + "</div>");
                            }
                            pResult.Append("</div>");
                        }
                        // Closes the wrapper div opened for this question, whatever its kind.
                        pResult.Append("</div>"); // one question
                    }
                }
                pResult.Append("</div>");
                return pResult.ToString();
            }
            catch (Exception)
            {
                // Any exception during building turns the whole result into null, for example a
                // non-numeric img width or a crop outside the image. stringAllHtml then throws,
                // and PreviewPDF shows its message.
                return null;
            }
        }

        /// <summary>
        /// Resize image to max width 500
        /// </summary>
        private string base64String_ResizeImage(string inputBase64, int width)
        {
            // Decodes the base64 string into a bitmap to read its size. Both objects are disposed
            // when the method returns.
            using (Image decoded = ImageUtils.Base64ToImage(inputBase64))
            using (Bitmap bitmap = new Bitmap(decoded))
            if (bitmap != null)
            {
                // An image that already fits is returned as the original string, without
                // re-encoding.
                if (bitmap.Width <= width)
                    return inputBase64;
                // Scales in proportion. A 1200x800 image with width 500 gives ratio 0.4167 and a
                // height of 333.33, which is truncated to 333 for the new bitmap.
                float ratio = (float)width / bitmap.Width;

                var new_height = bitmap.Height * ratio;

                Bitmap result = new Bitmap(width, (int)new_height);
                using (Graphics graphics = Graphics.FromImage(result))
                {
                    // Draws the whole source scaled into the new bitmap at the given width and the
                    // fractional height.
                    graphics.DrawImage(bitmap, 0, 0, width, new_height);
                }
                ImageConverter converter = new ImageConverter();
                // Re-encoded through ImageConverter. The result bitmap is disposed once its bytes
                // have been taken.
                string resized = Convert.ToBase64String((byte[])converter.ConvertTo(result, typeof(byte[])));
                result.Dispose();
                return resized;
            }
            return string.Empty;
        }

        /// <summary>
        /// Resize image to max width 500
        /// </summary>
        private string process_Image_Question_Explanation(string document)
        {
            List<string> listImageTags = new List<string>();
            // Finds every img tag case-insensitively. Each tag is later rewritten in the whole
            // document by string replacement, so identical tags change together.
            System.Text.RegularExpressions.Regex reImg = new System.Text.RegularExpressions.Regex("<(img)\\b[^>]*>", System.Text.RegularExpressions.RegexOptions.IgnoreCase);
            System.Text.RegularExpressions.MatchCollection matchCollection = reImg.Matches(document);
            for (int i = 0, l = matchCollection.Count; i < l; i++)
            {
                listImageTags.Add(matchCollection[i].Value);
            }
            if (listImageTags.Count > 0)
            {
                // Each pattern matches lazily up to the first following space, so a value is found
                // only when a space follows it. The quotes are stripped afterwards.
                string pattern = "width=(.*?) ";
                string pattern_src = "src=(.*?) ";
                string pattern_height = "height=(.*?) ";
                Regex rg_width = new Regex(pattern, RegexOptions.IgnoreCase);
                Regex rg_src = new Regex(pattern_src, RegexOptions.IgnoreCase);
                Regex rg_height = new Regex(pattern_height, RegexOptions.IgnoreCase);
                foreach (string item in listImageTags)
                {
                    MatchCollection matches_width = rg_width.Matches(item);
                    if (matches_width != null && matches_width.Count > 0)
                    {
                        for (int i = 0, l = matches_width.Count; i < l; i++)
                        {
                            string str = matches_width[i].Value;
                            string new_width = str.Replace("width=\"", "").Replace("\"", "").Trim();
                            // Only widths above widthA4_A3 are rewritten. For example, width="800"
                            // height="400" gives ratio 0.625, so width becomes "500" and height
                            // "250". int.Parse throws on a value such as 50%, which ends the whole
                            // build.
                            if (!string.IsNullOrEmpty(new_width) && int.Parse(new_width) > widthA4_A3)
                            {
                                float ratioWidth = (float)widthA4_A3 / int.Parse(new_width);
                                string newWidth = "width=\"" + widthA4_A3.ToString() + "\" ";
                                string newItem = item.Replace(str, newWidth);

                                //resize height         
                                MatchCollection matches_height = rg_height.Matches(item);
                                if (matches_height != null && matches_height.Count > 0)
                                {
                                    string new_height = matches_height[0].Value.Replace("height=\"", "").Replace("\"", "").Trim();
                                    if (!string.IsNullOrEmpty(new_height))
                                    {
                                        float finalHeight = int.Parse(new_height) * ratioWidth;
                                        string newHeight = "height=\"" + ((int)finalHeight).ToString() + "\" ";
                                        newItem = newItem.Replace(matches_height[0].Value, newHeight);
                                    }
                                }
                                // The rewritten tag replaces every occurrence of the original tag
                                // text in the document.
                                document = document.Replace(item, newItem);
                            }
                        }
                    }
                    else
                    {
                        //handle case base64 image
                        MatchCollection matches_src = rg_src.Matches(item);
                        if (matches_src != null && matches_src.Count > 0)
                        {
                            for (int i = 0; i < matches_src.Count; i++)
                            {
                                // Removes the data-URI prefix of any image type and the quotes,
                                // leaving the bare base64 payload for resizing. A source that is
                                // not a data URI is left as it stands.
                                Match dataPrefix = Regex.Match(matches_src[i].Value, "src=\"data:image/[^;]*;base64,", RegexOptions.IgnoreCase);
                                if (!dataPrefix.Success)
                                    continue;
                                string new_src = matches_src[i].Value.Replace(dataPrefix.Value, "").Replace("\"", "").Trim();
                                string new_src_Image = base64String_ResizeImage(new_src, widthA4_A3);
                                // The rewritten source always declares image/jpeg, whatever type
                                // the original prefix named. The payload is whatever
                                // base64String_ResizeImage returned.
                                string newSrc = "src=\"data:image/jpeg;base64," + new_src_Image + "\" ";
                                string newItemSrc = item.Replace(matches_src[i].Value, newSrc);
                                document = document.Replace(item, newItemSrc);
                            }
                        }
                    }
                }
            }
            return document;
        }

        /// <summary>
        /// Turns any value into text and HTML-encodes it. Convert.ToString gives an empty string
        /// for null, so a missing field prints blank.
        /// </summary>
        private static string HtmlText(object value)
        {
            return WebUtility.HtmlEncode(Convert.ToString(value));
        }

        /// <summary>
        /// Closes the preview form. The button is shown only after the page has been built.
        /// </summary>
        private void btnBackToMain_Click(object sender, EventArgs e)
        {
            this.Close();
        }
    }
}
