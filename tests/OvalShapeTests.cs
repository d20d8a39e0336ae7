/*
 * Renders oval shapes into bitmaps with DrawToBitmap and checks pixels inside the ellipse, outside
 * it and under the text.
 */
using System.Drawing;
using LorvoTro;
using Xunit;

namespace LorvoTro.Tests
{
    public class OvalShapeTests
    {
        private static Bitmap Paint(RenteRoOvalShape shape)
        {
            // A new Bitmap of this size starts fully transparent, so alpha 0 later means nothing
            // was painted there.
            var bitmap = new Bitmap(shape.Width, shape.Height);
            shape.DrawToBitmap(bitmap, new Rectangle(0, 0, shape.Width, shape.Height));
            return bitmap;
        }

        [Fact]
        public void SolidFillInsideTheEllipseWithTheTextOverIt()
        {
            var shape = new RenteRoOvalShape { Size = new Size(120, 60), FillStyle = FillStyle.Solid, FillColor = Color.Red, BorderWidth = 3, ForeColor = Color.Black, Text = "WWW" };
            using (Bitmap bitmap = Paint(shape))
            {
                // (30,30) lies inside the 120 by 60 ellipse centred at (60,30): ((30-60)/60)
                // squared plus ((30-30)/30) squared is 0.25, below 1.
                Assert.Equal(Color.Red.ToArgb(), bitmap.GetPixel(30, 30).ToArgb());
                // (2,2) and (117,57) are corners outside the ellipse, for example (58/60) squared
                // plus (28/30) squared is above 1.
                Assert.Equal(0, bitmap.GetPixel(2, 2).A);
                Assert.Equal(0, bitmap.GetPixel(117, 57).A);
                bool text = false;
                // Any pixel with red under 100 in the middle area counts as black text, since the
                // fill there is pure red.
                for (int x = 45; x < 75; x++)
                    for (int y = 22; y < 38; y++)
                        text |= bitmap.GetPixel(x, y).R < 100;
                Assert.True(text);
            }
        }

        [Fact]
        public void GradientFillRunsFromFillColorAtTheTopToFillGradientColorAtTheBottom()
        {
            using (Bitmap bitmap = Paint(new RenteRoOvalShape { Size = new Size(120, 60) }))
            {
                // With default settings the top of the oval is expected much redder than the
                // bottom.
                Assert.InRange(bitmap.GetPixel(60, 7).R, 200, 255);
                Assert.InRange(bitmap.GetPixel(60, 52).R, 70, 120);
                Assert.Equal(0, bitmap.GetPixel(2, 57).A);
            }
            // A border of half the height leaves no inside to fill.
            Paint(new RenteRoOvalShape { Size = new Size(120, 60), BorderWidth = 30 }).Dispose();
        }
    }
}
