/*
 * Holds a select-and-place question as source and target rectangles tagged with group numbers,
 * plus correct and user answer rectangles, a background image and a drag mode. List properties are
 * hidden from the property grid. BackgroundImage is edited through StringEditor.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;

namespace DalviVo.Models
{
    [Serializable]
    public class SelectAndPlaceQuestion : BaseQuestion
    {
        [Browsable(false)]
        public List<RecInfo> Resouces { get; set; }
        [Browsable(false)]
        public List<RecInfo> Targets { get; set; }
        [Browsable(false)]
        public List<RectangleInfo> CorrectAnswers { get; set; }
        [Browsable(false)]
        public List<RectangleInfo> UserAnswers { get; set; }


        [DisplayName("Group Index")]
        [Description("Defines the group number to which the selected source object or target place belongs. The candidate can drag object only between source object and target place belonging to the same group.")]
        [Browsable(false)]
        public int GroupIndex { get; set; }

        [DisplayName("Background Image")]
        [Description("Allow you to specify the background image. The background image is a compulsory item the defines the question content.")]
        [Editor(typeof(StringEditor), typeof(UITypeEditor))]
        public String BackgroundImage { get; set; }

        /// <summary>
        /// With MultipleInstance, each source item can be placed more than once.
        /// </summary>
        [DisplayName("Drag Type")]
        [Description("Defines the logic of item dragging. If Mutiple Instance, each dragged item can be used more than once")]
        public DragTypeEnum DragType { get; set; }

        [Browsable(false)]
        public String CorrectImageAnswer { get; set; }

        public enum DragTypeEnum
        {
            SingleInstance,
            MultipleInstance,
        }

    }
}
