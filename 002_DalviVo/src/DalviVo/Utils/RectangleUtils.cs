/*
 * Copies each Rectangle's position and size into a new RectangleInfo, keeping the list order; an
 * empty list gives an empty list.
 */
using System.Collections.Generic;
using System.Drawing;
using DalviVo.Models;

namespace DalviVo.Utils
{
    public class RectangleUtils
    {
        public static List<RectangleInfo> convertListRectangleToListRectangleInfo(List<Rectangle> rectangles)
        {
            var listRectangles = new List<RectangleInfo>();
            // Iterates a copy of the list; a null list throws NullReferenceException here.
            foreach (var item in rectangles.ToArray())
            {
                var newRectangle = new RectangleInfo();
                newRectangle.X = item.X;
                newRectangle.Y = item.Y;
                newRectangle.Width = item.Width;
                newRectangle.Height = item.Height;
                listRectangles.Add(newRectangle);
            }
            return listRectangles;
        }
    }
}
