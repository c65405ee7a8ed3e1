/*
 * Holds one multiple-choice question as a serializable subclass of BaseQuestion. It stores the
 * choice count, the choice lists, the correct and user answers, and the answer-type settings.
 * Properties marked Browsable(false) stay out of a property grid. DisplayName and Description
 * label the properties that the grid does show.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;

namespace DalviVo.Models
{
    [Serializable]
    public class MultipleChoiceQuestion : BaseQuestion
    {
        /// <summary>
        /// Per the AnswerType description, SingleSelect lets the candidate pick one choice and
        /// MultipleSelect lets them pick several.
        /// </summary>
        public enum AnswerTypeEnum
        {
            SingleSelect,
            MultipleSelect
        }

        [DisplayName("Last Choice Letter")]
        [Description("Defines the number of choices using the letter of the last choice. For example, the letter D means 4 choices. To specify the number of choices, you can use either the Number of Choices or the Last Choice Letter property.")]
        public String LastChoiceLetter { get => lastChoiceLetter; set => lastChoiceLetter = value; }
        [DisplayName("Number Of Choices")]
        [Description("Defines the number of choices. To specify the number of choices, you can use either the Number of Choices or the Last Choice Letter property.")]
        public int NumberOfChoices { get => numberOfChoices; set => numberOfChoices = value; }

        [Browsable(false)]
        public List<String> Choices { get; set; }
        [Browsable(false)]
        public List<String> ExamChoices { get; set; }
        [Browsable(false)]
        public List<int> CorrectAnswers { get; set; }
        [Browsable(false)]
        public String CorrectAnswersString { get; set; }
        [Browsable(false)]
        public List<int> UserAnswers { get; set; }

        [DisplayName("Allow Shuffle Choices")]
        [Description("Defines if choice randomization is allowed. If False, the order of choices will always remain original.")]
        [Browsable(false)]
        public bool AllowShuffleChoices { get; set; }
        /// <summary>
        /// No Browsable attribute here, so unlike the flags around it this property shows in the
        /// grid.
        /// </summary>
        [DisplayName("Answer Type")]
        [Description("Defines the number of choices the candidate can select when answering the question (one or serval)")]

        public AnswerTypeEnum AnswerType { get; set; }
        [DisplayName("Check Number of Selected")]
        [Description("Used only with questions that have the Answer Type property set to Mutiple Select. If true, the number of choices the candidate can select will be limited by the number of correct choices.")]
        [Browsable(false)]
        public bool CheckNumberOfSelected { get; set; }
        /// <summary>
        /// The two defaults agree: "D" is the fourth letter, matching 4 choices.
        /// </summary>
        public int numberOfChoices = 4;
        public String lastChoiceLetter = "D";
    }
}
