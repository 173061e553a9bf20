/*
 * Runs the built program as its own process in a temp folder that holds a temp.txt, passes the
 * arguments "20 50", and checks the exit code and the exact lines printed.
 */
using System.Diagnostics;
using System.IO;
using Xunit;

public class ProgramTests
{
	[Fact]
	public void PrintsTheChordsOfEachLengthAsJwCadRunsIt()
	{
		string dir = Helpers.TempFolder();
		// The header gives the triangle (10,10), (110,10), (60,90), followed by one segment after
		// the "#".
		File.WriteAllText(Path.Combine(dir, "temp.txt"),
			"hq\r\nfile=C:\\jww\\test.jww\r\nhp1- 10 10\r\nhp2- 110 10\r\nhp3- 60 90\r\nlc2\r\nlt1\r\nly0\r\n#\r\n 10 10 110 10\r\n");
		var start = new ProcessStartInfo(typeof(DrawingFile.jwRead).Assembly.Location, "20 50")
		{
			WorkingDirectory = dir,
			UseShellExecute = false,
			RedirectStandardOutput = true,
		};
		using (Process p = Process.Start(start))
		{
			// Output is read to the end before waiting, so a full pipe can't stall the child.
			string printed = p.StandardOutput.ReadToEnd();
			p.WaitForExit();
			Assert.Equal(0, p.ExitCode);
			// These are horizontal chords of the triangle, 20 and 50 wide: at y=74 the sides stand
			// at x=50 and 70, and at y=50 at 35 and 85.
			Assert.Equal(new[] { " 70 74 50 74", " 85 50 35 50" }, printed.Trim('\r', '\n').Replace("\r", "").Split('\n'));
		}
		Directory.Delete(dir, true);
	}
}
