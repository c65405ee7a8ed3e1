/*
 * Holds serializable on/off switches for player options such as random order, going back, pausing,
 * review and a calculator.
 */
using System;

namespace DalviVo.Models
{
    [Serializable]
    public class PlayerConfig
    {
        public bool isRandomize { get; set; }
        public bool isRandomAnswers { get; set; }
        public bool isPrevious { get; set; }
        public bool isShowAnswer { get; set; }
        public bool isPause { get; set; }
        public bool isQuestionReview { get; set; }
        public bool isShowCalculator { get; set; }
        public bool isReview { get; set; }
    }
}
