/*
 * Maps a pen color number, parsed from an "lc" line or given directly, to a GDI+ color. Numbers
 * 0-9 take their value from the Jw_cad pen settings in the registry, and 10 uses a second Win32
 * color value stored with it. Numbers 101-116 use fixed values, and any other number gives Win32
 * value 0. Alfa is 255 after every constructor and match, and is applied as the alpha in every
 * branch except 10.
 */
using System;
using System.Text.RegularExpressions; //正規表現
using reg;

namespace DrawingFile
{
	public class PenColor
	{
		/// <summary>
		/// bangou is the color number; nini is read by Argb only when bangou is 10, and is returned
		/// as is by Rgb.
		/// </summary>
		private ushort bangou;
		private int nini;
		private ushort alfa;
		public PenColor(){}
		/// <summary>
		/// Fills this instance from a matching line and reports whether it matched. If the optional
		/// second token is missing or not an integer, Convert.ToInt32 throws after bangou is
		/// already set, so the catch only sets nini to 0.
		/// </summary>
		public bool IsMatch(string str){
			if(relc.IsMatch(str)){
				GroupCollection kazu=relc.Match(str).Groups;
				try{
					bangou=Convert.ToUInt16(kazu[1].ToString());
					nini= Convert.ToInt32(kazu[2].ToString());
				}catch{
					nini=0;
				}
				alfa=255;
				return true;
			}else{
				return false;
			}
		}
		public PenColor(Group strlc){
			bangou=Convert.ToUInt16(strlc.ToString());
			alfa=255;
		}
		public PenColor(Group strlc,Group strnini){
			bangou=Convert.ToUInt16(strlc.ToString());
			if(strnini.Length!=0){
				nini=Convert.ToInt32(strnini.ToString());
			}
			alfa=255;
		}
		/// <summary>
		/// Convert.ToUInt16 throws OverflowException for a negative number or one above 65535.
		/// </summary>
		public PenColor(int strlc,int strnini){
			bangou=Convert.ToUInt16(strlc);
			nini=strnini;
			alfa=255;
		}
		public PenColor(int strlc){
			bangou=Convert.ToUInt16(strlc);
			alfa=255;
		}
		public System.Drawing.Color Argb{
			get{
				string sec,str,stro;
				System.Drawing.Color co=System.Drawing.Color.Black;
				int na;
				if(bangou==10){
					// The int is read as a Win32 0x00BBGGRR value; Alfa is not applied in this
					// branch.
					co=System.Drawing.ColorTranslator.FromWin32(nini);
				}else if(bangou>=0 && bangou<10)
				{
					sec="Software\\Jw_cad\\jw_win\\Pen";
					// The value name uses two digits: pen 3 gives "Color03".
					str="Color" +bangou.ToString("00");
					stro=reg.RegistryReader.Readreg(sec,str,"0");
					// The registry text is parsed as hexadecimal, so a non-hex string throws
					// FormatException.
					na=int.Parse(stro,System.Globalization.NumberStyles.AllowHexSpecifier);
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(na));
				}else if(bangou==101){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(0));
				}else if(bangou==102){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(255));
				}else if(bangou==103){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(65280));
				}else if(bangou==104){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16711680));
				}else if(bangou==105){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(65535));
				}else if(bangou==106){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16711935));
				}else if(bangou==107){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16776960));
				}else if(bangou==108){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16777215));
				}else if(bangou==109){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(8388800));
				}else if(bangou==110){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(4227264));
				}else if(bangou==111){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(33023));
				}else if(bangou==112){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(8437888));
				}else if(bangou==113){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16744448));
				}else if(bangou==114){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(16728192));
				}else if(bangou==115){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(12632256));
				}else if(bangou==116){
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(8421504));
				}else{
					co=System.Drawing.Color.FromArgb(alfa,System.Drawing.ColorTranslator.FromWin32(0));
				}
				return co;
			}
		}
		public int Rgb{
			get{
				return nini;
			}
		}
		public ushort Alfa{
			get{return alfa;}
			set{alfa=value;}
		}
		public ushort Senshoku{
			get{return bangou;}
		}
		public void cwrite(){
			if(bangou==10)Console.WriteLine("lc10 {0} ",nini);
			else Console.WriteLine("lc{0}",bangou);
		}

		/// <summary>
		/// The first digit must be 1-9, with up to two more digits, so lc0 and leading-zero numbers
		/// never match; the optional second token feeds nini.
		/// </summary>
		public static Regex relc=new Regex(@"^lc([1-9][0-9]?[0-9]?) ?(\S+)?",RegexOptions.Compiled);
	}
}
