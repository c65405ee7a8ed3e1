/*
 * Covers the DalviVo.Utils helpers. One test builds a library listing from exam files on disk,
 * returning counts, history and sessions newest first. Others cover settings text encryption,
 * status messages, column-style names, shuffling, the two key builders, and starting the
 * calculator through PATH.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using DalviVo.Models;
using DalviVo.Utils;
using Xunit;
using ExamUtils = DalviVo.Utils.Utils;

namespace Tests.TelneVel
{
    public class UtilsTests
    {
        [Fact]
        public void LibraryListingGivesOneEntryPerFileNewestFirst()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            Exam older = Sample.Exam();
            older.UserScore = 650;
            older.Completed = 2;
            FileHelper.WriteToBinaryFile(Path.Combine(folder, "older.taldenex"), older);
            // Waiting more than a second makes sure the two files get different write times, so
            // the newest-first order does not depend on a finer file time.
            Thread.Sleep(1100);
            Exam newer = Sample.Exam();
            newer.Id = null;
            // Removing Group B leaves one group with two questions. The older exam keeps two
            // groups and three questions.
            newer.ChildExams.RemoveAt(1);
            FileHelper.WriteToBinaryFile(Path.Combine(folder, "newer.taldenex"), newer);

            List<ExamJson> exams = ExamUtils.ReadExamFromDiskToJsonFile(folder);
            Assert.Equal(new[] { "newer.taldenex", "older.taldenex" }, exams.Select(e => e.NameFile));
            Assert.Equal(new[] { 1, 2 }, exams.Select(e => e.ChildGroups_Amount));
            Assert.Equal(new[] { 2, 3 }, exams.Select(e => e.Questions_Amount));
            Assert.Equal(2, exams[1].Sections_Amount);
            Assert.Equal("exam-1", exams[1].Id);
            // The newer exam was saved with a null Id, yet the listing still gives it an id.
            Assert.False(string.IsNullOrEmpty(exams[0].Id));

            List<ExamHistory> history = ExamUtils.ReadExamFromDiskToJsonFile_History(folder);
            // History and sessions come in the same newest-first order. The newer exam, which had
            // no score or completion set, shows 0.
            Assert.Equal(new[] { 0, 650 }, history.Select(e => e.UserScore));
            List<ExamSession> sessions = ExamUtils.ReadExamFromDiskToJsonFile_Session(folder);
            Assert.Equal(new[] { 0, 2 }, sessions.Select(e => e.Completed));
        }

        [Fact]
        public void SettingsTextIsEncrypted()
        {
            string secret = ExamUtils.Encrypt("{\"theme\":\"dark\"}");
            // Encrypt changes the text, and Decrypt gives back exactly the original.
            Assert.NotEqual("{\"theme\":\"dark\"}", secret);
            Assert.Equal("{\"theme\":\"dark\"}", ExamUtils.Decrypt(secret));
            string path = Path.GetTempFileName();
            File.WriteAllText(path, secret);
            Assert.Equal("{\"theme\":\"dark\"}", ExamUtils.GetStringDataFromFilePath(path));
            File.WriteAllText(path, "plain text");
            // A file that does not decrypt, or does not exist, gives null instead of throwing.
            Assert.Null(ExamUtils.GetStringDataFromFilePath(path));
            Assert.Null(ExamUtils.GetStringDataFromFilePath(path + ".missing"));
        }

        [Fact]
        public void StatusMessages()
        {
            Assert.Equal("ERROR CODE 0001.", ExamUtils.GetStatusLicenseOpenFileErrorName((int)ExamUtils.StatusLicenseOpenFileError.MAC));
            Assert.StartsWith("Cannot Connect To Server", ExamUtils.GetStatusLicenseOpenFileErrorName(99));
            // Codes that have no message give an empty string.
            Assert.Equal(string.Empty, ExamUtils.GetStatusLicenseOpenFileErrorName(42));
        }

        [Fact]
        public void SmallRules()
        {
            // Numbers 1 to 26 map to A to Z. After that the letters start again with a count
            // suffix, so 27 → A1 and 28 → B1.
            Assert.Equal(new[] { "A", "Z", "A1", "B1" }, new[] { 1, 26, 27, 28 }.Select(ExamUtils.convertNumberToTextName));
            var items = Enumerable.Range(1, 20).ToList();
            // Shuffer must return a reordering of the same items, so sorting its result gives back
            // 1 to 20.
            Assert.Equal(Enumerable.Range(1, 20), ExamUtils.Shuffer(items).OrderBy(i => i));

            string key = FileHelper.GenaretationKey(5, 2026);
            Assert.Equal(32, key.Length);
            // The key is 32 characters. It ends with the first argument written as two digits (5 →
            // "05") followed by the second argument.
            Assert.EndsWith("052026", key);
            Assert.EndsWith("112026", FileHelper.GenaretationKey(11, 2026));
            Assert.Equal(32, FileHelper.GenaretationKey_Level2(key).Length);
            // Level 2 keeps the length and everything from index 6 on, and changes only the first
            // six characters. Null or short input gives an empty string.
            Assert.Equal(key.Substring(6), FileHelper.GenaretationKey_Level2(key).Substring(6));
            Assert.Equal(string.Empty, FileHelper.GenaretationKey_Level2("short"));
            Assert.Equal(string.Empty, FileHelper.GenaretationKey_Level2(null));
        }

        [Fact]
        public void CalculatorStartsCalcFromPath()
        {
            string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
            string marker = Path.Combine(folder, "started");
            string calc = Path.Combine(folder, "Calc");
            // A shell script named Calc writes a marker file. Putting its folder first in PATH,
            // separated by ':', makes it the program that gets started.
            File.WriteAllText(calc, "#!/bin/sh\ntouch '" + marker + "'\n");
            System.Diagnostics.Process.Start("chmod", "+x " + calc).WaitForExit();
            string path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
            try
            {
                ExamUtils.OpenCalculatorApp();
                // The start does not wait for the process to finish, so the test polls for the
                // marker for up to about five seconds.
                for (int i = 0; i < 50 && !File.Exists(marker); i++)
                {
                    Thread.Sleep(100);
                }
                Assert.True(File.Exists(marker));
            }
            finally
            {
                // PATH is restored even when the assertion fails, because the change affects the
                // whole process.
                Environment.SetEnvironmentVariable("PATH", path);
            }
        }
    }
}
