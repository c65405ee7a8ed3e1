/*
 * Converts exam data between in-memory Exam objects and several stored forms: JSON inside a zip
 * entry, gzip-compressed and AES-encrypted byte arrays, BinaryFormatter streams wrapped in AES,
 * and plain text parsed line by line. Writers and readers come in pairs that must apply the same
 * steps in reverse order: EncryptAndCompress with Decompress_DecryptString,
 * EncryptAndCompress_ForBest with Decompress_DecryptString_ForBest, BuildExamEncyptString with the
 * ExamEncrypt_DataJson overload of CopyExam, and WriteToBinaryFile or ObjectToByteArray with
 * ReadFromBinaryFile or ReadFromBinaryArray. Each AES routine takes its key from a caller string
 * or a literal and its IV from a freshly allocated 16-byte array, so the same key and input always
 * give the same output. Question-level encryption rewrites the passed Exam in place, so running an
 * encrypt or decrypt pass twice applies it twice.
 */
namespace DalviVo.Utils
{
    using System;
    using System.Runtime.Serialization.Formatters.Binary;
    using System.IO;
    using System.Security.Cryptography;
    using System.Security.AccessControl;
    using DalviVo.Models;
    using Newtonsoft.Json;
    using System.IO.Compression;
    using System.Text;
    using Newtonsoft.Json.Linq;
    using System.Text.RegularExpressions;
    using System.Collections.Generic;
    using System.Linq;
    using ValvaRel_Libs;

    /// <summary>
    /// Holds only static helpers plus one public mutable field, privateKey_ExamEncrypt_Lv1, which
    /// BuildExamEncyptString reads on every call.
    /// </summary>
    class FileHelper
    {
        /// <summary>
        /// Serializes the area to JSON and stores it through ZipFileToPath as the single entry
        /// data.json of a zip that creates or replaces the file at filePath. Any exception, such as
        /// a missing folder or a locked file, is caught and reported only as false.
        /// ReadBinaryAndDecryptToObject_For_ExamEncryptString reads this file back.
        /// </summary>
        public static bool WriteObjectToBinaryFile_For_ExamEncryptString(string filePath, DalviVo.Models.ExamEncryptArea objectToWrite)
        {
            try
            {
                ZipFileToPath(filePath, JsonConvert.SerializeObject(objectToWrite));
                return true;
            }
            catch (Exception ex)
            {
                return false;
            }
        }
        /// <summary>
        /// Builds the whole zip in a MemoryStream and then writes it with one File.WriteAllBytes
        /// call, which creates or overwrites path.
        /// </summary>
        public static void ZipFileToPath(string path , string jsonData)
        {
            byte[] jsonBytes = System.Text.Encoding.UTF8.GetBytes(jsonData);
            var outStream = new MemoryStream();
            // leaveOpen is false, so disposing the archive also closes outStream; ToArray still
            // works on a closed MemoryStream.
            var archive = new ZipArchive(outStream, ZipArchiveMode.Create, false);
            {
                AddEntry("data.json", jsonBytes, archive);
            }
            // The archive must be disposed before ToArray, because ZipArchive writes the central
            // directory only on dispose; read earlier, the bytes would not open as a zip.
            archive.Dispose();
            var bytes = outStream.ToArray();
            File.WriteAllBytes(path, bytes);
        }


        /// <summary>
        /// Adds one entry named fileName and copies fileContent into it. Both usings close the
        /// entry stream before returning, which create mode needs because it allows only one open
        /// entry at a time.
        /// </summary>
        private static void AddEntry(string fileName, byte[] fileContent, ZipArchive archive)
        {
            ZipArchiveEntry entry = archive.CreateEntry(fileName);
            using (Stream entryStream = entry.Open())
            using (var sw = new MemoryStream(fileContent))
            sw.CopyTo(entryStream);
        }


        /// <summary>
        /// Reads a zip written by ZipFileToPath and deserializes its data.json entry as UTF-8 JSON.
        /// If that entry is absent the result is the new, empty ExamEncryptArea created below
        /// rather than null. A file that is not a zip makes the ZipArchive constructor throw, and
        /// nothing here catches it.
        /// </summary>
        public static ExamEncryptArea ReadBinaryAndDecryptToObject_For_ExamEncryptString<T>(string filePath)
        {
            byte[] bytes = File.ReadAllBytes(filePath);
            ExamEncryptArea obj = new ExamEncryptArea();
            using (var inStream = new MemoryStream(bytes))
            using (var archive = new ZipArchive(inStream))
            {
                // The entry name is matched exactly as written by
                // WriteObjectToBinaryFile_For_ExamEncryptString.
                var jsonEntry = archive.GetEntry("data.json");
                if (jsonEntry != null)
                {
                    using (var sr = new StreamReader(jsonEntry.Open(), System.Text.Encoding.UTF8))
                    {
                        obj = JsonConvert.DeserializeObject<ExamEncryptArea>(sr.ReadToEnd());
                    }
                }
            }

            return obj;

        }

        /// <summary>
        /// Decrypts the DataInfo string with Decrypt and parses the ExamEncrypt_DataInfo header
        /// from it. BuildExamEncyptString encrypts that header with privateKey_ExamEncrypt_Lv1, so
        /// this reads it back only when privateKey holds that same string; any other key makes
        /// Decrypt throw or yield text that is not valid JSON.
        /// </summary>
        public static ExamEncrypt_DataInfo GetInfoFromExamEncryptArea(string dataInfo, string privateKey)
        {
            string info = Decrypt(dataInfo, privateKey);
            return JsonConvert.DeserializeObject<ExamEncrypt_DataInfo>(info);

        }

        /// <summary>
        /// Serializes the area to JSON and gzips its UTF-8 bytes with Zip; Unzip turns the bytes
        /// back into that JSON text.
        /// </summary>
        public static byte[] CompressToByte(ExamEncryptArea obj)
        {
            return Zip(JsonConvert.SerializeObject(obj));
        }

        /// <summary>
        /// Produces two encrypted layers. DataInfo holds the identity fields encrypted with the
        /// shared privateKey_ExamEncrypt_Lv1, while DataJson holds the exam body encrypted with a
        /// key derived from privateKey by GenaretationKey_Level2, plus the child exams as JSON
        /// whose question fields are encrypted with privateKey itself. The ExamEncrypt_DataJson
        /// overload of CopyExam reverses the DataJson half with the same privateKey.
        /// </summary>
        public static ExamEncryptArea BuildExamEncyptString(Exam obj, string create_date_admin, string publicKey, string privateKey)
        {
            ExamEncryptArea result = new ExamEncryptArea();
            ExamEncrypt_DataInfo dataInfo = new ExamEncrypt_DataInfo()
            {
                Id = obj.Id,
                SerialDisk = obj.SerialDisk,
                MAC = obj.MAC,
                Name = obj.Name,
                Title = obj.Title,
                Number = obj.Number,
                FileVersion = obj.FileVersion,
                CreateDate = create_date_admin,
            };
            // Also writes the date onto the caller's exam, so the body serialized below carries
            // the same CreateDate as the header.
            obj.CreateDate = create_date_admin;
            // The header key is the static field, not the privateKey argument, so every header is
            // readable with that one shared string.
            string info = Encrypt(JsonConvert.SerializeObject(dataInfo), privateKey_ExamEncrypt_Lv1);
            result.DataInfo = info;

            ExamEncrypt_DataJson dataJson = new ExamEncrypt_DataJson();
            // The body comes from a clone with ChildExams cleared, so questions are stored only in
            // dataJson.ChildExams and not twice.
            Exam objJson = obj.Clone() as Exam;
            objJson.ChildExams = null;
            string jsonData = JsonConvert.SerializeObject(objJson);
            // GenaretationKey_Level2 returns the empty string unless privateKey is exactly 32
            // characters; Encrypt then gets a zero-length AES key and throws when it is assigned.
            string privateKey_lv2 = GenaretationKey_Level2(privateKey);
            string dataInfoEcrypted = Encrypt(jsonData, privateKey_lv2);
            dataJson.DataInfo = dataInfoEcrypted;
            // Encrypts the questions of the caller's exam in place and returns that same list, so
            // obj leaves this method with encrypted question text.
            List<ChildExam> childExams = EncryptQuestionAndCorrectAnswers(obj, privateKey);
            dataJson.ChildExams = JsonConvert.SerializeObject(childExams);
            result.DataJson = dataJson;
            return result;
        }


        /// <summary>
        /// Walks every question of every child exam and overwrites its sensitive fields with
        /// Encrypt output keyed by privateKey, returning exam.ChildExams itself rather than a copy.
        /// A null ChildExams or Questions list throws, and a question whose QuestionType does not
        /// match its runtime class makes the cast throw InvalidCastException. Running it twice on
        /// the same exam encrypts the fields twice, and DecryptQuestionAndCorrectAnswers then
        /// undoes only one layer.
        /// </summary>
        public static List<ChildExam> EncryptQuestionAndCorrectAnswers(Exam exam, string privateKey)
        {
            for (int i = 0; i < exam.ChildExams.Count; i++)
            {
                foreach (var ass in exam.ChildExams[i].Questions)
                {
                    ass.Question = Encrypt(ass.Question, privateKey);
                    if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.MultipleChoice)
                    {
                        var mass = (MultipleChoiceQuestion)ass;
                        // Answers are stored as one semicolon-delimited string, e.g. [0, 2]
                        // becomes "0;2" before encryption; a null list becomes the empty string,
                        // which Encrypt returns unchanged, so the reader later leaves
                        // CorrectAnswers null.
                        string correctAnswersString = (mass.CorrectAnswers != null) ? String.Join(";", mass.CorrectAnswers) : string.Empty;

                        // Clearing the list keeps the plain answer indices out of any JSON later
                        // serialized from this exam.
                        mass.CorrectAnswers = null;
                        mass.CorrectAnswersString = Encrypt(correctAnswersString, privateKey);
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.DragAndDrop)
                    {
                        var rass = (SelectAndPlaceQuestion)ass;
                        // Drag-and-drop and hot-area questions hold their answer as image strings,
                        // so both the background and the correct image are encrypted; a null or
                        // empty image comes back from Encrypt as the empty string.
                        rass.BackgroundImage = Encrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Encrypt(rass.CorrectImageAnswer, privateKey);
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.HotArea)
                    {
                        var rass = (HotAreaQuestion)ass;
                        rass.BackgroundImage = Encrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Encrypt(rass.CorrectImageAnswer, privateKey);
                    }
                }
            }
            return exam.ChildExams;
        }

        /// <summary>
        /// Applies the same in-place encryption as EncryptQuestionAndCorrectAnswers, then returns
        /// the whole exam, header fields and questions together, serialized as JSON. The string
        /// overload of CopyExam reads this form back with the same privateKey.
        /// </summary>
        public static string EncryptQuestionAndCorrectAnswers_ExamString(Exam exam, string privateKey)
        {
            for (int i = 0; i < exam.ChildExams.Count; i++)
            {
                foreach (var ass in exam.ChildExams[i].Questions)
                {
                    ass.Question = Encrypt(ass.Question, privateKey);
                    if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.MultipleChoice)
                    {
                        var mass = (MultipleChoiceQuestion)ass;
                        string correctAnswersString = (mass.CorrectAnswers != null) ? String.Join(";", mass.CorrectAnswers) : string.Empty;

                        mass.CorrectAnswers = null;
                        mass.CorrectAnswersString = Encrypt(correctAnswersString, privateKey);
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.DragAndDrop)
                    {
                        var rass = (SelectAndPlaceQuestion)ass;
                        rass.BackgroundImage = Encrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Encrypt(rass.CorrectImageAnswer, privateKey);
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.HotArea)
                    {
                        var rass = (HotAreaQuestion)ass;
                        rass.BackgroundImage = Encrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Encrypt(rass.CorrectImageAnswer, privateKey);
                    }
                }
            }
            return JsonConvert.SerializeObject(exam);
        }

        /// <summary>
        /// Rebuilds an exam from the DataJson half of BuildExamEncyptString output. The body is
        /// decrypted with the level-2 key derived from privateKey_ExamEncrypt and replaces obj
        /// entirely; if that decryption or parse throws, obj becomes null and nothing else runs.
        /// Child exams are then read from the separate JSON array, and each question is rebuilt as
        /// its concrete class before its fields are decrypted with privateKey_ExamEncrypt itself,
        /// not the derived key.
        /// </summary>
        public static void CopyExam(ExamEncrypt_DataJson examEncryptArea, string privateKey_ExamEncrypt, ref Exam obj)
        {
            try
            {
                // Uses the same derivation as BuildExamEncyptString; a key that is not 32
                // characters gives an empty AES key, which throws and lands in the catch.
                string decryptedJson = Decrypt(examEncryptArea.DataInfo, GenaretationKey_Level2(privateKey_ExamEncrypt));

                obj = JsonConvert.DeserializeObject<Exam>(decryptedJson);
            }
            catch (Exception ex)
            {
                obj = null;
                return;
            }

            // This parse is outside the try, so malformed or null ChildExams text throws to the
            // caller after obj has already been replaced by the decrypted body.
            JArray jsonChildExams = JArray.Parse(examEncryptArea.ChildExams);
            var childExams = new List<ChildExam>();
            var childExam = new ChildExam();
            if (jsonChildExams != null)
            {
                foreach (var ss1 in jsonChildExams)
                {
                    childExam = new ChildExam();
                    // Fields are read by property name through nameof, so the JSON keys must match
                    // the names used when the list was serialized.
                    childExam.Name = (string)ss1[nameof(childExam.Name)];
                    // A missing or non-numeric Type makes the explicit cast throw; the catch turns
                    // that into Type 0.
                    try
                    {
                        childExam.Type = (int)ss1[nameof(childExam.Type)];
                    }
                    catch (Exception ex)
                    {
                        childExam.Type = 0;
                    }
                    // Description is kept only for child exams of Type 1; for other types it stays
                    // unset even when the JSON carries one.
                    if (childExam.Type == 1)
                    {
                        childExam.Description = (string)ss1[nameof(childExam.Description)];
                    }
                    childExam.Questions = new List<BaseQuestion>();
                    // A missing Questions property yields null here and the foreach throws.
                    foreach (var question in ss1[nameof(childExam.Questions)])
                    {
                        // QuestionType picks the concrete class, since converting to BaseQuestion
                        // would lose the subclass fields; a value matching none of the three cases
                        // drops the question with no error.
                        int x = (int)question[nameof(BaseQuestion.QuestionType)];
                        switch (x)
                        {
                            case (int)BaseQuestion.QuestionTypeEnum.HotArea:
                                var q1 = question.ToObject<HotAreaQuestion>();
                                q1.Question = Decrypt(q1.Question, privateKey_ExamEncrypt);
                                q1.BackgroundImage = Decrypt(q1.BackgroundImage, privateKey_ExamEncrypt);
                                q1.CorrectImageAnswer = Decrypt(q1.CorrectImageAnswer, privateKey_ExamEncrypt);
                                childExam.Questions.Add(q1);
                                break;
                            case (int)BaseQuestion.QuestionTypeEnum.DragAndDrop:
                                var q2 = question.ToObject<SelectAndPlaceQuestion>();
                                q2.Question = Decrypt(q2.Question, privateKey_ExamEncrypt);
                                q2.BackgroundImage = Decrypt(q2.BackgroundImage, privateKey_ExamEncrypt);
                                q2.CorrectImageAnswer = Decrypt(q2.CorrectImageAnswer, privateKey_ExamEncrypt);
                                childExam.Questions.Add(q2);
                                break;
                            case (int)BaseQuestion.QuestionTypeEnum.MultipleChoice:
                                var q3 = question.ToObject<MultipleChoiceQuestion>();
                                q3.Question = Decrypt(q3.Question, privateKey_ExamEncrypt);
                                // The plain list is rebuilt only from the decrypted string, so any
                                // CorrectAnswers value present in the JSON is discarded.
                                q3.CorrectAnswers = null;
                                q3.CorrectAnswersString = Decrypt(q3.CorrectAnswersString, privateKey_ExamEncrypt);
                                if (!string.IsNullOrEmpty(q3.CorrectAnswersString))
                                {
                                    // E.g. "1;3" becomes [1, 3]; any piece that is not an integer
                                    // makes int.Parse throw, and nothing here catches it.
                                    q3.CorrectAnswers = q3.CorrectAnswersString.Split(';')?.Select(int.Parse)?.ToList();
                                }
                                childExam.Questions.Add(q3);
                                break;
                        }

                    }

                    childExams.Add(childExam);
                }
            }
            // Replaces whatever ChildExams the decrypted body carried with the rebuilt list.
            obj.ChildExams = childExams;
        }

        /// <summary>
        /// Reads the JSON form produced by EncryptQuestionAndCorrectAnswers_ExamString into an
        /// existing Exam. The header fields are copied one by one from a plain deserialization onto
        /// obj, so obj must be non-null and only the listed properties are overwritten. Questions
        /// are then rebuilt from a second, token-level parse so each gets its concrete class, and
        /// their encrypted fields are decrypted with privateKey_ExamEncrypt. Only a failure in the
        /// first deserialization sets obj to null.
        /// </summary>
        public static void CopyExam(string jsonData, string privateKey_ExamEncrypt, ref Exam obj)
        {
            Exam jsonObject;
            try
            {
                jsonObject = JsonConvert.DeserializeObject<Exam>(jsonData);
            }
            catch (Exception ex)
            {
                obj = null;
                return;
            }
            obj.Id = jsonObject.Id;
            obj.SerialDisk = jsonObject.SerialDisk;
            obj.MAC = jsonObject.MAC;
            obj.Name = jsonObject.Name;
            obj.Title = jsonObject.Title;
            obj.Number = jsonObject.Number;
            obj.FileVersion = jsonObject.FileVersion;

            obj.PassingScore = jsonObject.PassingScore;
            obj.TimeLimit = jsonObject.TimeLimit;
            obj.ExamType = jsonObject.ExamType;
            obj.IsShowDescription = jsonObject.IsShowDescription;
            obj.Description = jsonObject.Description;
            obj.Sections = jsonObject.Sections;
            obj.Password = jsonObject.Password;
            obj.UsePassword = jsonObject.UsePassword;
            obj.Created = jsonObject.Created;
            obj.Modified = jsonObject.Modified;
            obj.DateExam = jsonObject.DateExam;
            obj.CandidateName = jsonObject.CandidateName;
            obj.UserScore = jsonObject.UserScore;
            obj.Completed = jsonObject.Completed;
            obj.TimeLeft = jsonObject.TimeLeft;
            obj.TimeExam = jsonObject.TimeExam;
            // If rebuilding the questions throws below, obj is left with this empty list.
            obj.ChildExams = new List<ChildExam>();

            // The text is parsed again as tokens because the typed result above holds questions
            // only as BaseQuestion.
            JObject jsonObj = JObject.Parse(jsonData);
            var childExams = new List<ChildExam>();
            var childExam = new ChildExam();
            // Scans the top-level properties for the exact key ChildExams; a key cased differently
            // yields no child exams at all.
            foreach (var ss in jsonObj)
            {
                if (ss.Key == "ChildExams")
                {
                    var jsonChildExams = ss.Value;
                    if (jsonChildExams != null)
                    {
                        foreach (var ss1 in jsonChildExams)
                        {
                            childExam = new ChildExam();
                            childExam.Name = (string)ss1[nameof(childExam.Name)];
                            try
                            {
                                childExam.Type = (int)ss1[nameof(childExam.Type)];
                            }
                            catch (Exception ex)
                            {
                                childExam.Type = 0;
                            }
                            if (childExam.Type == 1)
                            {
                                childExam.Description = (string)ss1[nameof(childExam.Description)];
                            }
                            childExam.Questions = new List<BaseQuestion>();

                            // The cast requires Questions to be a JSON array; a missing property
                            // gives null and the foreach throws.
                            var questions = (JArray)ss1[nameof(childExam.Questions)];
                            foreach (var question in questions)
                            {
                                // A question without a numeric QuestionType makes this cast throw,
                                // which is not caught.
                                int x = (int)question[nameof(BaseQuestion.QuestionType)];
                                switch (x)
                                {
                                    case (int)BaseQuestion.QuestionTypeEnum.HotArea:
                                        var q1 = question.ToObject<HotAreaQuestion>();
                                        q1.Question = Decrypt(q1.Question, privateKey_ExamEncrypt);
                                        q1.BackgroundImage = Decrypt(q1.BackgroundImage, privateKey_ExamEncrypt);
                                        q1.CorrectImageAnswer = Decrypt(q1.CorrectImageAnswer, privateKey_ExamEncrypt);
                                        childExam.Questions.Add(q1);
                                        break;
                                    case (int)BaseQuestion.QuestionTypeEnum.DragAndDrop:
                                        var q2 = question.ToObject<SelectAndPlaceQuestion>();
                                        q2.Question = Decrypt(q2.Question, privateKey_ExamEncrypt);
                                        q2.BackgroundImage = Decrypt(q2.BackgroundImage, privateKey_ExamEncrypt);
                                        q2.CorrectImageAnswer = Decrypt(q2.CorrectImageAnswer, privateKey_ExamEncrypt);
                                        childExam.Questions.Add(q2);
                                        break;
                                    case (int)BaseQuestion.QuestionTypeEnum.MultipleChoice:
                                        var q3 = question.ToObject<MultipleChoiceQuestion>();
                                        q3.Question = Decrypt(q3.Question, privateKey_ExamEncrypt);
                                        q3.CorrectAnswers = null;
                                        q3.CorrectAnswersString = Decrypt(q3.CorrectAnswersString, privateKey_ExamEncrypt);
                                        if (!string.IsNullOrEmpty(q3.CorrectAnswersString))
                                        {
                                            // E.g. a decrypted "0;2" becomes [0, 2]; a non-integer
                                            // piece makes int.Parse throw.
                                            q3.CorrectAnswers = q3.CorrectAnswersString.Split(';')?.Select(int.Parse)?.ToList();
                                        }
                                        childExam.Questions.Add(q3);
                                        break;
                                }

                            }

                            childExams.Add(childExam);
                        }
                    }
                }
            }
            obj.ChildExams = childExams;
        }

        /// <summary>
        /// Reverses EncryptQuestionAndCorrectAnswers on an exam whose questions already have their
        /// concrete classes, decrypting in place with the same privateKey. Decrypt throws on text
        /// that is not Base64 and can throw on text encrypted with another key, so running this on
        /// an exam that is already plain can fail that way.
        /// </summary>
        public static void DecryptQuestionAndCorrectAnswers(ref Exam exam, string privateKey)
        {
            for (int i = 0; i < exam.ChildExams.Count; i++)
            {
                foreach (var ass in exam.ChildExams[i].Questions)
                {
                    ass.Question = Decrypt(ass.Question, privateKey);
                    if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.MultipleChoice)
                    {
                        var mass = (MultipleChoiceQuestion)ass;
                        // The list is rebuilt from the decrypted string; an empty string leaves it
                        // null, matching an exam that had no correct answers when encrypted.
                        mass.CorrectAnswers = null;
                        mass.CorrectAnswersString = Decrypt(mass.CorrectAnswersString, privateKey);
                        if (!string.IsNullOrEmpty(mass.CorrectAnswersString))
                        {
                            mass.CorrectAnswers = mass.CorrectAnswersString.Split(';')?.Select(int.Parse)?.ToList();
                        }
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.DragAndDrop)
                    {
                        var rass = (SelectAndPlaceQuestion)ass;
                        rass.BackgroundImage = Decrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Decrypt(rass.CorrectImageAnswer, privateKey);
                    }
                    else if (ass.QuestionType == BaseQuestion.QuestionTypeEnum.HotArea)
                    {
                        var rass = (HotAreaQuestion)ass;
                        rass.BackgroundImage = Decrypt(rass.BackgroundImage, privateKey);
                        rass.CorrectImageAnswer = Decrypt(rass.CorrectImageAnswer, privateKey);
                    }
                }
            }
        }


        /// <summary>
        /// Shared key for the DataInfo header written by BuildExamEncyptString; Encrypt uses its
        /// UTF-8 bytes as the AES key, so it must encode to 16, 24 or 32 bytes. As a public static
        /// field, changing it at run time changes the key for every later header.
        /// </summary>
        public static string privateKey_ExamEncrypt_Lv1 = "YOUR_32_CHARACTER_AES_KEY_HERE__";


        /// <summary>
        /// Encrypts UTF-8 text with AES, using the UTF-8 bytes of privateKey as the key, and
        /// returns Base64. A null or empty plaintext returns the empty string without encrypting,
        /// and Decrypt maps that back to the empty string. A key that does not encode to 16, 24 or
        /// 32 bytes makes the Key assignment throw.
        /// </summary>
        public static string Encrypt(string plaintext, string privateKey)
        {
            if (string.IsNullOrEmpty(plaintext))
            {
                return string.Empty;
            }
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[16];
                aes.Key = Encoding.UTF8.GetBytes(privateKey);
                aes.IV = iv;
                ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);
                using (var stream = new MemoryStream())
                {
                    // The CryptoStream is disposed before ToArray because disposing writes the
                    // final padded block; reading the buffer inside this using would lose it.
                    using (var cstream = new CryptoStream(stream, encryptor, CryptoStreamMode.Write))
                    {
                        var plainBytes = Encoding.UTF8.GetBytes(plaintext);
                        cstream.Write(plainBytes, 0, plainBytes.Length);
                    }

                    return Convert.ToBase64String(stream.ToArray());
                }
            }
        }

        /// <summary>
        /// Inverse of Encrypt: Base64-decodes, decrypts with the same key bytes and IV, and returns
        /// the UTF-8 text. Empty or null input returns the empty string. Invalid Base64 throws
        /// FormatException, and a wrong key or damaged data can throw CryptographicException;
        /// neither is caught here.
        /// </summary>
        public static string Decrypt(string plaintext, string privateKey)
        {
            if (string.IsNullOrEmpty(plaintext))
            {
                return string.Empty;
            }
            byte[] cipherTextBytes = Convert.FromBase64String(plaintext);
            using (Aes aes = Aes.Create())
            {
                byte[] iv = new byte[16];
                aes.Key = Encoding.UTF8.GetBytes(privateKey);
                aes.IV = iv;
                ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                using (var stream = new MemoryStream(cipherTextBytes))
                using (var cstream = new CryptoStream(stream, decryptor, CryptoStreamMode.Read))
                using (var mstream = new MemoryStream())
                {
                    // Reading the CryptoStream to its end is what strips the padding and checks
                    // it.
                    cstream.CopyTo(mstream);
                    var temp = mstream.ToArray();
                    return Encoding.UTF8.GetString(temp);
                }
            }
        }



        /// <summary>
        /// Copies src to dest in 4096-byte chunks; a Read result of 0 marks the end of the stream
        /// and is the only stop condition.
        /// </summary>
        public static void CopyTo(Stream src, Stream dest)
        {
            byte[] bytes = new byte[4096];

            int cnt;

            while ((cnt = src.Read(bytes, 0, bytes.Length)) != 0)
            {
                dest.Write(bytes, 0, cnt);
            }
        }

        /// <summary>
        /// Gzips the UTF-8 bytes of str; Unzip reverses it.
        /// </summary>
        public static byte[] Zip(string str)
        {
            using (var input = new MemoryStream(System.Text.Encoding.UTF8.GetBytes(str)))
            using (var output = new MemoryStream())
            {
                // The GZipStream is disposed before output.ToArray so its last block and the gzip
                // footer reach the buffer.
                using (var gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    CopyTo(input, gzip);
                }
                return output.ToArray();
            }
        }

        /// <summary>
        /// Gunzips bytes made by Zip and decodes them as UTF-8; data that is not gzip makes
        /// GZipStream throw.
        /// </summary>
        public static string Unzip(byte[] bytes)
        {
            using (var input = new MemoryStream(bytes))
            using (var output = new MemoryStream())
            {
                using (var gzip = new GZipStream(input, CompressionMode.Decompress))
                {
                    CopyTo(gzip, output);
                }
                return System.Text.Encoding.UTF8.GetString(output.ToArray());
            }
        }

        /// <summary>
        /// Decrypts a byte payload and copies the exam onto obj, trying both stored layouts in
        /// turn: first gunzip-then-decrypt from EncryptAndCompress, then decrypt-then-gunzip from
        /// EncryptAndCompress_ForBest. Both helpers return null on failure, so an empty result
        /// moves on to the next layout, and obj becomes null only when both fail. Unlike the string
        /// overload, question fields are taken exactly as they appear in the JSON, with no Decrypt
        /// pass.
        /// </summary>
        public static void CopyExam(byte[] jsonData, string privateKey_ExamEncrypt, ref Exam obj)
        {
            string decryptedJson = Decompress_DecryptString(privateKey_ExamEncrypt, jsonData);

            if (string.IsNullOrEmpty(decryptedJson))
            {
                // The ForBest layout is the one WriteExamEncypt produces.
                decryptedJson = Decompress_DecryptString_ForBest(privateKey_ExamEncrypt, jsonData);
                if (string.IsNullOrEmpty(decryptedJson))
                {
                    obj = null;
                    return;
                }
            }
            Exam jsonObject;
            try
            {
                jsonObject = JsonConvert.DeserializeObject<Exam>(decryptedJson);
            }
            catch (Exception ex)
            {
                // The first layout can decrypt to text that is not valid Exam JSON; the catch
                // retries with the second layout, and a parse failure on that retry is not caught.
                decryptedJson = Decompress_DecryptString_ForBest(privateKey_ExamEncrypt, jsonData);
                if (string.IsNullOrEmpty(decryptedJson))
                {
                    obj = null;
                    return;
                }
                jsonObject = JsonConvert.DeserializeObject<Exam>(decryptedJson);
            }
            // obj must be non-null here; only the listed properties are overwritten.
            obj.Id = jsonObject.Id;
            obj.SerialDisk = jsonObject.SerialDisk;
            obj.MAC = jsonObject.MAC;
            obj.Name = jsonObject.Name;
            obj.Title = jsonObject.Title;
            obj.Number = jsonObject.Number;
            obj.FileVersion = jsonObject.FileVersion;

            obj.PassingScore = jsonObject.PassingScore;
            obj.TimeLimit = jsonObject.TimeLimit;
            obj.ExamType = jsonObject.ExamType;
            obj.IsShowDescription = jsonObject.IsShowDescription;
            obj.Description = jsonObject.Description;
            obj.Sections = jsonObject.Sections;
            obj.Password = jsonObject.Password;
            obj.UsePassword = jsonObject.UsePassword;
            obj.Created = jsonObject.Created;
            obj.Modified = jsonObject.Modified;
            obj.DateExam = jsonObject.DateExam;
            obj.CandidateName = jsonObject.CandidateName;
            obj.UserScore = jsonObject.UserScore;
            obj.Completed = jsonObject.Completed;
            obj.TimeLeft = jsonObject.TimeLeft;
            obj.TimeExam = jsonObject.TimeExam;
            obj.ChildExams = new List<ChildExam>();

            // Parsed again as tokens so each question below can be built as its concrete class.
            JObject jsonObj = JObject.Parse(decryptedJson);
            var childExams = new List<ChildExam>();
            var childExam = new ChildExam();
            foreach (var ss in jsonObj)
            {
                if (ss.Key == "ChildExams")
                {
                    var jsonChildExams = ss.Value;
                    if (jsonChildExams != null)
                    {
                        foreach (var ss1 in jsonChildExams)
                        {
                            childExam = new ChildExam();
                            childExam.Name = (string)ss1[nameof(childExam.Name)];
                            try
                            {
                                childExam.Type = (int)ss1[nameof(childExam.Type)];
                            }
                            catch (Exception ex)
                            {
                                childExam.Type = 0;
                            }
                            if (childExam.Type == 1)
                            {
                                childExam.Description = (string)ss1[nameof(childExam.Description)];
                            }
                            childExam.Questions = new List<BaseQuestion>();

                            var questions = (JArray)ss1[nameof(childExam.Questions)];
                            foreach (var question in questions)
                            {
                                int x = (int)question[nameof(BaseQuestion.QuestionType)];
                                switch (x)
                                {
                                    // Questions are added as stored; any encrypted fields stay
                                    // encrypted unless the caller runs
                                    // DecryptQuestionAndCorrectAnswers.
                                    case (int)BaseQuestion.QuestionTypeEnum.HotArea:
                                        var q1 = question.ToObject<HotAreaQuestion>();
                                        childExam.Questions.Add(q1);
                                        break;
                                    case (int)BaseQuestion.QuestionTypeEnum.DragAndDrop:
                                        var q2 = question.ToObject<SelectAndPlaceQuestion>();
                                        childExam.Questions.Add(q2);
                                        break;
                                    case (int)BaseQuestion.QuestionTypeEnum.MultipleChoice:
                                        var q3 = question.ToObject<MultipleChoiceQuestion>();
                                        childExam.Questions.Add(q3);
                                        break;
                                }

                            }

                            childExams.Add(childExam);
                        }
                    }
                }
            }
            obj.ChildExams = childExams;
        }


        /// <summary>
        /// Builds an ExamEncrypt whose identity fields are copied in clear from obj and whose Data
        /// is jsonData compressed and then encrypted by EncryptAndCompress_ForBest with privateKey.
        /// An empty publicKey is replaced by a new GUID string. On success aesKey receives
        /// privateKey; when encryption fails it is cleared and null is returned, and a null
        /// jsonData throws from the compression step instead.
        /// </summary>
        public static ExamEncrypt WriteExamEncypt(Exam obj, string create_date_admin, string publicKey, string privateKey, string jsonData, ref string aesKey)
        {
            ExamEncrypt examEncrypt = new ExamEncrypt()
            {
                Id = obj.Id,
                PublicKey = string.IsNullOrEmpty(publicKey) ? Guid.NewGuid().ToString() : publicKey,
                SerialDisk = obj.SerialDisk,
                MAC = obj.MAC,
                Name = obj.Name,
                Title = obj.Title,
                Number = obj.Number,
                FileVersion = obj.FileVersion,
                CreateDate = create_date_admin,
            };

            byte[] dataCrypt = EncryptAndCompress_ForBest(jsonData, privateKey, ref aesKey);
            if (dataCrypt == null)
            {
                aesKey = string.Empty;
                return null;
            }
            examEncrypt.Data = dataCrypt;
            return examEncrypt;
        }

        /// <summary>
        /// AES-encrypts text with a key given as Base64, so privateKey must decode to 16, 24 or 32
        /// bytes, and returns Base64. Empty input returns the empty string, and any failure,
        /// including a bad key, returns null instead of throwing. DecryptString reverses it with
        /// the same key string.
        /// </summary>
        public static string EncryptString(string plainText, string privateKey)
        {
            try
            {
                if (string.IsNullOrEmpty(plainText))
                {
                    return string.Empty;
                }
                byte[] iv = new byte[16];
                byte[] array;

                using (Aes aes = Aes.Create())
                {
                    // KeySize is set first, but assigning Key afterwards resets the size to the
                    // decoded byte count.
                    aes.KeySize = 256;
                    var key = Convert.FromBase64String(privateKey);
                    aes.Key = key;
                    aes.IV = iv;

                    ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        {
                            using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                            {
                                streamWriter.Write(plainText);
                            }

                            // ToArray runs after the StreamWriter is disposed, which also disposes
                            // the CryptoStream and writes the final block; MemoryStream.ToArray
                            // still works on the closed stream.
                            array = memoryStream.ToArray();
                        }
                    }
                }

                return Convert.ToBase64String(array);
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Inverse of EncryptString with the same Base64 key string. Any failure, such as null or
        /// invalid Base64 input, a wrong key or bad padding, returns null. StreamReader's UTF-8
        /// default matches the default encoding of the StreamWriter on the encrypting side.
        /// </summary>
        public static string DecryptString(string textEncrypt, string privateKey)
        {
            try
            {
                byte[] iv = new byte[16];
                byte[] buffer = Convert.FromBase64String(textEncrypt);
                string result = string.Empty;
                if (buffer == null)
                {
                    return null;
                }
                using (Aes aes = Aes.Create())
                {
                    aes.KeySize = 256;
                    var key = Convert.FromBase64String(privateKey);
                    aes.Key = key;
                    aes.IV = iv;

                    ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);

                    using (var memoryStream = new MemoryStream(buffer))
                    using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                    using (var streamReader = new StreamReader(cryptoStream))
                    {
                        result = streamReader.ReadToEnd();
                    }
                }
                return result;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Encrypts first, then gzips the cipher bytes; Decompress_DecryptString undoes both steps
        /// in reverse order. Returns null when encryption fails.
        /// </summary>
        public static byte[] EncryptAndCompress(string plainText, string oldPrivateKey, ref string aesKey)
        {
            byte[] dataAfterEncrypt = EncryptStringToByte(plainText, oldPrivateKey, ref aesKey);
            if (dataAfterEncrypt != null)
            {
                return Compress(dataAfterEncrypt);
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Gzips the text and Base64-encodes it, then encrypts that Base64 string;
        /// Decompress_DecryptString_ForBest undoes the steps in reverse. Compressing before
        /// encrypting matters for size, since AES output barely compresses. A null plainText throws
        /// from Compress, outside the try in EncryptStringToByte.
        /// </summary>
        public static byte[] EncryptAndCompress_ForBest(string plainText, string oldPrivateKey, ref string aesKey)
        {
            return EncryptStringToByte(Compress(plainText), oldPrivateKey, ref aesKey);
        }

        /// <summary>
        /// AES-encrypts plainText with the UTF-8 bytes of oldPrivateKey and returns raw cipher
        /// bytes, or null on any failure.
        /// </summary>
        public static byte[] EncryptStringToByte(string plainText, string oldPrivateKey, ref string aesKey)
        {
            try
            {
                byte[] iv = new byte[16];
                byte[] array;

                using (var aes = Aes.Create())
                {
                    aes.KeySize = 256;
                    var key = Encoding.UTF8.GetBytes(oldPrivateKey);
                    aes.Key = key;
                    // aesKey is set only after the Key assignment succeeds, so a key of the wrong
                    // length throws first and the method returns null with aesKey unchanged.
                    aesKey = oldPrivateKey;
                    aes.IV = iv;

                    ICryptoTransform encryptor = aes.CreateEncryptor(aes.Key, aes.IV);

                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        using (CryptoStream cryptoStream = new CryptoStream(memoryStream, encryptor, CryptoStreamMode.Write))
                        using (StreamWriter streamWriter = new StreamWriter(cryptoStream))
                        {
                            streamWriter.Write(plainText);
                        }
                        // Read after both the writer and the CryptoStream are disposed, so the
                        // padded final block is included.
                        array = memoryStream.ToArray();
                    }
                }
                return array;
            }
            catch (Exception ex)
            {
                return null;
            }
        }


        /// <summary>
        /// Gunzips cipherText and AES-decrypts the result with the UTF-8 bytes of key, matching
        /// EncryptAndCompress. Input that is not gzip, a wrong key or a key of the wrong length all
        /// end in the catch and return null.
        /// </summary>
        public static string Decompress_DecryptString(string key, byte[] cipherText)
        {
            try
            {
                byte[] iv = new byte[16];
                byte[] normalByte = Decompress(cipherText);
                if (normalByte != null)
                {
                    using (Aes aes = Aes.Create())
                    {
                        aes.KeySize = 256;
                        var privateKey = Encoding.UTF8.GetBytes(key);
                        aes.Key = privateKey;
                        aes.IV = iv;

                        ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                        using (var memoryStream = new MemoryStream(normalByte))
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        using (var streamReader = new StreamReader(cryptoStream))
                        {
                            return streamReader.ReadToEnd();
                        }
                    }
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Decrypts cipherText with the UTF-8 bytes of key, then treats the text as Base64 gzip
        /// data and decompresses it, matching EncryptAndCompress_ForBest. A null input, an empty
        /// decrypted text or any exception returns null, which the byte overload of CopyExam checks
        /// to choose its fallback.
        /// </summary>
        public static string Decompress_DecryptString_ForBest(string key, byte[] cipherText)
        {
            try
            {
                byte[] iv = new byte[16];
                byte[] normalByte = cipherText;
                string result = string.Empty;
                if (normalByte != null)
                {
                    using (Aes aes = Aes.Create())
                    {
                        aes.KeySize = 256;
                        var privateKey = Encoding.UTF8.GetBytes(key);
                        aes.Key = privateKey;
                        aes.IV = iv;

                        ICryptoTransform decryptor = aes.CreateDecryptor(aes.Key, aes.IV);
                        using (var memoryStream = new MemoryStream(normalByte))
                        using (var cryptoStream = new CryptoStream(memoryStream, decryptor, CryptoStreamMode.Read))
                        using (var streamReader = new StreamReader(cryptoStream))
                        {
                            result = streamReader.ReadToEnd();
                        }
                    }
                    if (!string.IsNullOrEmpty(result))
                    {
                        // Calls the string overload, which Base64-decodes before gunzipping,
                        // because the ForBest writer encrypted Base64 text.
                        return Decompress(result);
                    }
                    return null;
                }
                return null;
            }
            catch (Exception ex)
            {
                return null;
            }
        }

        /// <summary>
        /// Serializes objectToWrite to JSON, compresses and encrypts it with a fixed literal key,
        /// and writes the bytes, creating or replacing filePath. Every failure, whether encryption
        /// returns null or the file write throws, is reported as false.
        /// ReadBinaryAndDecryptToObject uses the same literal and must change together with it.
        /// </summary>
        public static bool WriteObjectToBinaryFile<T>(string filePath, T objectToWrite)
        {
            try
            {
                string jsonData = JsonConvert.SerializeObject(objectToWrite);
                string privateKey = "YOUR_32_CHARACTER_AES_KEY_HERE__";
                string aesKey = "";
                byte[] dataWrite = EncryptAndCompress_ForBest(jsonData, privateKey, ref aesKey);

                if (dataWrite == null)
                {
                    return false;
                }
                try
                {
                    // FileMode.Create truncates an existing file, so a shorter payload leaves no
                    // old bytes behind.
                    using (FileStream file = new FileStream(filePath, FileMode.Create, FileAccess.Write))
                    {
                        file.Write(dataWrite, 0, dataWrite.Length);
                        return true;
                    }
                }
                catch (Exception ex)
                {
                    return false;
                }
            }
            catch (Exception ex)
            {
                return false;
            }
        }

        /// <summary>
        /// Reads a file written by WriteObjectToBinaryFile and deserializes the JSON as
        /// ExamEncrypt. When decryption fails the helper returns null, and Json.NET's
        /// DeserializeObject throws ArgumentNullException for a null string, so failures surface
        /// here as exceptions.
        /// </summary>
        public static ExamEncrypt ReadBinaryAndDecryptToObject<T>(string filePath)
        {
            byte[] bufferResult = File.ReadAllBytes(filePath);
            string normalJson = Decompress_DecryptString_ForBest("YOUR_32_CHARACTER_AES_KEY_HERE__", bufferResult);
            return JsonConvert.DeserializeObject<ExamEncrypt>(normalJson);
        }

        /// <summary>
        /// Writes objectToWrite with BinaryFormatter through an AES CryptoStream keyed by a fixed
        /// literal, with DesignerToPlayerBinder set as the formatter's binder. The object graph
        /// must be serializable for BinaryFormatter. ReadFromBinaryFile reads the result back with
        /// the same key and binder.
        /// </summary>
        public static void WriteToBinaryFile<T>(string filePath, T objectToWrite, bool append = false)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            byte[] iv = new byte[16];
            using (var aes = Aes.Create())
            {
                var key = Encoding.UTF8.GetBytes("YOUR_32_CHARACTER_AES_KEY_HERE__");
                aes.Key = key;
                aes.IV = iv;

                using (Stream stream = File.Open(filePath, append ? FileMode.Append : FileMode.Create))
                using (var cryptoStream = new CryptoStream(stream, aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write))
                {
                    formatter.Binder = new DesignerToPlayerBinder();
                    formatter.Serialize(cryptoStream, objectToWrite);
                    // Writes the padded last block before the file stream closes; disposing the
                    // CryptoStream afterwards does not write it again.
                    cryptoStream.FlushFinalBlock();
                }
            }

        }

        /// <summary>
        /// Reverses WriteToBinaryFile: decrypts the file with the same literal key and deserializes
        /// one object graph, cast to T. A file written with another key or in another format throws
        /// during decryption or deserialization, and a mismatched T throws InvalidCastException.
        /// </summary>
        public static T ReadFromBinaryFile<T>(string filePath)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            byte[] iv = new byte[16];
            using (var aes = Aes.Create())
            {
                var key = Encoding.UTF8.GetBytes("YOUR_32_CHARACTER_AES_KEY_HERE__");
                aes.Key = key;
                aes.IV = iv;
                using (Stream stream = File.Open(filePath, FileMode.Open))
                using (var cryptoStream = new CryptoStream(stream, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Read))
                {
                    formatter.Binder = new DesignerToPlayerBinder();
                    return (T)formatter.Deserialize(cryptoStream);
                }
            }

        }


        /// <summary>
        /// Same decryption and deserialization as ReadFromBinaryFile, but over an in-memory array
        /// such as the output of ObjectToByteArray.
        /// </summary>
        public static T ReadFromBinaryArray<T>(byte[] bytes)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            byte[] iv = new byte[16];
            using (var aes = Aes.Create())
            {
                var key = Encoding.UTF8.GetBytes("YOUR_32_CHARACTER_AES_KEY_HERE__");
                aes.Key = key;
                aes.IV = iv;
                using (var memoryStream = new MemoryStream(bytes))
                using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateDecryptor(aes.Key, aes.IV), CryptoStreamMode.Read))
                {
                    formatter.Binder = new DesignerToPlayerBinder();
                    return (T)formatter.Deserialize(cryptoStream);
                }
            }

        }

        /// <summary>
        /// Deserializes BinaryFormatter bytes with no decryption step; encrypted arrays from
        /// ObjectToByteArray need ReadFromBinaryArray instead.
        /// </summary>
        public static T ReadFromBinaryArray_2<T>(byte[] bytes)
        {
            BinaryFormatter formatter = new BinaryFormatter();
            using (var memoryStream = new MemoryStream(bytes))
            {
                formatter.Binder = new DesignerToPlayerBinder();
                return (T)formatter.Deserialize(memoryStream);
            }
        }


        /// <summary>
        /// Parses a plain-text exam into both a dictionary of raw text blocks and an Exam holding
        /// one ChildExam. Lines before the first line matching regex form the exam description;
        /// each match starts a new question, numbered from 1, whose raw lines go under the key
        /// "Question n". The first line after a header sets the question class, later lines build
        /// the question text and, for multiple choice, the choices, answer and explanation. A
        /// question is added when the next header appears or the file ends, and on any exception
        /// examt is null while the partly filled dictionary is still returned.
        /// </summary>
        public static (Dictionary<string, string>, Exam) ReadTextFileExam(string filePath, Regex regex)
        {
            Exam examt = new Exam();
            examt.Name = "Exam 1";
            examt.Title = "Untitled Exam";
            examt.Number = "000-000";
            examt.FileVersion = "1.0";
            // Defaults for fields that the text never sets.
            examt.PassingScore = 800;
            examt.TimeLimit = 120;
            examt.IsShowDescription = false;
            examt.Sections = new List<string>();
            examt.ChildExams = new List<ChildExam>();

            Dictionary<string, string> examstring = new Dictionary<string, string>();
            string line;
            StreamReader sr = null;
            bool descriptkq = true;
            int qno = 0;
            ChildExam childExam = new ChildExam();
            examt.ChildExams.Add(childExam);
            childExam.Questions = new List<BaseQuestion>();
            // Starts as a plain BaseQuestion so the check on each header adds only questions whose
            // type line has been seen; the first header therefore adds nothing.
            BaseQuestion question = new BaseQuestion();
            bool questionStart = false;
            bool description = false;

            try
            {
                sr = new StreamReader(filePath);
                line = sr.ReadLine();
                while (line != null)
                {
                    Console.WriteLine(line);
                    if (regex.IsMatch(line))
                    {
                        descriptkq = false;
                        // A header closes the previous question by adding it to the only child
                        // exam.
                        if (question is MultipleChoiceQuestion || question is HotAreaQuestion || question is SelectAndPlaceQuestion)
                        {
                            childExam.Questions.Add(question);
                            question = new BaseQuestion();
                        }
                        // questionStart makes the next line the type line; incrementing qno keeps
                        // every dictionary key distinct, so Add never meets a duplicate.
                        questionStart = true;
                        qno++;
                        string key = "Question " + qno;
                        examstring.Add(key, "");
                        // The header line itself goes into neither the dictionary value nor the
                        // question text.
                        line = sr.ReadLine();
                    }
                    else
                    if (descriptkq == true)
                    {

                        // Description text is kept twice, on the exam and under the "Description"
                        // key, joined with newlines; e.g. lines "A" and "B" give "A\nB".
                        if (!string.IsNullOrEmpty(examt.Description))
                        {
                            examt.Description += "\n";
                        }
                        examt.Description += line;

                        if (!examstring.ContainsKey("Description"))
                        {
                            examstring.Add("Description", "");
                        }
                        if (examstring["Description"] != "")
                        {
                            examstring["Description"] += "\n";
                        }
                        examstring["Description"] += line;

                        line = sr.ReadLine();
                    }
                    else
                    {
                        // descriptkq turns false only on a header, which also creates this key, so
                        // the lookup always finds it.
                        if (examstring["Question " + qno] != "")
                        {
                            examstring["Question " + qno] += "\n";
                        }
                        examstring["Question " + qno] += line;
                        if (questionStart)
                        {
                            questionStart = false;
                            description = true;

                            // Exact, case-sensitive match on the whole line: "HOTSPOT" and "DRAG
                            // DROP" select the image-based classes, and anything else becomes a
                            // multiple-choice question whose type line starts its text.
                            switch (line)
                            {
                                case "HOTSPOT":
                                    question = new HotAreaQuestion();
                                    question.QuestionType = BaseQuestion.QuestionTypeEnum.HotArea;
                                    question.Question += line;
                                    break;
                                case "DRAG DROP":
                                    question = new SelectAndPlaceQuestion();
                                    question.QuestionType = BaseQuestion.QuestionTypeEnum.DragAndDrop;
                                    question.Question += line;
                                    break;
                                default:
                                    question = new MultipleChoiceQuestion();
                                    question.QuestionType = BaseQuestion.QuestionTypeEnum.MultipleChoice;
                                    (question as MultipleChoiceQuestion).Choices = new List<string>();
                                    (question as MultipleChoiceQuestion).CorrectAnswers = new List<int>();
                                    question.Question += line;
                                    break;
                            }

                            line = sr.ReadLine();
                        }
                        else
                        {
                            // description stays true while the question text is being built; for
                            // multiple choice the first line matching Constants.regexAnswer ends
                            // it and becomes the first choice with the matched part removed.
                            // Hot-area and drag-and-drop questions never leave this state, so all
                            // their later lines join the question text.
                            if (description)
                            {
                                if (question is MultipleChoiceQuestion && Constants.regexAnswer.IsMatch(line))
                                {

                                    description = false;
                                    (question as MultipleChoiceQuestion).Choices.Add(Constants.regexAnswer.Replace(line, ""));
                                    (question as MultipleChoiceQuestion).NumberOfChoices = (question as MultipleChoiceQuestion).Choices.Count;
                                    line = sr.ReadLine();
                                }
                                else
                                {
                                    if (question.Question != "")
                                    {
                                        question.Question += "\n";
                                    }
                                    question.Question += line;
                                    line = sr.ReadLine();
                                }

                            }
                            else
                            {
                                if (question is MultipleChoiceQuestion)
                                {
                                    // Further choice lines are added the same way, and
                                    // NumberOfChoices is kept equal to the list length after each
                                    // one.
                                    if (Constants.regexAnswer.IsMatch(line))
                                    {
                                        (question as MultipleChoiceQuestion).Choices.Add(Constants.regexAnswer.Replace(line, ""));
                                        (question as MultipleChoiceQuestion).NumberOfChoices = (question as MultipleChoiceQuestion).Choices.Count;

                                    }
                                    else if (line.Contains("Answer: "))
                                    {
                                        // Letters after "Answer: " become zero-based choice
                                        // indices: "Answer: BD" gives B to 1 and D to 3
                                        // (upper-cased, then minus 65, the code of 'A'), and two
                                        // or more letters mark the question multiple-select.
                                        // Non-letters such as commas and spaces are dropped.
                                        var dapanchars = line.Replace("Answer: ", "").Where(char.IsLetter).ToArray();
                                        if (dapanchars.Length > 1)
                                        {
                                            (question as MultipleChoiceQuestion).AnswerType = MultipleChoiceQuestion.AnswerTypeEnum.MultipleSelect;
                                        }
                                        else
                                        {
                                            (question as MultipleChoiceQuestion).AnswerType = MultipleChoiceQuestion.AnswerTypeEnum.SingleSelect;
                                        }
                                        for (int i = 0; i < dapanchars.Length; i++)
                                        {
                                            (question as MultipleChoiceQuestion).CorrectAnswers.Add(Char.ToUpper(dapanchars[i]) - 65);
                                        }


                                    }
                                    else
                                    {
                                        // Any other line after the choices becomes explanation
                                        // text, joined with newlines.
                                        if (!string.IsNullOrEmpty(question.ExplanationReference))
                                        {
                                            question.ExplanationReference += "\n";
                                        }
                                        question.ExplanationReference += line;
                                    }
                                }
                                else
                                {
                                    if (!string.IsNullOrEmpty(question.ExplanationReference))
                                    {
                                        question.ExplanationReference += "\n";
                                    }
                                    question.ExplanationReference += line;
                                }
                                line = sr.ReadLine();

                            }


                        }
                    }
                }
                // Adds the last question even while it is still a plain BaseQuestion, which
                // happens when no line matched regex or the file ends on a header.
                childExam.Questions.Add(question);
                question = new BaseQuestion();

                sr.Close();
                // Blocks until a line is read from the console before returning.
                Console.ReadLine();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.Message);
                // The dictionary is not reset, so the caller gets the lines read up to the
                // failure.
                examt = null;
            }
            finally
            {
                // Closing again after the normal Close is harmless; this call matters when an
                // exception skipped the first one.
                sr?.Close();
                Console.WriteLine("Executing finally block.");
            }

            return (examstring, examt);
        }

        /// <summary>
        /// Splits the file the same way as ReadTextFileExam but fills only the dictionary: lines
        /// before the first regex match go under "Description", and each later block goes under
        /// "Question n" with n counting from 1. Exceptions are written to the console and the
        /// partial dictionary is returned.
        /// </summary>
        public static Dictionary<string, string> ReadTextFileToDictionary(string filePath, Regex regex, bool hasDescription)
        {
            Dictionary<string, string> exam = new Dictionary<string, string>();
            string line;
            StreamReader sr = null;
            bool descriptkq = true;
            int qno = 0;
            try
            {
                sr = new StreamReader(filePath);
                line = sr.ReadLine();
                while (line != null)
                {
                    Console.WriteLine(line);
                    // The matching header line starts a new key, but its text is not stored.
                    if (regex.IsMatch(line))
                    {
                        descriptkq = false;
                        qno++;
                        string key = "Question " + qno;
                        exam.Add(key, "");
                        line = sr.ReadLine();
                    }
                    else
                    if (descriptkq == true)
                    {

                        if (!exam.ContainsKey("Description"))
                        {
                            exam.Add("Description", "");
                        }
                        if (exam["Description"] != "")
                        {
                            exam["Description"] += "\n";
                        }
                        exam["Description"] += line;

                        line = sr.ReadLine();
                    }
                    else
                    {
                        if (exam["Question " + qno] != "")
                        {
                            exam["Question " + qno] += "\n";
                        }
                        exam["Question " + qno] += line;
                        line = sr.ReadLine();
                    }
                }

                sr.Close();
                // Blocks until a line is read from the console, just as ReadTextFileExam does.
                Console.ReadLine();
            }
            catch (Exception e)
            {
                Console.WriteLine("Exception: " + e.Message);

            }
            finally
            {
                sr?.Close();
                Console.WriteLine("Executing finally block.");
            }

            return exam;
        }

        /// <summary>
        /// In-memory form of ReadTextFileExam: the same state machine, run over richText split on
        /// Environment.NewLine. The split drops empty lines, and text using a different line ending
        /// stays a single line. There is no try block, so an error such as a null richText throws
        /// to the caller rather than nulling the exam.
        /// </summary>
        public static (Dictionary<string, string>, Exam) ReadRichTextExam(string richText, Regex regex, bool hasDescription)
        {
            Exam examt = new Exam();
            examt.Name = "Exam 1";
            examt.Title = "Untitled Exam";
            examt.Number = "000-000";
            examt.FileVersion = "1.0";
            examt.PassingScore = 800;
            examt.TimeLimit = 120;
            examt.IsShowDescription = false;
            examt.Sections = new List<string>();
            examt.ChildExams = new List<ChildExam>();
            Dictionary<string, string> examstring = new Dictionary<string, string>();
            bool descriptkq = true;
            int qno = 0;
            ChildExam childExam = new ChildExam();
            examt.ChildExams.Add(childExam);
            childExam.Questions = new List<BaseQuestion>();
            BaseQuestion question = new BaseQuestion();
            bool questionStart = false;
            bool description = false;
            foreach (string line in richText.Split(new string[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries))
            {
                Console.WriteLine(line);
                // A header closes the previous typed question, exactly as in ReadTextFileExam.
                if (regex.IsMatch(line))
                {
                    descriptkq = false;
                    if (question is MultipleChoiceQuestion || question is HotAreaQuestion || question is SelectAndPlaceQuestion)
                    {
                        childExam.Questions.Add(question);
                        question = new BaseQuestion();
                    }
                    questionStart = true;
                    qno++;
                    string key = "Question " + qno;
                    examstring.Add(key, "");
                }
                else
                    if (descriptkq == true)
                {
                    if (!string.IsNullOrEmpty(examt.Description))
                    {
                        examt.Description += "\n";
                    }
                    examt.Description += line;

                    if (!examstring.ContainsKey("Description"))
                    {
                        examstring.Add("Description", "");
                    }
                    if (examstring["Description"] != "")
                    {
                        examstring["Description"] += "\n";
                    }
                    examstring["Description"] += line;
                }
                else
                {
                    if (examstring["Question " + qno] != "")
                    {
                        examstring["Question " + qno] += "\n";
                    }
                    examstring["Question " + qno] += line;
                    if (questionStart)
                    {
                        questionStart = false;
                        description = true;

                        // Exact, case-sensitive match on the whole line, with the same three
                        // outcomes as in ReadTextFileExam.
                        switch (line)
                        {
                            case "HOTSPOT":
                                question = new HotAreaQuestion();
                                question.QuestionType = BaseQuestion.QuestionTypeEnum.HotArea;
                                question.Question += line;
                                break;
                            case "DRAG DROP":
                                question = new SelectAndPlaceQuestion();
                                question.QuestionType = BaseQuestion.QuestionTypeEnum.DragAndDrop;
                                question.Question += line;
                                break;
                            default:
                                question = new MultipleChoiceQuestion();
                                question.QuestionType = BaseQuestion.QuestionTypeEnum.MultipleChoice;
                                (question as MultipleChoiceQuestion).Choices = new List<string>();
                                (question as MultipleChoiceQuestion).CorrectAnswers = new List<int>();
                                question.Question += line;
                                break;
                        }
                    }
                    else if (description)
                    {
                        // For multiple choice the first answer-pattern line ends the question text
                        // and becomes the first choice; other classes keep adding lines to the
                        // question text.
                        if (question is MultipleChoiceQuestion && Constants.regexAnswer.IsMatch(line))
                        {

                            description = false;
                            (question as MultipleChoiceQuestion).Choices.Add(Constants.regexAnswer.Replace(line, ""));
                            (question as MultipleChoiceQuestion).NumberOfChoices = (question as MultipleChoiceQuestion).Choices.Count;
                        }
                        else
                        {
                            if (question.Question != "")
                            {
                                question.Question += "\n";
                            }
                            question.Question += line;
                        }
                    }
                    else
                    {
                        if (question is MultipleChoiceQuestion)
                        {
                            if (Constants.regexAnswer.IsMatch(line))
                            {
                                (question as MultipleChoiceQuestion).Choices.Add(Constants.regexAnswer.Replace(line, ""));
                                (question as MultipleChoiceQuestion).NumberOfChoices = (question as MultipleChoiceQuestion).Choices.Count;

                            }
                            else if (line.Contains("Answer: "))
                            {
                                // Same letter-to-index mapping as ReadTextFileExam: "Answer: A"
                                // gives [0] and single-select.
                                var dapanchars = line.Replace("Answer: ", "").Where(char.IsLetter).ToArray();
                                if (dapanchars.Length > 1)
                                {
                                    (question as MultipleChoiceQuestion).AnswerType = MultipleChoiceQuestion.AnswerTypeEnum.MultipleSelect;
                                }
                                else
                                {
                                    (question as MultipleChoiceQuestion).AnswerType = MultipleChoiceQuestion.AnswerTypeEnum.SingleSelect;
                                }
                                for (int i = 0; i < dapanchars.Length; i++)
                                {
                                    (question as MultipleChoiceQuestion).CorrectAnswers.Add(Char.ToUpper(dapanchars[i]) - 65);
                                }


                            }
                            else
                            {
                                if (!string.IsNullOrEmpty(question.ExplanationReference))
                                {
                                    question.ExplanationReference += "\n";
                                }
                                question.ExplanationReference += line;
                            }
                        }
                        else
                        {
                            if (!string.IsNullOrEmpty(question.ExplanationReference))
                            {
                                question.ExplanationReference += "\n";
                            }
                            question.ExplanationReference += line;
                        }
                    }
                }
            }
            // As in ReadTextFileExam, the final question is appended even when it is still a plain
            // BaseQuestion.
            childExam.Questions.Add(question);
            return (examstring, examt);
        }

        /// <summary>
        /// Ensures folderPath exists, then writes objectToWrite into fileName there with
        /// WriteToBinaryFile, replacing any existing file.
        /// </summary>
        public static void WriteFileWithFolder<T>(string folderPath, string fileName, T objectToWrite)
        {
            if (!Directory.Exists(folderPath))
            {
                FileHelper.ExistedOrCreate(folderPath);
            }
            var createdFilePath = Path.Combine(folderPath, fileName);
            FileHelper.WriteToBinaryFile<T>(createdFilePath, objectToWrite, false);
        }

        /// <summary>
        /// Creates the folder when absent and adds an Allow rule granting the Authenticated Users
        /// group full control. The rule is built without inheritance flags, so it covers the folder
        /// itself and not the files created inside it. An existing folder is left untouched,
        /// permissions included.
        /// </summary>
        public static void ExistedOrCreate(string folderPath)
        {
            if (!Directory.Exists(folderPath))
            {
                Directory.CreateDirectory(folderPath);

                var dInfo = new DirectoryInfo(folderPath);
                var sidAuth = new System.Security.Principal.SecurityIdentifier(System.Security.Principal.WellKnownSidType.AuthenticatedUserSid, null);
                var dSecurity = dInfo.GetAccessControl();
                dSecurity.AddAccessRule(new FileSystemAccessRule(sidAuth,
                                                                 FileSystemRights.FullControl,
                                                                 AccessControlType.Allow));
                dInfo.SetAccessControl(dSecurity);
            }
        }

        /// <summary>
        /// Gzips raw bytes at the Optimal level; Decompress(byte[]) reverses it.
        /// </summary>
        public static byte[] Compress(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                // The GZipStream is disposed before ToArray so the gzip footer is written.
                using (var gs = new GZipStream(mso, CompressionLevel.Optimal))
                {
                    msi.CopyTo(gs);
                }
                return mso.ToArray();
            }
        }

        /// <summary>
        /// Gzips UTF-8 text and returns Base64 so the result can be carried as a string;
        /// Decompress(string) expects exactly this form.
        /// </summary>
        public static string Compress(string input)
        {
            var inputBytes = Encoding.UTF8.GetBytes(input);
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(mso, CompressionLevel.Optimal))
                {
                    gs.Write(inputBytes, 0, inputBytes.Length);
                }
                return Convert.ToBase64String(mso.ToArray());
            }
        }

        /// <summary>
        /// Gunzips bytes from Compress(byte[]); input that is not gzip throws InvalidDataException.
        /// </summary>
        public static byte[] Decompress(byte[] bytes)
        {
            using (var msi = new MemoryStream(bytes))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }
                return mso.ToArray();
            }
        }

        /// <summary>
        /// Base64-decodes, gunzips and decodes UTF-8, reversing Compress(string); invalid Base64
        /// throws FormatException.
        /// </summary>
        public static string Decompress(string input)
        {

            using (var msi = new MemoryStream(Convert.FromBase64String(input)))
            using (var mso = new MemoryStream())
            {
                using (var gs = new GZipStream(msi, CompressionMode.Decompress))
                {
                    gs.CopyTo(mso);
                }
                return Encoding.UTF8.GetString(mso.ToArray());
            }
        }

        /// <summary>
        /// Derives a 32-character key from a month and year: 26 characters chosen from the
        /// 62-character token, then the month padded to two digits, then the year. Step i from 1 to
        /// 26 takes token[(month + year) * i mod 62]; e.g. month 3 and year 2024 sum to 2027, so i
        /// = 1 picks index 2027 mod 62 = 43, which is 'v', and the tail is "032024". The length is
        /// 32 only for a four-digit year, which matches the length GenaretationKey_Level2 requires.
        /// </summary>
        public static string GenaretationKey(int _cur_month, int _cur_year)
        {
            string result = String.Empty;
            String token = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz1234567890";
            int curLenth = 62;
            int curCurr_month = _cur_month;
            int curCurr_year = _cur_year;
            var karn = curCurr_month + curCurr_year;
            for (var i = 1; i < 27; i++)
            {
                // A negative month-plus-year sum gives a negative index here and throws.
                var index = (karn * i) % curLenth;
                var nextChar = token[index];
                result += nextChar;
            }
            result += (curCurr_month.ToString().Length == 1 ? "0" + curCurr_month.ToString() : curCurr_month.ToString()) + curCurr_year.ToString();

            return result;
        }
        /// <summary>
        /// Derives a second 32-character key from a 32-character input: six characters chosen from
        /// the token using input positions 26 to 31, followed by input characters 6 to 31. A null
        /// input or any other length returns the empty string, and an empty key later makes the AES
        /// Key assignment throw.
        /// </summary>
        public static string GenaretationKey_Level2(string input)
        {
            if (string.IsNullOrEmpty(input) || input.Length != 32)
            {
                return string.Empty;
            }
            String token = "AaBbCcDdEeFfGgHhIiJjKkLlMmNnOoPpQqRrSsTtUuVvWwXxYyZz1234567890";
            int curLenth = 62;
            string output = string.Empty;
            for (var i = 26; i < 32; i++)
            {
                // Each index is the number Ultility.ToInt returns for that character, with 0 as
                // its second argument, times the position i, modulo 62; e.g. a value of 3 at i =
                // 27 gives 81 mod 62 = 19, which picks 'j'.
                var index = (Ultility.ToInt(input[i].ToString(), 0) * i) % curLenth;
                var nextChar = token[index];
                output += nextChar;
            }
            // Substring(6, 26) takes the last 26 characters, so the output is 6 + 26 = 32
            // characters, the same length as the input, and the first six input characters are
            // dropped.
            return output + input.Substring(6, 26);
        }



        /// <summary>
        /// In-memory form of WriteToBinaryFile: BinaryFormatter output encrypted with the same
        /// literal key and read back by ReadFromBinaryArray. A null object returns null instead of
        /// throwing.
        /// </summary>
        public static byte[] ObjectToByteArray(object objectToWrite)
        {
            if (objectToWrite == null)
            {
                return null;
            }

            BinaryFormatter formatter = new BinaryFormatter();
            byte[] iv = new byte[16];
            using (var aes = Aes.Create())
            {
                var key = Encoding.UTF8.GetBytes("YOUR_32_CHARACTER_AES_KEY_HERE__");
                aes.Key = key;
                aes.IV = iv;

                using (MemoryStream memoryStream = new MemoryStream())
                using (var cryptoStream = new CryptoStream(memoryStream, aes.CreateEncryptor(aes.Key, aes.IV), CryptoStreamMode.Write))
                {
                    formatter.Binder = new DesignerToPlayerBinder();
                    formatter.Serialize(cryptoStream, objectToWrite);
                    // Required here because ToArray runs inside the using, before disposing the
                    // CryptoStream would write the last padded block.
                    cryptoStream.FlushFinalBlock();
                    return memoryStream.ToArray();
                }
            }

        }
    }
}
