using System.Text.RegularExpressions;

namespace DalviVo.Utils
{
    /// <summary>
    /// Text patterns of the exam import and the converter's title.
    /// </summary>
    public static class Constants
    {
        public const string ConverterTitle = "Exam Converter";

        /// <summary>
        /// A question header line, such as "QUESTION 1".
        /// </summary>
        public static readonly Regex regexQuestion = new Regex(@"^QUESTION\s+\d+\s*$");

        /// <summary>
        /// The letter that opens a choice line, such as "A. " in "A. Paris".
        /// </summary>
        public static readonly Regex regexAnswer = new Regex(@"^\s*[A-Z]\.\s*");
    }
}
