/*
 * Zoom choices for display, with fixed integer values zero through four.
 */
namespace TelneVel
{
    internal enum ZoomMode
    {
        ActualSize = 0,
        FullPage = 1,
        PageWidth = 2,
        TwoPages = 3,
        Custom = 4
    }
}
