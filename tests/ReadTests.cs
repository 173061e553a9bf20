/*
 * Writes a Shift-JIS temp.txt holding one line of each record kind, loads it with jwRead.jwcload
 * from that folder, and checks the type of each entry in the static JWA list, the header values
 * kept in def and several parsed fields. It then checks that a solid with a non-numeric coordinate
 * throws FormatException.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using DrawingFile;
using Xunit;

public class ReadTests
{
	[Fact]
	public void EachRecordBecomesItsElementAndTheHeaderGoesIntoDef()
	{
		string dir = Helpers.TempFolder();
		string drawing = Path.Combine(dir, "test.jww");
		// the image beside the drawing, named as the program joins folder and name
		string image = Path.GetDirectoryName(drawing) + "\\img.bmp";
		using (var bmp = new Bitmap(4, 2)) bmp.Save(image);
		File.WriteAllText(Path.Combine(dir, "temp.txt"), string.Join("\r\n",
			"hq", "file=" + drawing, "hp1- 10 10", "hp2- 110 10", "lc2", "#",
			" 0 0 10 10", "pt 5 5", "ci 50 50 10", "ci 50 50 10 0 90 1 0",
			"ch 10 20 1 0 \"図面の文字", "ch 0 0 1 0 \"^@BMimg.bmp,100,80",
			"sl 0 0 10 0 5 5", "sl 0 0 10 0 10 10 0 10",
			"lg1", "ly2", "lc10 255", "lt2", "lw3", "pn3", "cn4", "hh unknown") + "\r\n",
			Encoding.GetEncoding("Shift-JIS"));
		string old = Environment.CurrentDirectory;
		// JWA and def are static, so they are cleared to keep earlier loads out of the counts.
		jwRead.JWA.Clear();
		jwRead.def.Clear();
		try
		{
			Environment.CurrentDirectory = dir;
			jwRead.jwcload();
		}
		finally { Environment.CurrentDirectory = old; }

		// the do loop starts on the "#" line itself: it stays a raw line
		Assert.Equal(new[] { typeof(string), typeof(Segment), typeof(jwTen), typeof(EllipseItem), typeof(jwEnko), typeof(TextLabel),
			typeof(BitmapItem), typeof(ShapeBase), typeof(Quadrilateral), typeof(LayerGroup), typeof(Layer), typeof(PenColor),
			typeof(LineType), typeof(LineWeight), typeof(PenDefinition), typeof(CharSpec), typeof(string) },
			jwRead.JWA.Cast<object>().Select(e => e.GetType()));
		Assert.Equal(drawing, jwRead.def["file"]);
		// def is indexed by record key and position: "hp2-" position 0 is its x, 110.
		Assert.Equal(110f, jwRead.def["hp2-", 0]);
		Assert.Equal(2f, jwRead.def["lc", 0]);
		Assert.Equal("図面の文字", ((TextLabel)jwRead.JWA[5]).Text);
		var bm = (BitmapItem)jwRead.JWA[6];
		// Size in pixels comes from the file, and the millimetre size comes from the record's
		// 100,80.
		Assert.Equal(new[] { 4f, 2f, 100f, 80f }, new[] { bm.SizeX, bm.SizeY, bm.WidthMm, bm.HeightMm });
		// A solid of three points becomes a ShapeBase with (5,5) as its third corner, while one of
		// four points becomes a Quadrilateral.
		Assert.Equal(new[] { 5.0, 5.0 }, new[] { ((ShapeBase)jwRead.JWA[7]).x3, ((ShapeBase)jwRead.JWA[7]).y3 });
		Assert.Equal(255, ((PenColor)jwRead.JWA[11]).Rgb);
		Assert.Equal("3", ((PenDefinition)jwRead.JWA[14]).Number);
		// A record with no known kind stays as its raw line.
		Assert.Equal("hh unknown", jwRead.JWA[16]);
		bm.Dispose();

		// a solid with a broken coordinate stops the reading, and temp.txt is let go
		foreach (string broken in new[] { "sl 0 x 10 0 5 5", "sl 0 x 10 0 10 10 0 10" })
		{
			// The next pass rewrites temp.txt, which would fail if the failed load still held it
			// open.
			File.WriteAllText(Path.Combine(dir, "temp.txt"), "file=" + drawing + "\r\n#\r\n" + broken + "\r\n");
			Environment.CurrentDirectory = dir;
			try { Assert.Throws<FormatException>(() => jwRead.jwcload()); }
			finally { Environment.CurrentDirectory = old; }
		}
		File.Delete(image);
		Directory.Delete(dir, true);
	}
}
