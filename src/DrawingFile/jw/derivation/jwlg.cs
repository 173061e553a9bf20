/*
 * Defines a sixteen-member digit enum whose values run 0 to 15 in declaration order. It also
 * defines a layer group identified by one lowercase hex character from an "lg" line; IsMatch sets
 * only that character, leaving name and scale as they were.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public enum Hex:int{ Digit0, Digit1, Digit2, Digit3, Digit4, Digit5, Digit6, Digit7, Digit8, Digit9, DigitA, DigitB, DigitC, DigitD, DigitE, DigitF }

	public class LayerGroup{
		private char LG;
		private string lgname;
		private float scale;


		public bool IsMatch(string str){
			if(GroupPattern.IsMatch(str)){
				GroupCollection chr=GroupPattern.Match(str).Groups;
				try{
					// The pattern captures exactly one character, so ToChar succeeds whenever the
					// line matched.
					LG= Convert.ToChar(chr[1].ToString());
				}catch{
				}
				return true;
			}else{
				return false;
			}
		}
		
		public LayerGroup(char strlg){
			LG=strlg;
		}

		public LayerGroup(char strlg,string strlgname){
			LG=strlg;
			lgname=strlgname;
		}

		public float Scale{
			get{return scale;}
			set{scale=value;}
		}
		/// <summary>
		/// Upper-case A-F do not match.
		/// </summary>
		public static Regex GroupPattern=new Regex(@"^lg([0-9a-f])",RegexOptions.Compiled);
	}
}
