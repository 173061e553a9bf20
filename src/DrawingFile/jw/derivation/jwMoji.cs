/*
 * Reads a font entry from a line matched by refo: group 1 is the name between angle brackets, and
 * an optional "/" or "!" after it sets itaric or bold.
 */
using System;
using System.Collections; //ユーザーコレクションを使うならば必要
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class jwFont{
		public string FONT;
		public bool itaric;
		public bool bold;
		public jwFont(){
		}
		public jwFont(GroupCollection gr){
			
			FONT=gr[1].ToString();
			// Checks groups 2 and 3; an unmatched group's text is "", so absent flags stay false.
			for(int i=2;4>i;i++){
				if(gr[i].ToString().Equals("/"))itaric=true;
				if(gr[i].ToString().Equals("!"))bold=true;
			}
			
		}
		public static Regex refo=new Regex(@"^cn\""\$<(\S+)>(/)?(!)?",RegexOptions.Compiled);
		
	}
}
