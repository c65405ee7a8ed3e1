/*
 * Serializable root of an exam file, holding exam metadata, the Sections list, ChildExams that
 * each carry BaseQuestion objects, and results such as DateExam, CandidateName, UserScore and
 * Completed. Utils reads files of this type with FileHelper.ReadFromBinaryFile<Exam> and builds
 * ExamJson, ExamHistory and ExamSession rows from these fields.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DalviVo.Models
{

    [Serializable]
    public class Exam
    {
        public string Id { get; set; }

        public string SerialDisk { get; set; }
        public string MAC { get; set; }

        public string Name { get; set; }

        public string Title { get; set; }

        public string Number { get; set; }

        public string FileVersion { get; set; }

        public decimal PassingScore { get; set; }

        public decimal TimeLimit { get; set; }

        public string ExamType { get; set; }

        public bool IsShowDescription { get; set; }
        public string Description { get; set; }
        /// <summary>
        /// Utils counts the questions of every group here for ExamJson.Questions_Amount; a null
        /// list, or a group whose Questions is null, counts as zero.
        /// </summary>
        public List<ChildExam> ChildExams { get; set; }

        public List<string> Sections { get; set; }

        public string Password { get; set; }
        public Boolean UsePassword { get; set; }

        public string Created { get; set; }

        public string Modified { get; set; }

        public System.DateTime DateExam { get; set; }
        public string CandidateName { get; set; }

        public int UserScore { get; set; }
        public int Completed { get; set; }

        public int TimeLeft { get; set; }

        public int TimeExam { get; set; }

        public bool TrainingMode { get; set; }
        public string CreateDate { get; set; }

        /// <summary>
        /// Unlike the Clone of BaseQuestion and ChildExam, this one catches any exception during
        /// the BinaryFormatter round trip and returns null, so callers must check for null.
        /// </summary>
        public object Clone()
        {
            using (var ms = new MemoryStream())
            {
                try
                {
                    if (!GetType().IsSerializable)
                    {
                        return null;
                    }
                    var formatter = new BinaryFormatter();
                    formatter.Serialize(ms, this);
                    ms.Position = 0;
                    return formatter.Deserialize(ms);
                }
                catch (System.Exception ex)
                {

                    return null;
                }
            }
        }
    }
}
