/*
 * Declares serializable records, with no behaviour, that pair exam header fields with a payload.
 * ExamEncrypt carries the payload as bytes in Data and ExamEncryptString carries it as text in
 * DataJson. ExamEncrypt_DataInfo is the same header without PublicKey or payload.
 * ExamEncrypt_DataJson holds DataInfo and ChildExams as strings, and ExamEncryptArea nests it next
 * to its own DataInfo string.
 */
using System;

namespace DalviVo.Models
{
    [Serializable]
    public class ExamEncrypt
    {
        public string Id { get; set; }

        public string PublicKey { get; set; }

        public string SerialDisk { get; set; }
        public string MAC { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Number { get; set; }

        public string FileVersion { get; set; }

        public string CreateDate { get; set; }
        public byte[] Data { get; set; }

    }

    [Serializable]
    public class ExamEncryptString
    {
        public string Id { get; set; }

        public string PublicKey { get; set; }

        public string SerialDisk { get; set; }
        public string MAC { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Number { get; set; }

        public string FileVersion { get; set; }

        public string CreateDate { get; set; }
        public string DataJson { get; set; }
    }

    /// <summary>
    /// Mirrors the header fields of Exam (Id, SerialDisk, MAC, Name, Title, Number, FileVersion,
    /// CreateDate), so it can describe an exam without its questions.
    /// </summary>
    [Serializable]
    public class ExamEncrypt_DataInfo
    {
        public string Id { get; set; }

        public string SerialDisk { get; set; }
        public string MAC { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Number { get; set; }

        public string FileVersion { get; set; }

        public string CreateDate { get; set; }
    }


    [Serializable]
    public class ExamEncrypt_DataJson
    {
        public string DataInfo {get; set;}
        public string ChildExams { get; set; }
    }

    [Serializable]
    public class ExamEncryptArea
    {
        public string DataInfo { get; set; }
        public ExamEncrypt_DataJson DataJson { get; set; }
    }

}
