/*
 * Serializable settings record of string, Boolean and Decimal values plus a target directory path;
 * it has no methods or initializers, so every value starts at its type default until set.
 */
using System;

namespace DalviVo.Models
{
    [Serializable]
    public class ConverterConfig
    {
        public string cbSize { get; set; }
        public Boolean rbLandscape { get; set; }
        public Decimal txtRight { get; set; }
        public Decimal txtLeft { get; set; }
        public Decimal txtTop { get; set; }
        public Decimal txtBottom { get; set; }
        public string cbImageQuality { get; set; }
        public Boolean ckQuestionValue { get; set; }
        public Boolean cbAnswerValue { get; set; }
        public Boolean cbExplanValue { get; set; }
        public string targetDirectory { get; set; }
    }
}
