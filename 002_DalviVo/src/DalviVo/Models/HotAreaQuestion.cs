/*
 * Extends BaseQuestion with a background image, three RectangleInfo lists for correct answers,
 * choices and user answers, and two further image strings.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace DalviVo.Models
{
    [Serializable]
    public class HotAreaQuestion : BaseQuestion
    {

        /// <summary>
        /// BackgroundImage has no storage of its own: it reads and writes the public field
        /// stConnectionType, so setting either changes both, and a new instance returns an empty
        /// string rather than null.
        /// </summary>
        [DisplayName("Background Image"), Description("Allow you to specify the background image. The background image is a compulsory item the defines the question content."), Editor(typeof(StringEditor), typeof(UITypeEditor))]
        public string BackgroundImage { get => stConnectionType; set => stConnectionType = value; }
        public string stConnectionType = "";

        [Browsable(false)]
        public List<RectangleInfo> CorrectAnswers { get; set; }

        [Browsable(false)]
        public List<RectangleInfo> Choices { get; set; }

        [Browsable(false)]
        public List<RectangleInfo> UserAnswers { get; set; }

        [Browsable(false)]
        public string LastestImage { get; set; }

        [Browsable(false)]
        public string CorrectImageAnswer { get; set; }

    }
}
