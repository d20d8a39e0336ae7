/*
 * Turns a ContentAlignment into the horizontal and vertical alignment of a StringFormat for
 * drawing text, and adds right-to-left direction when asked.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LorvoTro
{
    internal static class DrawUtil
    {
        /// <summary>
        /// Sets the format's Alignment and LineAlignment from the ContentAlignment, right to left
        /// when RightToLeft is Yes.
        /// </summary>
        internal static void AdjustStringFormat(StringFormat format, RightToLeft rightToLeft, ContentAlignment alignment)
        {
            // Each ContentAlignment value is a single flag, so and-ing it with these column and
            // row groups tells which side it lies on: MiddleRight matches only right, giving Far
            // across and Center down.
            const ContentAlignment left = ContentAlignment.TopLeft | ContentAlignment.MiddleLeft | ContentAlignment.BottomLeft;
            const ContentAlignment right = ContentAlignment.TopRight | ContentAlignment.MiddleRight | ContentAlignment.BottomRight;
            const ContentAlignment top = ContentAlignment.TopLeft | ContentAlignment.TopCenter | ContentAlignment.TopRight;
            const ContentAlignment bottom = ContentAlignment.BottomLeft | ContentAlignment.BottomCenter | ContentAlignment.BottomRight;

            format.Alignment = (alignment & left) != 0 ? StringAlignment.Near : (alignment & right) != 0 ? StringAlignment.Far : StringAlignment.Center;
            format.LineAlignment = (alignment & top) != 0 ? StringAlignment.Near : (alignment & bottom) != 0 ? StringAlignment.Far : StringAlignment.Center;
            if (rightToLeft == RightToLeft.Yes)
            {
                // Or-ed in so flags already on the format stay; Inherit and No leave the direction
                // as it is.
                format.FormatFlags |= StringFormatFlags.DirectionRightToLeft;
            }
        }
    }
}
