/*
 * Image helpers. zoomImage rescales a PictureBox image and a list of rectangles by the ratio
 * zoomLevel/oldZoom, and ConvertImageToBase64 and Base64ToImage turn images into Base64 strings
 * and back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace DalviVo.Utils
{
    public class ImageUtils
    {
        /// <summary>
        /// Modifies cloneListRectangle in place and returns the same list; oldZoom must be
        /// non-zero. When isFirst is false, the bitmap is redrawn at the box's current size and
        /// only the rectangles are scaled.
        /// </summary>
        public static List<Rectangle> zoomImage(PictureBox ptb, List<Rectangle> cloneListRectangle, int oldZoom, int zoomLevel, bool isFirst)
        {
            ptb.Invalidate();
            ptb.Refresh();
            if (oldZoom == zoomLevel)
            {
                return cloneListRectangle;
            }
            var newWidth = isFirst ? ptb.Width * zoomLevel / oldZoom : ptb.Width;
            var newHeight = isFirst ? ptb.Height * zoomLevel / oldZoom : ptb.Height;
            var newBitmap = new Bitmap(ptb.Image, newWidth, newHeight);
            ptb.Image = newBitmap;
            // Iterates over a snapshot because adding to or removing from the list being
            // enumerated would throw; each remove-then-append keeps the original order. Integer
            // division truncates, so X = 5 zoomed from 100 to 150 gives 750/100 = 7.
            foreach (var item in cloneListRectangle.ToArray())
            {
                var newRectangle = new Rectangle(item.X * zoomLevel / oldZoom,
                    item.Y * zoomLevel / oldZoom,
                    item.Width * zoomLevel / oldZoom,
                    item.Height * zoomLevel / oldZoom);
                cloneListRectangle.Remove(item);
                cloneListRectangle.Add(newRectangle);
            }
            return cloneListRectangle;
        }

        public static string ConvertImageToBase64(Image file)
        {
            using (MemoryStream ms = new MemoryStream())
            {
                try
                {
                    // Keeps the image's original encoding; if saving in that format throws, the
                    // image is saved as JPEG instead.
                    file.Save(ms, file.RawFormat);
                }
                catch (Exception)
                {
                    file.Save(ms, ImageFormat.Jpeg);
                }

                return Convert.ToBase64String(ms.ToArray());
            }
        }

        public static Image Base64ToImage(string base64String)
        {
            // Convert Base 64 string to byte[]
            if (base64String != null && base64String != "")
            {
                byte[] imageBytes = Convert.FromBase64String(base64String);
                // The image reads from its stream for as long as it lives, so the stream is left open.
                MemoryStream ms = new MemoryStream(imageBytes, 0, imageBytes.Length);
                // Convert byte[] to Image
                return Image.FromStream(ms, true);
            }
            return null;
        }
    }
}
