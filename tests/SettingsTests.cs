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
		XmlSettings.Read(ref read, file);

		Assert.Equal(new object[] { Tiffenc.LZW, 600, 100 }, new object[] { read.TiffEnc, read.Dpi, read.Gray });
		Assert.IsType<MyFolderNameEditor>(TypeDescriptor.GetProperties(opt)["TempPath"].GetEditor(typeof(UITypeEditor)));
		string temp = opt.GetTempFileName(dir, "tif");
		Assert.EndsWith(".tif", temp);
		Assert.True(File.Exists(temp));
		File.Delete(temp);
		Directory.Delete(dir, true);
	}
}
