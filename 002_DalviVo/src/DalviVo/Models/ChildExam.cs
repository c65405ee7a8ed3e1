/*
 * Declares two serializable exam-group records. ChildExam holds full BaseQuestion objects and can
 * deep-copy itself, while ChildExamForApp has the same shape but keeps its questions as strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DalviVo.Models
{
    [Serializable]
    public class ChildExamForApp
    {
        public string Name { get; set; }
        public List<string> Questions { get; set; }
        public int Type { get; set; }

        [Browsable(false)]
        public string Description { get; set; }
    }

    [Serializable]
    public class ChildExam
    {
        public string Name { get; set; }
        public List<BaseQuestion> Questions { get; set; }
        public int Type { get; set; }

        [Browsable(false)]
        public string Description { get; set; }

        /// <summary>
        /// Makes a deep copy through a BinaryFormatter round trip, which also copies every
        /// question; returns null if the runtime type is not serializable, and lets serializer
        /// exceptions propagate.
        /// </summary>
        public object Clone()
        {
            using (var ms = new MemoryStream())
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
        }

    }
}
