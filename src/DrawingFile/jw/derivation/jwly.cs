/*
 * Represents a layer identified by one lowercase hex character from an "ly" line, matched the same
 * way as LayerGroup, with an optional name.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class Layer{
		public char Code;
		public string layname;
		public bool IsMatch(string str){
			if( LayerPattern.IsMatch(str)){
				GroupCollection chr=LayerPattern.Match(str).Groups;
				try{
					// Only Code changes; layname keeps whatever a constructor gave it.
					Code= Convert.ToChar(chr[1].ToString());
				}catch{
				}
				return true;
			}else{
				return false;
			}
		}
		public Layer(){}
		public Layer(char strlay){
			Code=strlay;
		}

		public Layer(char strlay,string strlayname){
			Code=strlay;
			layname=strlayname;
		}
		public static Regex LayerPattern=new Regex(@"^ly([0-9a-f])",RegexOptions.Compiled);
	}
}
