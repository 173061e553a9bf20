/*
 * Draws a segment, a circle, a point and a text label on a white 100 by 100 bitmap, checks pixel
 * windows for where ink fell and where it did not, then reads a font record's name, italic and
 * bold flags.
 */
using System.Drawing;
using DrawingFile;
using Xunit;

public class DrawTests
{
	[Fact]
	public void ElementsDrawWhereTheyStandAndTextFollowsItsDirection()
	{
		using (var bmp = new Bitmap(100, 100))
		using (Graphics g0 = Graphics.FromImage(bmp))
		using (var pen = new Pen(Color.Black))
		{
			// A using variable is read-only and can't be passed by ref, so the draw calls get this
			// copy.
			Graphics g = g0;
			g.Clear(Color.White);
			new Segment(10, 90, 90, 90).draw(ref g, pen);
			new EllipseItem(70, 30, 10).Draw(ref g, pen);
			new jwTen(50, 70).draw(ref g, pen);
			new TextLabel("ch", 20, 20, 0, 1, "TEXT").Draw(ref g, new CharSpec { Height = 10 },
				new jwFont { FONT = FontFamily.GenericSansSerif.Name }, pen);

			Assert.True(Ink(bmp, 50, 90, 50, 90));	// the segment
			Assert.True(Ink(bmp, 79, 29, 81, 31));	// the circle's right side
			// The circle has centre (70,30) and radius 10, and this window's farthest corner is
			// only about 7.1 from the centre, so the whole window lies inside the ring.
			Assert.False(Ink(bmp, 65, 25, 75, 35));	// and not its middle
			Assert.True(Ink(bmp, 50, 70, 50, 70));	// the point
			// the text turned along +Y from (20,20): ink above its start, none far along X
			Assert.True(Ink(bmp, 8, 35, 22, 60));
			Assert.False(Ink(bmp, 30, 10, 55, 30));

			var font = new jwFont(jwFont.refo.Match("cn\"$<Arial>/!").Groups);
			Assert.Equal(new object[] { "Arial", true, true }, new object[] { font.FONT, font.itaric, font.bold });
		}
	}

	/// <summary>
	/// Both bounds are inclusive, so equal bounds test one pixel. ARGB values are compared because
	/// GetPixel returns an unnamed colour, which would not equal Color.White.
	/// </summary>
	static bool Ink(Bitmap bmp, int x1, int y1, int x2, int y2)
	{
		for (int x = x1; x <= x2; x++)
			for (int y = y1; y <= y2; y++)
				if (bmp.GetPixel(x, y).ToArgb() != Color.White.ToArgb()) return true;
		return false;
	}
}
