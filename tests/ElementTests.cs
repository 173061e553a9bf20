/*
 * Tests the element classes one at a time: pen colours from a record, from the fixed table and
 * from the current user's Jw_cad registry key, line types from their records, segments joined into
 * a jwRensen polyline, BitmapItem's mapping from millimetre coordinates to pixels, and the
 * VbCompat string helpers.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text.RegularExpressions;
using System.IO;
using DrawingFile;
using Microsoft.Win32;
using Xunit;

public class ElementTests
{
	[Fact]
	public void PenColoursComeFromTheRecordTheFixedTableAndJwCadsRegistry()
	{
		// a machine where JW_CAD has kept no pen colours: the default, black
		Registry.CurrentUser.DeleteSubKeyTree("Software\\Jw_cad\\jw_win\\Pen", false);
		// The key is deleted first so that pen 3 falls back to black, whatever an earlier run left
		// behind.
		Assert.Equal(Color.Black.ToArgb(), new PenColor(3).Argb.ToArgb());
		// JW_CAD's part: its pen colours as hex text of Win32 values
		using (RegistryKey pen = Registry.CurrentUser.CreateSubKey("Software\\Jw_cad\\jw_win\\Pen"))
			pen.SetValue("Color03", "FF0000");
		Match lc = PenColor.relc.Match("lc10 65280");

		// The record's second number is the colour value: 65280 is 0x00FF00, which is green.
		Assert.Equal(Color.FromArgb(0, 255, 0).ToArgb(), new PenColor(lc.Groups[1], lc.Groups[2]).Argb.ToArgb());
		Assert.Equal(Color.FromArgb(255, 0, 0).ToArgb(), new PenColor(102).Argb.ToArgb());
		// Registry colours are Win32 values, where red is the low byte, so "FF0000" reads as blue
		// here.
		Assert.Equal(Color.FromArgb(0, 0, 255).ToArgb(), new PenColor(3).Argb.ToArgb());
		Assert.Equal(DashStyle.DashDot, new LineType(LineType.relt.Match("lt5").Groups[1]).Dash);
		// A LineType built empty takes its dash from the record that IsMatch accepts.
		var lt = new LineType();
		Assert.True(lt.IsMatch("lt7"));
		Assert.Equal(DashStyle.DashDotDot, lt.Dash);
	}

	[Fact]
	public void SegmentsJoinAtEitherEndAndOthersAreRefused()
	{
		var rensen = new jwRensen(new Segment(10, 0, 20, 0), 1, 1, 1, '0');
		Assert.True(rensen.join(new Segment(0, 0, 10, 0)));	// its end on the start
		Assert.True(rensen.join(new Segment(20, 10, 20, 0)));	// end on end: turned round
		Assert.True(rensen.join(new Segment(0, 0, 0, 10)));	// start on start: turned round
		// A segment touching neither end of the polyline is refused.
		Assert.False(rensen.join(new Segment(50, 50, 60, 60)));
		var other = new jwRensen(new Segment(30, 10, 20, 10), 1, 1, 1, '0');
		Assert.True(rensen.join(other));	// a polyline whose end meets the end
		Assert.Equal(new[] { new PointD(0, 10), new PointD(0, 0), new PointD(10, 0), new PointD(20, 0), new PointD(20, 10), new PointD(30, 10) },
			rensen.Points);

		// The index names the point the new one follows: (5,0) lands after (0,0), as the reversed
		// list below shows.
		rensen.InsertPoint(new PointD(5, 0), 1);
		rensen.Reverse();
		Assert.Equal(new[] { new PointD(30, 10), new PointD(20, 10), new PointD(20, 0), new PointD(10, 0), new PointD(5, 0), new PointD(0, 0), new PointD(0, 10) },
			rensen.Points);
	}

	[Fact]
	public void ImagePixelsAreFoundFromDrawingCoordinates()
	{
		string dir = Helpers.TempFolder();
		string file = dir + "\\img.bmp";	// as BitmapItem joins folder and name
		using (var bmp = new Bitmap(4, 2))
		{
			bmp.SetPixel(1, 0, Color.Red);
			bmp.Save(file);
		}
		// A 4 by 2 pixel image spread over 8 by 4 mm gives 0.5 dots a mm; the red pixel is column
		// 1, row 0.
		var image = new BitmapItem(0, 0, file, 8, 4);	// 8 x 4 mm: 0.5 dots a mm

		Assert.Equal(file, image.FullPath);
		Assert.Equal(0.5f, image.DotsPerMmX);
		// At x=3 mm, 3 × 0.5 = 1.5 gives column 1, so the red pixel reads as 255.
		Assert.Equal(255, image.getPixel(3, 1));
		Assert.Equal(-1, image.getiPixel(4, 0));
		Assert.Equal(new Point(1, 0), image.getGridPoint(3, 1));
		// A point outside the image maps to (-1,-1).
		Assert.Equal(new Point(-1, -1), image.getGridPoint(9, -3));
		// For the same (3,1), getGridPointP gives row 1, where getGridPoint gives row 0.
		Assert.Equal(new Point(1, 1), image.getGridPointP(new PointD(3, 1)));
		// 2 to 6 mm across covers columns 1 to 3 (width 2), and 0 to 4 mm down covers 2 rows.
		Assert.Equal(new Rectangle(1, 0, 2, 2), image.getGRect(2, 0, 6, 4));
		// The image is disposed before the delete, so it no longer holds the file.
		image.Dispose();
		File.Delete(file);

		// a plain file name is found in the current folder
		string old = Environment.CurrentDirectory;
		Environment.CurrentDirectory = dir;
		try
		{
			using (var bmp = new Bitmap(4, 2)) bmp.Save("plain.bmp");
			var plain = new BitmapItem("plain.bmp", 8, 4);
			Assert.Equal(4f, plain.SizeX);
			plain.Dispose();
		}
		finally { Environment.CurrentDirectory = old; }
		Directory.Delete(dir, true);
	}

	[Fact]
	public void VbStringHelpers()
	{
		// Each of the two Japanese characters counts as two bytes: 3 + 2 × 2 = 7.
		Assert.Equal(7, VbCompat.LenB("abc図面"));
		Assert.Equal("ab", VbCompat.Left("abc", 2));
		// A count longer than the string gives an empty string, not the whole string.
		Assert.Equal("", VbCompat.Left("abc", 5));
		Assert.Equal("", VbCompat.Right("abc", 5));
		Assert.Equal("bc", VbCompat.Right("abc", 2));
		// xLeft drops that many characters from the left, and xRight drops them from the right.
		Assert.Equal("c", VbCompat.xLeft("abc", 2));
		Assert.Equal("a", VbCompat.xRight("abc", 2));
		// Surrounding spaces are trimmed, and the inner space makes it quoted.
		Assert.Equal("\"a b\"", VbCompat.Pack(" a b "));
		// Items are counted from zero, and an index past the last item gives an empty string.
		Assert.Equal("y", VbCompat.GetItem("x,y,z", ",", 1));
		Assert.Equal("", VbCompat.GetItem("x,y,z", ",", 3));
		byte r = 0, g = 0, b = 0;
		// The low byte goes to r, as in a Win32 colour value.
		VbCompat.RGBsplit(0x123456, ref r, ref g, ref b);
		Assert.Equal(new byte[] { 0x56, 0x34, 0x12 }, new[] { r, g, b });
	}
}
