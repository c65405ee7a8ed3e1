/*
 * Checks the ways an exam is stored and read back: binary files and byte arrays, the binder that
 * maps designer assemblies to this one, encrypted and compressed packages, question-level
 * encryption, string codecs and deep cloning. Each round trip starts from Sample.Exam and ends in
 * AssertSample. AssertSample checks the title, both groups, a multiple choice question, a hot area
 * question and a select-and-place question.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using DalviVo.Models;
using DalviVo.Utils;
using Newtonsoft.Json;
using TelneVel;
using Xunit;

namespace Tests.TelneVel
{
    public class ExamFileTests
    {
        private static void AssertSample(Exam exam)
        {
            Assert.Equal("Geography", exam.Title);
            Assert.Equal(new[] { "Group A", "Group B" }, exam.ChildExams.Select(c => c.Name));
            var choice = (MultipleChoiceQuestion)exam.ChildExams[0].Questions[0];
            Assert.Equal("Capital of France?", choice.Question);
            Assert.Equal(new[] { "Berlin", "Paris", "Rome" }, choice.Choices);
            Assert.Equal(new[] { 1 }, choice.CorrectAnswers);
            var hotArea = (HotAreaQuestion)exam.ChildExams[0].Questions[1];
            // The background image is compared with that of a fresh sample, so it has to come
            // through each format unchanged.
            Assert.Equal(Sample.Exam().ChildExams[0].Questions.OfType<HotAreaQuestion>().Single().BackgroundImage, hotArea.BackgroundImage);
            Assert.Equal(20, hotArea.CorrectAnswers[0].X);
            var placed = (SelectAndPlaceQuestion)exam.ChildExams[1].Questions[0];
            Assert.Equal("Drag the red box", placed.Question);
            Assert.Equal(20, placed.Targets[0].Info.X);
        }

        [Fact]
        public void TaldenexFileRoundTrips()
        {
            // A folder of its own under the temp path, named by a new Guid, keeps these files
            // apart from other runs.
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string path = Path.Combine(folder, "a.taldenex");
            FileHelper.WriteToBinaryFile(path, Sample.Exam());
            AssertSample(FileHelper.ReadFromBinaryFile<Exam>(path));
            // Program.OpenExam picks the binary reader from the .taldenex extension, whatever its
            // letter case.
            AssertSample(Program.OpenExam(path));

            FileHelper.WriteFileWithFolder(folder, "b.taldenex", Sample.Exam());
            AssertSample(FileHelper.ReadFromBinaryFile<Exam>(Path.Combine(folder, "b.taldenex")));

            FileHelper.WriteToBinaryFile(path, new Version(1, 2));
            // Reading back a file that holds some type other than an exam fails with an exception.
            Assert.ThrowsAny<Exception>(() => FileHelper.ReadFromBinaryFile<object>(path));
        }

        [Fact]
        public void ByteArrayFormsRoundTrip()
        {
            AssertSample(FileHelper.ReadFromBinaryArray<Exam>(FileHelper.ObjectToByteArray(Sample.Exam())));
            // A null object gives a null array rather than an empty one.
            Assert.Null(FileHelper.ObjectToByteArray(null));
            using (var stream = new MemoryStream())
            {
                // ReadFromBinaryArray_2 reads back what a plain BinaryFormatter writes.
                new BinaryFormatter().Serialize(stream, Sample.Exam());
                AssertSample(FileHelper.ReadFromBinaryArray_2<Exam>(stream.ToArray()));
            }
        }

        [Fact]
        public void BinderMapsDesignerAssembliesToThisOne()
        {
            var binder = new DesignerToPlayerBinder();
            foreach (string designer in new[] { "Designer", "Editor Pro", "ValvaRel WEB1" })
            {
                // The assembly part of the name does not change the result: with each of the three
                // designer names, the Exam type name maps to this program's Exam type.
                Assert.Equal(typeof(Exam), binder.BindToType(designer + ", Version=1.0.0.0, Culture=neutral, PublicKeyToken=null", "DalviVo.Models.Exam"));
            }
        }

        [Fact]
        public void EncryptedPackageRoundTrips()
        {
            string path = Path.GetTempFileName();
            // The date string handed in here comes back as CreateDate in the info read below.
            ExamEncryptArea area = FileHelper.BuildExamEncyptString(Sample.Exam(), "2026-12-14", "public", Sample.Key);
            Assert.True(FileHelper.WriteObjectToBinaryFile_For_ExamEncryptString(path, area));
            ExamEncryptArea read = FileHelper.ReadBinaryAndDecryptToObject_For_ExamEncryptString<ExamEncryptArea>(path);

            // DataInfo is read with privateKey_ExamEncrypt_Lv1, apart from the exam data, which
            // needs the exam key.
            ExamEncrypt_DataInfo info = FileHelper.GetInfoFromExamEncryptArea(read.DataInfo, FileHelper.privateKey_ExamEncrypt_Lv1);
            Assert.Equal(new[] { "exam-1", "Exam 1", "Geography", "100-101", "1.0", "2026-12-14" },
                new[] { info.Id, info.Name, info.Title, info.Number, info.FileVersion, info.CreateDate });

            Exam exam = null;
            FileHelper.CopyExam(read.DataJson, Sample.Key, ref exam);
            AssertSample(exam);

            Exam wrong = new Exam();
            // With a key other than the one used to encrypt, CopyExam sets the target to null
            // instead of leaving the instance that was passed in.
            FileHelper.CopyExam(read.DataJson, "ZYXWVUTSRQPONMLKJIHGFEDCBA012345", ref wrong);
            Assert.Null(wrong);

            // Non-ASCII text in DataInfo comes through writing and reading the package unchanged.
            FileHelper.WriteObjectToBinaryFile_For_ExamEncryptString(path, new ExamEncryptArea { DataInfo = "Café" });
            Assert.Equal("Café", FileHelper.ReadBinaryAndDecryptToObject_For_ExamEncryptString<ExamEncryptArea>(path).DataInfo);
        }

        [Fact]
        public void QuestionEncryptionIsUndone()
        {
            Exam exam = Sample.Exam();
            // Encryption works in place: the question text is replaced and the correct answers are
            // cleared until DecryptQuestionAndCorrectAnswers restores them with the same key.
            FileHelper.EncryptQuestionAndCorrectAnswers(exam, Sample.Key);
            var choice = (MultipleChoiceQuestion)exam.ChildExams[0].Questions[0];
            Assert.NotEqual("Capital of France?", choice.Question);
            Assert.Null(choice.CorrectAnswers);
            FileHelper.DecryptQuestionAndCorrectAnswers(ref exam, Sample.Key);
            AssertSample(exam);
        }

        [Fact]
        public void CompressedRecordRoundTrips()
        {
            string aesKey = null;
            // The key used comes back through aesKey, and here it is Sample.Key.
            ExamEncrypt record = FileHelper.WriteExamEncypt(Sample.Exam(), "2026-12-14", null, Sample.Key, JsonConvert.SerializeObject(Sample.Exam()), ref aesKey);
            Assert.Equal(Sample.Key, aesKey);
            Exam exam = new Exam();
            FileHelper.CopyExam(record.Data, Sample.Key, ref exam);
            AssertSample(exam);

            string path = Path.GetTempFileName();
            Assert.True(FileHelper.WriteObjectToBinaryFile(path, record));
            ExamEncrypt read = FileHelper.ReadBinaryAndDecryptToObject<ExamEncrypt>(path);
            Assert.Equal(record.PublicKey, read.PublicKey);
            // The package read back carries the same public key and the same data string.
            Assert.Equal(record.Data, read.Data);

            Exam fromJson = new Exam();
            // CopyExam can read back the string made by
            // EncryptQuestionAndCorrectAnswers_ExamString when it is given the same key.
            FileHelper.CopyExam(FileHelper.EncryptQuestionAndCorrectAnswers_ExamString(Sample.Exam(), Sample.Key), Sample.Key, ref fromJson);
            AssertSample(fromJson);
        }

        [Fact]
        public void StringAndByteCodecsRoundTrip()
        {
            // EncryptString takes its key as base64, here the base64 of the UTF-8 bytes of
            // Sample.Key.
            string key = Convert.ToBase64String(System.Text.Encoding.UTF8.GetBytes(Sample.Key));
            Assert.Equal("secret text", FileHelper.DecryptString(FileHelper.EncryptString("secret text", key), key));
            Assert.Equal("zip me", FileHelper.Unzip(FileHelper.Zip("zip me")));
            // Compress and Decompress each have a string form and a byte array form.
            Assert.Equal("squeeze me", FileHelper.Decompress(FileHelper.Compress("squeeze me")));
            Assert.Equal(new byte[] { 1, 2, 3 }, FileHelper.Decompress(FileHelper.Compress(new byte[] { 1, 2, 3 })));
        }

        [Fact]
        public void ClonesAreDeep()
        {
            Exam exam = Sample.Exam();
            // Clone copies the whole tree, so changes to the copy, to a cloned group or to a
            // cloned question leave the original exam as AssertSample expects. The copy's question
            // also still has three choices after Madrid is added to the cloned question.
            var copy = (Exam)exam.Clone();
            copy.ChildExams[0].Name = "Changed";
            var group = (ChildExam)exam.ChildExams[1].Clone();
            group.Questions.Clear();
            var question = (MultipleChoiceQuestion)exam.ChildExams[0].Questions[0].Clone();
            question.Choices.Add("Madrid");
            AssertSample(exam);
            Assert.Equal(3, ((MultipleChoiceQuestion)copy.ChildExams[0].Questions[0]).Choices.Count);
        }
    }
}
