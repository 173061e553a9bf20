/*
 * Holds a pen number from a "pn" line, one digit 1-9, stored as a ushort and exposed as text.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class PenDefinition{
		private ushort PN;
		public PenDefinition(char chr){
			PN=Convert.ToUInt16(chr.ToString());
		}
		public string Number{
			get{return PN.ToString();}
			set{PN=Convert.ToUInt16(value);}
		}
		public static Regex repn=new Regex(@"^pn([1-9])",RegexOptions.Compiled);
	}
}
