/*
 * Holds a text style from a "cn" line: style number, width, height, spacing and pen. Width, height
 * and spacing are stored as ushort hundredths and divided back on read. Only two decimal places
 * survive, and values below 0 or above 655.35 throw OverflowException.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class CharSpec
	{
		private ushort CN;
		private ushort CW;
		private ushort CH;
		private ushort CD;
		private ushort CP;
		public CharSpec(){}
		public CharSpec(Group ust1){
			CN=Convert.ToUInt16(ust1.ToString());
		}
		/// <summary>
		/// Only group 2 is tested: if width is present, height, spacing and pen must be too, or a
		/// conversion of an empty capture throws.
		/// </summary>
		public CharSpec(GroupCollection gr){
			CN=Convert.ToUInt16(gr[1].ToString());
			if(gr[2].Value!=""){
				// Example: "2.5" becomes 250, and Width later returns 2.5.
				CW=Convert.ToUInt16(Convert.ToSingle(gr[2].Value)*100);
				CH=Convert.ToUInt16(Convert.ToSingle(gr[3].Value)*100);
				CD=Convert.ToUInt16(Convert.ToSingle(gr[4].Value)*100);
				CP=Convert.ToUInt16(gr[5].ToString());
			}
		}
		public CharSpec(Group ust1 ,Group ust2,Group ust3,Group ust4,Group ust5){
			
			CN=Convert.ToUInt16(ust1.ToString());
			CW=Convert.ToUInt16(Convert.ToSingle(ust2.ToString())*100);
			CH=Convert.ToUInt16(Convert.ToSingle(ust3.ToString())*100);
			CD=Convert.ToUInt16(Convert.ToSingle(ust4.ToString())*100);
			CP=Convert.ToUInt16(ust5.ToString());
		}
		public string Code{
			get{return CN.ToString();}
			set{CN=Convert.ToUInt16(value);}
		}
		public float Width{
			get{return CW/100f;}
			set{CW=Convert.ToUInt16(value*100);}
		}
		public float Height{
			get{return CH/100f;}
			set{CH=Convert.ToUInt16(value*100);}
		}
		public float Dist{
			get{return CD/100f;}
			set{CD=Convert.ToUInt16(value*100);}
		}
		public string Pen{
			get{return CP.ToString();}
			set{CP=Convert.ToUInt16(value);}
		}
		/// <summary>
		/// The number is one digit, optionally followed by 0, so cn0 to cn9 and cn10 match; the
		/// four values after it are optional.
		/// </summary>
		public static Regex recn=new Regex(@"^cn([0-9][0]?) ?(\S+)? ?(\S+)? ?(\S+)? ?(\S+)?",RegexOptions.Compiled);
	}
}
