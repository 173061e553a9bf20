/*
 * Turns the numeric code of an "lt" line into a GDI+ DashStyle through a 20-entry table. LineStyle
 * values are cast straight to DashStyle, so several names share a value and each value means the
 * DashStyle member with that number.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public enum LineStyle{ Solid1=0,	Solid2=0,			//実線
		Has1=2,Has2=1,Has3=1,	//破線
		Ssas1=3,Ssas2=3,		//一点鎖線
		Wsas1=4,Wsas2=4,		//二点鎖線
		Rnd1=5,Rnd2=5,Rnd3=5,Rnd4=5,Rnd5=5,
		Double1=5,Double2=5,Double3=5,Double4=5,Custom=5}
	public class LineType
	{
		private ushort LT;
		public bool IsMatch(string str){
			if(relt.IsMatch(str)){
				GroupCollection kakkowk=relt.Match(str).Groups;
				try{
					LT=Convert.ToUInt16(kakkowk[1].ToString());
					// Builds a temporary LineType only to run the table lookup. If the lookup
					// throws, ds keeps its previous value while LT already holds the new code.
					ds=new LineType(kakkowk[1]).Dash;
				}catch{}
				return true;
			}else{
				return false;
			}
		}
		private System.Drawing.Drawing2D.DashStyle ds=System.Drawing.Drawing2D.DashStyle.Solid;
		public LineType(){}
		public LineType(Group ust1){
			LT=Convert.ToUInt16(ust1.ToString());
			// Indexed by code: code 5 gives Ssas1 (3), which casts to DashStyle.DashDot. Codes
			// 20-99 pass relt but index past the table and throw IndexOutOfRangeException.
			LineStyle[] tempe={
					LineStyle.Solid1,LineStyle.Solid1,
					LineStyle.Has1,LineStyle.Has2,
					LineStyle.Has2,LineStyle.Ssas1,
					LineStyle.Ssas1,LineStyle.Wsas1,
					LineStyle.Wsas1,LineStyle.Custom,
					LineStyle.Solid1,LineStyle.Custom,
					LineStyle.Custom,LineStyle.Custom,
					LineStyle.Custom,LineStyle.Custom,
					LineStyle.Custom,LineStyle.Custom,
					LineStyle.Custom,LineStyle.Custom};
			ds=(System.Drawing.Drawing2D.DashStyle)tempe[LT];
		}
		public ushort Code{
			get{return LT;}
			set{LT=value;}
		}
		public System.Drawing.Drawing2D.DashStyle Dash{
			get{return ds;}
		}
		public static Regex relt=new Regex(@"^lt([0-9][0-9]?)",RegexOptions.Compiled);
	}
}
