/*
 * Pairs a group number with a rectangle's position and size.
 */
using System;

namespace DalviVo.Models
{
    [Serializable]
    public class RecInfo
    {
        public int Group { get; set; }
        public RectangleInfo Info { get; set; }
    }
}
