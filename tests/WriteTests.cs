/*
 * Captures what elements print through cwrite, Ewrite and Write and compares it with exact
 * records. It also checks that a concave region's fill splits into solids whose areas add up to
 * the region's and whose centres lie inside it, and that SolidGrid cells are clipped by an outline
 * when printed but painted whole.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.IO;
using System.Linq;
using DrawingFile;
using Xunit;

public class WriteTests
{
	[Fact]
	public void ElementsWriteBackAsRecords()
	{
		string dir = Helpers.TempFolder();
		string file = dir + "\\img.bmp";	// as BitmapItem joins folder and name
		// The corners are given in crossing order, and the expected sl record lists them going
		// round instead.
		var crossed = new Quadrilateral(new PointD(0, 0), new PointD(10, 10), new PointD(10, 0), new PointD(0, 10));
		var rensen = new jwRensen(new Segment(0, 0, 10, 0), 2, 1, 3, '4');
		rensen.join(new Segment(10, 0, 10, 5));
		using (var bmp = new Bitmap(4, 2)) bmp.Save(file);
		var image = new BitmapItem(0, 0, file, 4, 2);
		// image.cwrite prints the full path, while Write with a drawing path prints the name
		// relative to the drawing's folder. The polyline's 2, 1, 3, '4' come out as lc2, lt1, lw3
		// and ly4 before its pl block.
		Assert.Equal(new[] {
			"sl 0 0 10 0 10 10 0 10", "pl", " 0 0 10 0", " 10 0 10 10", " 10 10 0 10", " 0 10 0 0", "#",
			" 1 2 3 4", "pt 5 6", "sl 0 0 10 0 5 5", "ch 10 20 1 0 \"文字",
			"ch 0 0 1 0 \"^@BM" + dir + "\\img.bmp,4,2", "ch 0 0 1 0 \"^@BMimg.bmp,4,2",
			"lc10 255 ", "lc2", "lc2", "lt1", "lw3", "ly4", "pl", " 0 0 10 0", " 10 0 10 5", "#" },
			Helpers.Output(() =>
			{
				crossed.cwrite();
				crossed.Ewrite();
				new Segment(1, 2, 3, 4).cwrite();
				new jwTen(5, 6).cwrite();
				new ShapeBase(new PointD(0, 0), new PointD(10, 0), new PointD(5, 5)).cwrite();
				new TextLabel("ch", 10, 20, 1, 0, "文字").cwrite();
				image.cwrite();
				image.Write(Path.Combine(dir, "test.jww"));
				new PenColor(10, 255).cwrite();
				new PenColor(2).cwrite();
				rensen.cwrite();
			}));
		image.Dispose();
		File.Delete(file);
		Directory.Delete(dir);
	}

	[Fact]
	public void ConcavePolygonSplitsIntoSolidsThatCoverIt()
	{
		var notched = new List<PointD> { new PointD(0, 0), new PointD(20, 0), new PointD(10, 5), new PointD(20, 20), new PointD(0, 20) };
		// The outline gets its own copy of the points, apart from the list given to the region
		// that is written.
		var outline = new jwRegion(new List<PointD>(notched));
		string[] records = Helpers.Output(() => new jwRegion(notched).cwrite(255));

		Assert.Equal("lc10 255 ", records[0]);
		double covered = 0;
		foreach (string record in records.Skip(1))
		{
			Assert.StartsWith("sl ", record);
			double[] n = record.Substring(3).Split(' ').Select(double.Parse).ToArray();
			var corners = Enumerable.Range(0, n.Length / 2).Select(i => new PointD(n[2 * i], n[2 * i + 1])).ToList();
			covered += Area(corners);
			// Each piece's vertex average lies inside a convex piece, so it must also lie inside
			// the polygon.
			Assert.True(outline.insidePolygon(new PointD(corners.Average(p => p.X), corners.Average(p => p.Y)), true));
		}
		// The 20 by 20 square minus the notch triangle (20,0), (10,5), (20,20) of area 100 leaves
		// 300.
		Assert.Equal(Area(notched), covered, 6);
		// tubusi: a region of two points has nothing to fill
		Assert.Empty(Helpers.Output(() => new jwRegion(new List<PointD> { new PointD(0, 0), new PointD(10, 0) }).tubusi()));
	}

	/// <summary>
	/// Shoelace sum over each edge, wrapping with the modulo; Abs makes the winding direction
	/// irrelevant.
	/// </summary>
	static double Area(List<PointD> p)
	{
		double s = 0;
		for (int i = 0; i < p.Count; i++)
			s += p[i].X * p[(i + 1) % p.Count].Y - p[(i + 1) % p.Count].X * p[i].Y;
		return Math.Abs(s) / 2;
	}

	[Fact]
	public void SolidGridCellsAreClippedByTheOutlineAndPainted()
	{
		var grid = new SolidGrid(2);
		grid[0] = 255;
		grid[1] = 65280;
		grid.SetSolid(0, new Quadrilateral(new RectangleF(0, 0, 10, 10)));
		grid.SetSolid(1, new Quadrilateral(new RectangleF(10, 0, 10, 10)));
		var outline = new GraphicsPath();
		// The outline spans x 5 to 15, cutting cell 0 to 5..10 and cell 1 to 10..15.
		outline.AddRectangle(new RectangleF(5, -5, 10, 20));
		using (var bmp = new Bitmap(30, 30))
		using (Graphics g = Graphics.FromImage(bmp))
		{
			Assert.Equal(new[] { "lc10 65280 ", "sl 15 0 10 0 10 10 15 10", "lc10 255 ", "sl 5 0 5 10 10 10 10 0" },
				Helpers.Output(() => grid.intrsect(outline, g)));
			// Pixels outside the outline (x=2 and x=17) still take the cell colours, with 255
			// shown as red and 65280 as lime.
			Assert.Equal(Color.Red.ToArgb(), bmp.GetPixel(2, 5).ToArgb());
			Assert.Equal(Color.Lime.ToArgb(), bmp.GetPixel(17, 5).ToArgb());

			// a cell whose edge is the outline's own edge keeps within the cell
			var edge = new SolidGrid(1);
			edge.SetSolid(0, new Quadrilateral(new RectangleF(10, 0, 10, 10)));
			var wide = new GraphicsPath();
			wide.AddRectangle(new RectangleF(10, 0, 20, 10));
			// Every even-position number is an x, and all of them must stay within the cell's 10
			// to 20, even though the outline shares the cell's left edge.
			Assert.All(Helpers.Output(() => edge.intrsect(wide, g)).Skip(1).SelectMany(r => r.Substring(3).Split(' ').Where((n, i) => i % 2 == 0)),
				x => Assert.InRange(double.Parse(x), 10, 20));
		}
	}
}
