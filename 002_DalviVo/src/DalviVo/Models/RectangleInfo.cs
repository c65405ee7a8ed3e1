/*
 * Stores an integer rectangle's position and size as serializable settable properties.
 */
using System;

namespace DalviVo.Models
{
    [Serializable]
    public class RectangleInfo
    {
        public int X { get; set; }
        public int Y { get; set; }
        public int Width { get; set; }
        public int Height { get; set; }

    }
}
