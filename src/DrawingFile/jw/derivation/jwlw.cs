/*
 * Reads a pen width number from an "lw" line or a regex group into a ushort.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class LineWeight
	{

		private ushort LW;
		public bool IsMatch(string str){
			if(relw.IsMatch(str)){
				GroupCollection kakkowk=relw.Match(str).Groups;
				try{
					// A token that is not an integer 0-65535 throws inside the try, so LW keeps
					// its old value, yet IsMatch still returns true.
					LW=Convert.ToUInt16(kakkowk[1].ToString());
				}catch{
				}
				return true;
			}else{
				return false;
			}
		}
		public LineWeight(){
		}
		public LineWeight(Group ust1){
			LW=Convert.ToUInt16(ust1.ToString());
		}
		public ushort Weight{
			get{return LW;}
			set{LW=value;}
		}
		public static Regex relw=new Regex(@"^lw(\S+)",RegexOptions.Compiled);
	}
}
