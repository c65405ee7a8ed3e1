/*
 * Declares three row types that Utils fills from .taldenex exam files. ExamJson summarises an
 * exam's metadata and counts, ExamHistory records a taken exam's score, and ExamSession records
 * its completion state. Each keeps FilePath, the full path of the source file, and an Id copied
 * from the exam or freshly generated when the exam has none.
 */
using System;

namespace DalviVo.Models
{
    public class ExamJson
    {
        public string Id { get; set; }
        public string FilePath { get; set; }

        public string NameFile { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Number { get; set; }

        public string FileVersion { get; set; }

        public decimal PassingScore { get; set; }

        public decimal TimeLimit { get; set; }

        public string Created { get; set; }

        public string Modified { get; set; }

        /// <summary>
        /// File length in bytes, taken from FileInfo.Length rather than from the exam's content.
        /// </summary>
        public long Size { get; set; }

        public int Sections_Amount { get; set; }
        public int ChildGroups_Amount { get; set; }
        public int Questions_Amount { get; set; }
    }
    public class ExamHistory
    {
        public string Id { get; set; }

        public System.DateTime DateExam { get; set; }
        public string CandidateName { get; set; }

        public string Name { get; set; }

        public int UserScore { get; set; }

        public decimal PassingScore { get; set; }

        public string FilePath { get; set; }
    }
    public class ExamSession
    {
        public string Id { get; set; }
        public System.DateTime DateExam { get; set; }
        public string CandidateName { get; set; }

        public string Name { get; set; }

        public int Completed { get; set; }

        public string FilePath { get; set; }

    }
}
