/*
 * Round-trips an Opt through XmlSettings and a Bmhistry through Sorpini in a temp folder, and
 * checks the TempPath editor and temp file naming.
 */
using System.Collections.Specialized;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using reg;
using Xunit;

public class SettingsTests
{
	[Fact]
	public void SettingsAreSavedAndReadBack()
	{
		string dir = Helpers.TempFolder();
		string file = Path.Combine(dir, "RastaMan.xml");
		var opt = new Opt { TiffEnc = Tiffenc.LZW, Dpi = 600, Gray = 100 };
		XmlSettings.Save(opt, file);
		var read = new Opt();
		// Read fills the instance passed by ref.
		XmlSettings.Read(ref read, file);

		Assert.Equal(new object[] { Tiffenc.LZW, 600, 100 }, new object[] { read.TiffEnc, read.Dpi, read.Gray });
		// The editor is found through the property's attributes, by way of TypeDescriptor.
		Assert.IsType<MyFolderNameEditor>(TypeDescriptor.GetProperties(opt)["TempPath"].GetEditor(typeof(UITypeEditor)));
		// The temp file is created on disk, not just named.
		string temp = opt.GetTempFileName(dir, "tif");
		Assert.EndsWith(".tif", temp);
		Assert.True(File.Exists(temp));
		File.Delete(temp);
		Directory.Delete(dir, true);
	}

	[Fact]
	public void HistoryIsSavedAndReadBackAndAShorterOneReplacesIt()
	{
		string dir = Helpers.TempFolder();
		var history = new Bmhistry();
		history.Addhis("C:\\img\\a.bmp", "300");
		history.Addhis("C:\\img\\b.bmp", "600");
		// FileName is static, so it is set before the save that uses it.
		Bmhistry.FileName = Path.Combine(dir, "history.xml");
		Sorpini.Save(history, Bmhistry.FileName);

		NameValueCollection read = Sorpini.Read(Bmhistry.FileName);
		Assert.IsType<Bmhistry>(read);
		// Keys come back in the order they were added.
		Assert.Equal(new[] { "C:\\img\\a.bmp", "C:\\img\\b.bmp" }, read.AllKeys);
		Assert.Equal("600", read["C:\\img\\b.bmp"]);

		var shorter = new Bmhistry();
		shorter.Addhis("c", "1");
		// A one-entry history saved over the two-entry file must read back cleanly, so the file is
		// replaced and keeps no old tail.
		Sorpini.Save(shorter, Bmhistry.FileName);
		Assert.Equal("1", Sorpini.Read(Bmhistry.FileName)["c"]);
		// A missing file reads as null.
		Assert.Null(Sorpini.Read(Path.Combine(dir, "missing.xml")));
		Directory.Delete(dir, true);
	}
}
