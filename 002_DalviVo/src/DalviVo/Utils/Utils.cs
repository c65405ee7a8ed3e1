/*
 * Static helpers: an in-place list shuffle, a calculator launcher, a number-to-label converter,
 * string encryption and decryption keyed from keyEncrypt, lookup of license error messages, and
 * three scanners that turn a folder of .taldenex exam files into ExamJson, ExamHistory or
 * ExamSession rows. Each scanner lists the files newest first, deserializes each one as an Exam
 * through FileHelper, and copies selected fields.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using DalviVo.Models;
using ExamJson = DalviVo.Models.ExamJson;

namespace DalviVo.Utils
{
    internal class Utils
    {
        /// <summary>
        /// Encrypt and Decrypt both hash this value into their key on every call. Changing it,
        /// which is possible even at runtime because the field is public and mutable, stops Decrypt
        /// from reading text produced under the old value; Decrypt then returns null or unreadable
        /// text.
        /// </summary>
        public static string keyEncrypt = "YOUR_ENCRYPTION_KEY";
        /// <summary>
        /// Message table keyed by StatusLicenseOpenFileError. The DAY, MONTH and NUMOPENFILE texts
        /// contain a {0} placeholder that GetStatusLicenseOpenFileErrorName returns unfilled, so
        /// the caller supplies the limit with string.Format.
        /// </summary>
        public static List<StatusLicenseOpenFileErrorItem> ListErrorStatus = new List<StatusLicenseOpenFileErrorItem>()
            {
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.LICENSE,"Your license is expired or having a problem with license."),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.MAC,"ERROR CODE 0001."),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.DAY,"You've reached the daily limit of product opens: only {0} product opens per day are allowed. Thanks!"),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.MONTH,"You've reached the monthly limit of product opens: only {0} product opens per month are allowed. Thanks!"),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.NUMOPENFILE,"You've reached the limit of product opens: only {0} product opens per license are allowed. Thanks!"),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.SERIALDISK,"ERROR CODE 0002."),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.ENCRYPT_ERROR,"ERROR CODE 0003. An error occurred while saving the file."),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.DECRYPT_ERROR,"ERROR CODE 0004. An error occurred while opening the file."),
                new StatusLicenseOpenFileErrorItem((int)Utils.StatusLicenseOpenFileError.SERVER_ERROR,"Cannot Connect To Server. Please check your connect and reopen application."),
            };

        /// <summary>
        /// Fisher–Yates shuffle that reorders the given list in place and returns the same
        /// instance; lists of 0 or 1 items are returned untouched.
        /// </summary>
        public static List<T> Shuffer<T>(List<T> list)
        {
            Random rand = new Random();
            int count = list.Count;
            while (count > 1)
            {
                count--;
                // Picks from 0..count inclusive, so an item may swap with itself. For 3 items:
                // index 2 swaps with a random index 0–2, then index 1 swaps with index 0 or 1.
                int next = rand.Next(count + 1);
                T value = list[next];
                list[next] = list[count];
                list[count] = value;
            }
            return list;
        }


        public static void OpenCalculatorApp()
        {
            Process.Start("Calc");
        }

        /// <summary>
        /// Turns a 1-based number into a letter with a cycle suffix: 1 → "A", 26 → "Z", 27 → "A1",
        /// 52 → "Z1", 53 → "A2".
        /// </summary>
        public static string convertNumberToTextName(int convertNumber)
        {
            var letterNumber = convertNumber % 26;
            var round = (convertNumber - 1) / 26;
            // A remainder of 0 means the last letter of a cycle, so it becomes 26, which maps to
            // 'Z' as 26 + 65 − 1 = 90; subtracting 1 before dividing keeps 26 in cycle 0.
            letterNumber = letterNumber != 0 ? letterNumber : 26;
            var letter = Convert.ToChar((letterNumber + 65) - 1).ToString();
            var roundText = round != 0 ? round.ToString() : "";
            return letter + roundText;
        }

        /// <summary>
        /// Encodes the text as UTF-8, encrypts it with TripleDES in ECB mode using the MD5 hash of
        /// keyEncrypt as the key, and returns Base64, so the same input and key always give the
        /// same output. Any failure, including a null argument, returns null instead of throwing.
        /// </summary>
        public static string Encrypt(string toEncrypt)
        {
            try
            {
                bool useHashing = true;
                byte[] keyArray;
                byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);

                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(keyEncrypt));
                }
                else
                    keyArray = UTF8Encoding.UTF8.GetBytes(keyEncrypt);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                // PKCS7 padding lets input of any length be encrypted; Decrypt must use the same
                // mode and padding to reverse it.
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateEncryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return Convert.ToBase64String(resultArray, 0, resultArray.Length);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Reverses Encrypt: it Base64-decodes, decrypts with the same key derivation, mode and
        /// padding, and reads the bytes as UTF-8. Invalid Base64, a null argument or a padding
        /// error from a wrong key all end in the catch and return null.
        /// </summary>
        public static string Decrypt(string toDecrypt)
        {
            try
            {
                bool useHashing = true;
                byte[] keyArray;
                byte[] toEncryptArray = Convert.FromBase64String(toDecrypt);

                if (useHashing)
                {
                    MD5CryptoServiceProvider hashmd5 = new MD5CryptoServiceProvider();
                    keyArray = hashmd5.ComputeHash(UTF8Encoding.UTF8.GetBytes(keyEncrypt));
                }
                else
                    keyArray = UTF8Encoding.UTF8.GetBytes(keyEncrypt);

                TripleDESCryptoServiceProvider tdes = new TripleDESCryptoServiceProvider();
                tdes.Key = keyArray;
                tdes.Mode = CipherMode.ECB;
                tdes.Padding = PaddingMode.PKCS7;

                ICryptoTransform cTransform = tdes.CreateDecryptor();
                byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                return UTF8Encoding.UTF8.GetString(resultArray);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        public class StatusLicenseOpenFileErrorItem
        {
            public StatusLicenseOpenFileErrorItem(int id, string name)
            {
                Id = id;
                Name = name;
            }

            public int Id { get; set; }
            public string Name { get; set; }
        }

        /// <summary>
        /// Returns the Name of the first entry whose Id equals status, or an empty string if none
        /// matches: 99 yields the server message, and 9 yields "".
        /// </summary>
        public static string GetStatusLicenseOpenFileErrorName(int status)
        {
            var result = string.Empty;
            var data = ListErrorStatus.Where(x => x.Id == status).FirstOrDefault();
            if (data != null)
            {
                result = data.Name;
            };
            return result;
        }


        public enum StatusLicenseOpenFileError
        {
            LICENSE = 1,
            MAC = 2,
            DAY = 3,
            MONTH = 4,
            NUMOPENFILE = 5,
            SERIALDISK = 6,
            ENCRYPT_ERROR = 7,
            DECRYPT_ERROR = 8,
            SERVER_ERROR = 99
        }
        /// <summary>
        /// Has no messages in ListErrorStatus and reuses the numbers 1–5, so passing EXPIRED (5) to
        /// GetStatusLicenseOpenFileErrorName would return the NUMOPENFILE text.
        /// </summary>
        public enum StatusLicenseActiveError
        {

            INVALID_0001 = 1,
            INVALID_0002 = 2,
            INVALID_0003 = 3,
            INVALID_0004 = 4,
            EXPIRED = 5
        }

        /// <summary>
        /// Builds one ExamJson per .taldenex file with metadata, file size, and counts of sections,
        /// groups and questions. Every file is fully deserialized, so the cost grows with the total
        /// size of the folder.
        /// </summary>
        public static List<ExamJson> ReadExamFromDiskToJsonFile(string dataPath)
        {
            FileHelper.ExistedOrCreate(dataPath);
            DirectoryInfo info = new DirectoryInfo(dataPath);
            // Files with the newest creation time come first, and the returned list keeps that
            // order.
            FileInfo[] files = info.GetFiles("*.taldenex").OrderByDescending(p => p.CreationTime).ToArray();
            List<ExamJson> listExam = new List<ExamJson>();
            foreach (FileInfo file in files)
            {
                Exam examData = FileHelper.ReadFromBinaryFile<Exam>(file.FullName);
                var examGetSize = new ExamJson
                {
                    Id = string.IsNullOrEmpty(examData.Id) ? Guid.NewGuid().ToString() : examData.Id,
                    FilePath = file.FullName,
                    NameFile = file.Name,
                    Name = examData.Name,
                    Title = examData.Title,
                    Number = examData.Number,
                    FileVersion = examData.FileVersion,
                    PassingScore = examData.PassingScore,
                    TimeLimit = examData.TimeLimit,
                    Created = examData.Created,
                    Modified = examData.Modified,
                    Size = file.Length,
                    Sections_Amount = examData.Sections != null ? examData.Sections.Count : 0,
                    ChildGroups_Amount = examData.ChildExams != null ? examData.ChildExams.Count : 0
                };
                // Sums the Questions of every group; a null ChildExams or a null Questions adds
                // nothing, so one group of 3 questions plus one null group gives 3.
                var totalQuestion = 0;
                if (examData.ChildExams != null)
                {
                    foreach (var item in examData.ChildExams)
                    {
                        if (item.Questions != null)
                        {
                            foreach (var cal in item.Questions)
                            {
                                totalQuestion++;
                            }
                        }
                    }
                }

                examGetSize.Questions_Amount = totalQuestion;
                listExam.Add(examGetSize);
            }
            return listExam;
        }

        /// <summary>
        /// Same scan and order as ReadExamFromDiskToJsonFile, but each row keeps only the result
        /// fields: date, candidate, name, score and passing score.
        /// </summary>
        public static List<ExamHistory> ReadExamFromDiskToJsonFile_History(string dataPath)
        {
            FileHelper.ExistedOrCreate(dataPath);
            DirectoryInfo info = new DirectoryInfo(dataPath);
            FileInfo[] files = info.GetFiles("*.taldenex").OrderByDescending(p => p.CreationTime).ToArray();
            List<ExamHistory> listExam = new List<ExamHistory>();
            foreach (FileInfo file in files)
            {
                Exam examData = FileHelper.ReadFromBinaryFile<Exam>(file.FullName);
                var examGetSize = new ExamHistory
                {
                    Id = string.IsNullOrEmpty(examData.Id) ? Guid.NewGuid().ToString() : examData.Id,
                    DateExam = examData.DateExam,
                    CandidateName = examData.CandidateName,
                    Name = examData.Name,
                    UserScore = examData.UserScore,
                    PassingScore = examData.PassingScore,
                    FilePath = file.FullName
                };
                listExam.Add(examGetSize);
            }
            return listExam;
        }

        public static List<ExamSession> ReadExamFromDiskToJsonFile_Session(string dataPath)
        {
            FileHelper.ExistedOrCreate(dataPath);
            DirectoryInfo info = new DirectoryInfo(dataPath);
            FileInfo[] files = info.GetFiles("*.taldenex").OrderByDescending(p => p.CreationTime).ToArray();
            List<ExamSession> listExam = new List<ExamSession>();
            foreach (FileInfo file in files)
            {
                Exam examData = FileHelper.ReadFromBinaryFile<Exam>(file.FullName);
                var examGetSize = new ExamSession
                {
                    Id = string.IsNullOrEmpty(examData.Id) ? Guid.NewGuid().ToString() : examData.Id,
                    DateExam = examData.DateExam,
                    CandidateName = examData.CandidateName,
                    Name = examData.Name,
                    Completed = examData.Completed,
                    FilePath = file.FullName
                };
                listExam.Add(examGetSize);
            }
            return listExam;
        }

        /// <summary>
        /// Reads the whole file as text and hands it to Decrypt; returns null when the file is
        /// missing and also when decryption fails.
        /// </summary>
        public static string GetStringDataFromFilePath(string fileJsonPath)
        {
            if (File.Exists(fileJsonPath))
            {
                string readText = File.ReadAllText(fileJsonPath);
                return Utils.Decrypt(readText);
            }
            return null;
        }
    }
}
