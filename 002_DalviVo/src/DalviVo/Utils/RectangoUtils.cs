using System.Collections.Generic;
using System.Drawing;
using DalviVo.Models;

namespace DalviVo.Utils
{
    public class RectangoUtils
    {
        public static List<RectangleInfo> convertListRectangoToListRectangleInfo(List<Rectangle> rectangles)
        {
            var listRectangles = new List<RectangleInfo>();
            foreach (var item in rectangles.ToArray())
            {
                var newRecTangle = new RectangleInfo();
                newRecTangle.X = item.X;
                newRecTangle.Y = item.Y;
                newRecTangle.Width = item.Width;
                newRecTangle.Height = item.Height;
                listRectangles.Add(newRecTangle);
            }
            return listRectangles;
        }
    }
}
