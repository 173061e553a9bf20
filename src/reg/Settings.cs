/*
 * Holds the image-conversion options that a property grid edits, and stores and loads them. Opt
 * keeps the values, and its attributes set each property's grid description, category and default.
 * XmlSettings writes an Opt to an XML file and reads it back. Sorpini does the same for a
 * NameValueCollection with the SOAP formatter, and Bmhistry is a serializable collection to pass
 * to it. RegistryReader returns a string from the current user's registry, or a fallback.
 */
using System;
using System.Drawing.Design;
using System.Windows.Forms;
using System.ComponentModel;
using System.Xml.Serialization;
using System.IO;
using Microsoft.Win32;
using System.Collections.Specialized;
using System.Runtime.Serialization.Formatters.Soap;
using System.Runtime.InteropServices;


namespace reg
{
	public class RegistryReader
	{
		/// <summary>
		/// Opens the key under HKEY_CURRENT_USER read-only and returns def when the key is absent;
		/// GetValue also yields def when the value name is missing.
		/// </summary>
		public static string Readreg(string path, string key, string def)
		{
			RegistryKey r = Registry.CurrentUser.OpenSubKey(path, false);
			if (r == null)
				return def;
			string str = r.GetValue(key, def).ToString();
			r.Close();
			return str;
		}


	}
	/// <summary>
	/// optの基本の概要の説明です。
	/// </summary>
	[DefaultProperty("Alfa")]
	public class Opt
	{
		/// <summary>
		/// These initial values match the DefaultValue attributes of Alfa, Mosaic, Dpi, Hani,
		/// Quality and Colordepth, so the grid shows those properties as unchanged until edited.
		/// </summary>
		ushort alfa = 255;
		ushort mosaic = 1;
		int dpi = 300;
		ushort hani = 15;
		bool Antialias = true;
		Tiffenc Tiffc = Tiffenc.None;
		long jpegQuality = 100;
		long Cdepth = 24;


		/// <summary>
		/// The Editor attribute makes the property grid open MyFolderNameEditor's folder dialog for
		/// this value instead of free text.
		/// </summary>
		[Editor(typeof(MyFolderNameEditor), typeof(UITypeEditor))]
		[Description("作業フォルダ\n十分な空き容量が必要です")]
		[Category("カレント設定")]
		public string TempPath
		{
			get
			{
				return temppath;
			}
			set
			{
				this.temppath = value;
			}
		}

		[Description("ラスタ変換での透過度(0～255)")]

		[DefaultValue(255)]
		[Category("カレント設定")]
		public ushort Alfa
		{
			get { return alfa; }
			set { alfa = value; }
		}

		[Description("アンチエイリアス\n直線、ソリッド領域の境界線に、スムージング (アンチエイリアス処理) を適用するかどうかを指定します。")]


		[Category("カレント設定")]
		public bool AntiAlias
		{
			get { return Antialias; }
			set { Antialias = value; }
		}



		[Description("ラスター→ソリッド変換での最小ソリッドおおきさ（ピクセル数）1以上")]

		[DefaultValue(1)]
		[Category("カレント設定")]
		public ushort Mosaic
		{
			get { return mosaic; }
			set { mosaic = value; }
		}

		[Description("画像解像度(1以上)")]

		[DefaultValue(300)]
		[Category("カレント設定")]
		public int Dpi
		{
			get { return dpi; }
			set { dpi = value; }
		}
		[Description("ラスター→ソリッド変換のモノ色変換での色の許容範囲(255以内)RGBに分解した値それぞれがこの範囲に内にあればソリッドを生成する")]

		[DefaultValue(15)]
		[Category("カレント設定")]
		public ushort Hani
		{
			get { return hani; }
			set { hani = value; }
		}

		[Description("Tiff形式保存圧縮方式")]

		[DefaultValue(6L)]
		[Category("カレント設定")]
		public Tiffenc TiffEnc
		{
			get { return Tiffc; }
			set { Tiffc = value; }
		}

		[Description("JPEG品質")]

		[DefaultValue(100L)]
		[Category("カレント設定")]
		public long Quality
		{
			get { return jpegQuality; }
			set { jpegQuality = value; }
		}

		[Description("色深度")]

		[DefaultValue(24L)]
		[Category("カレント設定")]
		public long Colordepth
		{
			get { return Cdepth; }
			set { Cdepth = value; }
		}

		int sep = 128;

		bool settingsChanged = false;
		/// <summary>
		/// Both are taken from Application when each Opt is constructed, so TempPath starts as the
		/// executable's folder.
		/// </summary>
		string appVersion = Application.ProductVersion;
		string temppath = Application.StartupPath;

		[Description("2階調化のしきい値")]

		[DefaultValue(128)]
		[Category("カレント設定")]
		public int Gray
		{
			get { return sep; }
			set { sep = value; }
		}

		[DefaultValue(false)]
		[Browsable(false)]
		public bool SettingsChanged
		{
			get { return settingsChanged; }
			set { settingsChanged = value; }
		}

		/// <summary>
		/// AppVersion has only a getter, so XmlSerializer skips it and a loaded Opt reports the
		/// running build.
		/// </summary>
		[DefaultValue("0.5")]
		[Category("バージョン")]
		[ReadOnly(true)]
		public string AppVersion
		{
			get
			{
				return appVersion;
			}
		}

		/// <summary>
		/// パス付のテンポラリファイル作成
		/// </summary>
		public string GetTempFileName( string _Path,string Ext)
		{
			string tf2; 

			// Path.GetTempFileName creates an empty file in the Windows temp folder; its base name
			// plus Ext makes the target, e.g. tmp1A2B.tmp with Ext "png" gives _Path\tmp1A2B.png.
			string tf = System.IO.Path.GetTempFileName();
			tf2 = System.IO.Path.GetFileNameWithoutExtension(tf);
			tf2 = _Path + "\\" + tf2 +"."+Ext;

			// A file already at the target name is deleted first, because File.Move throws when
			// the destination exists.
			if(System.IO.Directory.Exists(_Path) ==true)
			{
				//テンポラリファイル名を作成
				if(System.IO.File.Exists(tf2) == true)System.IO.File.Delete(tf2);
				try
				{
					System.IO.File.Move(tf,tf2);
				}
				catch
				{
					// If the move fails, the name becomes the system temp file's path with Ext
					// appended.
					tf2=tf+"."+Ext;
				}
			}
			else
			{
				MessageBox.Show( "テンポラリフォルダがありあませんWindowsテンポラリフォルダに作成します");
				tf2 = tf+"."+Ext;
			}

			return tf2;


		}


	}
	public class XmlSettings
	{
		/// <summary>
		/// StreamWriter overwrites fname; only public read/write properties are written.
		/// </summary>
		public static void Save(Opt sysOp, string fname)
		{
			XmlSerializer xmlse = new XmlSerializer(typeof(Opt));
			TextWriter wr = new StreamWriter(fname);
			xmlse.Serialize(wr, sysOp);
			wr.Close();
		}

		/// <summary>
		/// The caller's Opt is replaced only when the file exists and parses; a missing file leaves
		/// it untouched.
		/// </summary>
		public static void Read(ref Opt sysOp, string fname)
		{
			try
			{
				if (System.IO.File.Exists(fname))
				{
					XmlSerializer s = new XmlSerializer(typeof(Opt));
					System.IO.TextReader r = new System.IO.StreamReader(fname);
					sysOp = (Opt)s.Deserialize(r);
					r.Close();
				}
			}
			catch
			{
				// On any read or parse error the user is told, and the current process is ended
				// rather than continuing.
				System.Windows.Forms.MessageBox.Show("RastaMan.xmlの読み込みに失敗しました。\nRastaMan.xmlを一度削除してみて下さい。");
					System.Diagnostics.Process Apc = System.Diagnostics.Process.GetCurrentProcess();
					Apc.Kill();
			}
		}

	}//public class XmlSettings



	#region 設定のSoap
	/// <summary>
	/// The protected constructor taking SerializationInfo is what the formatter calls to rebuild
	/// the collection when deserializing.
	/// </summary>
	[Serializable]
	public class Bmhistry : NameValueCollection
	{
		/// <summary>
		/// Static, so one file name is shared by every instance.
		/// </summary>
		public static string FileName;
		/// <summary>
		/// Bmhistryを最初に設定して
		/// Bmhistry.Fileanemで保存するファイル名決める
		/// 
		/// </summary>
		public Bmhistry()
		{

		}
		protected Bmhistry(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context) : base(info, context)
		{
		}
		/// <summary>
		/// Add appends rather than replaces: adding key "a" with "x" then "y" makes Get("a") return
		/// "x,y".
		/// </summary>
		public void Addhis(string key,string Value)
		{
			base.Add(key,Value);
		}
	}
	public class Sorpini
	{
		public static void Save(NameValueCollection namValColl, string fname)
		{

			SoapFormatter f = new SoapFormatter();
			Stream Out;

			// FileMode.Create truncates any existing file before writing.
			Out = File.Open(fname, FileMode.Create, FileAccess.ReadWrite);
			f.Serialize(Out, namValColl);
			Out.Close();
		}


		public static NameValueCollection Read(string fname)
		{

			SoapFormatter f = new SoapFormatter();
			NameValueCollection v;

			Stream str = null;


			try
			{
				str = File.Open(fname, FileMode.Open, FileAccess.Read);
				v = (NameValueCollection)f.Deserialize(str);
				str.Close();
			}
			catch
			{
				if (str != null) str.Close();
				// Any failure, such as a missing file, bad content or another stored type, returns
				// null, so callers must check for null.
				v = null; //何も読み込めないとき
			}
			return v;

		}
	}//class Sorpini

	#endregion

	/// <summary>
	/// フォルダ名だけ受け付ける
	/// デザイナーを使用しないで フォルダ名入力
	/// </summary>
	public class MyFolderNameEditor : UITypeEditor
	{
		// We store this as a member so that we can save the previously
		// selected path between calls
		private FolderBrowserDialog folderBrowser;

		public MyFolderNameEditor()
		{
		}

		/// <summary>
		/// The dialog lives in a field, so later edits reuse it and keep its state; the current
		/// value seeds the starting folder.
		/// </summary>
		public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
		{
			// If this is the first time we've been called, create the FolderBrowser
			if (folderBrowser == null)
			{
				folderBrowser = new FolderBrowserDialog();
				InitializeDialog(folderBrowser);
			}

			// Set the initial directory to the value provided as our edit value
			if (value is string)
			{
				folderBrowser.SelectedPath = value.ToString();
			}

			// If the user cancels the dialog box we just return the current value
			if (folderBrowser.ShowDialog() != DialogResult.OK)
			{
				// Cancelling returns the incoming value, which leaves the property unchanged.
				return value;
			}

			// Get the folder name from the dialog box
			// Return here to leave the property unchanged.  Return the new
			// value to set the property to a new value.
			return folderBrowser.SelectedPath;
		}

		public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
		{

			// Modal makes the grid show an ellipsis button that calls EditValue.
			return UITypeEditorEditStyle.Modal;

		}

		/// <summary>
		/// Runs once, on the first edit; Reset clears the dialog's settings before this setup is
		/// applied.
		/// </summary>
		protected virtual void InitializeDialog(FolderBrowserDialog browserDialog)
		{
			browserDialog.Reset();
			browserDialog.ShowNewFolderButton = true;
			browserDialog.RootFolder = Environment.SpecialFolder.MyComputer;
			browserDialog.Description = "作業フォルダへのパスを選択してください。";
		}
	}
}
