/*
 * Defines the serializable base class for exam questions. Its designer attributes shape a property
 * grid: Browsable(false) hides most properties, and Section gets a drop-down editor that lists the
 * Sections values. Clone makes a deep copy, including any subclass fields, by round-tripping the
 * object through BinaryFormatter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace DalviVo.Models
{
    [Serializable]
    public class BaseQuestion
    {
        /// <summary>
        /// DropdownEditor reads this list from the question being edited; when the list is null,
        /// the editor returns null instead of showing any choices.
        /// </summary>
        [Browsable(false)]
        public List<string> Sections { get; set; }

        [Description("Defines the section of the question.")]
        [Editor(typeof(DropdownEditor), typeof(UITypeEditor))]
        public string Section { get; set; }
        [Description("The collection of exhibits associated with the question.")]
        [Browsable(false)]
        public string Exhibits { get; set; }

        [DefaultValue("5")]
        [Description("Defines the complexity level of the question. The minimum complexity level is 1, the maximum complexity level is 10. This property is usesd to weigh question based on difficulty.")]
        [Browsable(false)]
        public int Complexity { get; set; }
        [Browsable(false)]
        public QuestionTypeEnum QuestionType { get; set; }
        [Browsable(false)]
        public string ExplanationReference { get; set; }



        [Browsable(false)]
        public string Question { get; set; }


        [Browsable(false)]
        public string Name { get; set; }

        [Browsable(false)]
        public bool Mark { get; set; }

        [Browsable(false)]
        public bool Correct { get; set; }
        [Browsable(false)]
        public string Exam { get; set; }

        [Browsable(false)]
        public int OriginalIndex { get; set; }

        [Browsable(false)]
        public int TypeExamGroup { get; set; }


        [Browsable(false)]
        public string CaseStudyDescription { get; set; }

        public enum QuestionTypeEnum
        {
            MultipleChoice,
            DragAndDrop,
            HotArea
        }

        /// <summary>
        /// GetType() returns the runtime type, so a subclass that is not marked [Serializable] gets
        /// null here; serializer exceptions are not caught and reach the caller.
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
                // Rewinds the stream after writing, because Deserialize reads from the current
                // position and would find nothing at the end.
                ms.Position = 0;
                return formatter.Deserialize(ms);
            }
        }
    }
}
