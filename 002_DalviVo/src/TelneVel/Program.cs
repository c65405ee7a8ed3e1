using System;
using System.IO;
using System.Windows.Forms;
using DalviVo.Models;
using DalviVo.Utils;

namespace TelneVel
{
    internal static class Program
    {
        /// <summary>
        /// Opens the exam file named on the command line in the print preview.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            if (args.Length == 0)
            {
                MessageBox.Show("Name an exam file to open.", Constants.ConverterTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            Application.Run(new frmPrintPreview(OpenExam(args[0])));
        }

        /// <summary>
        /// A .taldenex file is a saved exam; any other file is read as a text exam.
        /// </summary>
        internal static Exam OpenExam(string filePath)
        {
            if (Path.GetExtension(filePath).Equals(".taldenex", StringComparison.OrdinalIgnoreCase))
            {
                return FileHelper.ReadFromBinaryFile<Exam>(filePath);
            }
            return FileHelper.ReadRichTextExam(File.ReadAllText(filePath), Constants.regexQuestion, true).Item2;
        }
    }
}
