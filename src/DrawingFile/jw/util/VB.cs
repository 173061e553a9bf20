/*
 * Provides string and color helpers: substring cuts that return "" instead of throwing, a byte
 * count in code page 932, quoting, field splitting and unpacking an integer color.
 */
using System;				//Encodingを利用
using System.Text; 			//文字コード変換を利用

namespace DrawingFile{
	public class VbCompat{
		/// <summary>
		/// Returns "" when len is negative or longer than the string.
		/// </summary>
		public static string Left(string str,int len){
			try{
				return str.Substring(0,len);
			}catch{
				return "";
			}
		}
		/// <summary>
		/// Returns the rest after the first len characters; unlike Left, a bad len throws.
		/// </summary>
		public static string xLeft(string str,int len){
			return str.Substring(len);
		}
		/// <summary>
		/// A len longer than the string gives a negative start, which throws and returns "".
		/// </summary>
		public static string Right(string str,int len){
			try{
				return str.Substring(str.Length-len);
			}catch{
				return "";
			}
		}
		public static string xRight(string str,int len){
			return str.Substring(0,str.Length-len);
		}
		public static int LenB(string str){
			//第１引数が空字列の場合は、０を返す
			int rtn=System.Text.Encoding.GetEncoding(932).GetByteCount(str);	
			if(rtn>0)return rtn;
			else return 0; //空文字列の場合もあるが、戻り値で得られる 0 と判別ができない
		}
		

		public static string Pack(string StrFild){
			char st='"';
			// Emptiness is tested before trimming, so all-space input becomes a bare pair of
			// quotes.
			if(StrFild!="")StrFild=st.ToString()+StrFild.Trim()+st.ToString();
			return StrFild;
		}
		public static string GetItem(string Value, string delm,ushort count){
			char[] delmchr=delm.ToCharArray();
			// Each character of delm is a separator; a count past the last field gives "".
			string[] spstr=Value.Split(delmchr);
			try{
				if (count<spstr.Length)return spstr[count];
				else return "";
			}catch{
			return "";
			}
		}
		public static object GetItem(object[] Value,uint index){
			try{
				if(index<Value.Length)return Value[index];
				else return null;
			}catch{
			}
			return null;
		}
		/// <summary>
		/// Reads col1 as BB*65536 + GG*256 + RR: 0x123456 gives BB 0x12, GG 0x34, RR 0x56.
		/// </summary>
		public static void RGBsplit(int col1,ref byte RR,ref byte GG,ref byte BB){
			BB=(byte)(col1/65536);		//小数点はきり捨て
			GG=(byte)((col1-BB*65536)/256);
			RR=(byte)(col1-BB*65536-GG*256);
		}
	}
}
