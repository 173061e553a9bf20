/*
 * Describes a rectangle by width, height and rotation angle, built from a RectangleF, a text label
 * or explicit values. The constructors convert degrees to radians and store one derived point in
 * P[1].
 */
using System;

namespace DrawingFile{
	/// <remarks>
	/// jww 内部のクラス
	/// 矩形　を作る 領域を包含したりする
	///  ref http://openjww.sourceforge.net/jwwfmt2.html#notext
	/// </remarks>
	/// 
	public class RRect{
		private float Yoko;					/// X方向の大きさ
		private float Tate;
		private System.Drawing.PointF[] P=new System.Drawing.PointF[9];	//jww 0 - 8 / CAD 8 - 0/4 - 3        8 3 4 2 7 1 6 0 5
		private System.Drawing.PointF[] LP=new System.Drawing.PointF[4];	//引数包含矩形
		private System.Drawing.PointF[] SP=new System.Drawing.PointF[4];	//寸法包含矩形
		private float	alfa=0f;					/// 回転角
		
		
		public RRect(){
		}
		public RRect(System.Drawing.RectangleF Ra,float Angdeg){
			Yoko=Ra.Width;
			Tate=Ra.Height;
			alfa=(float)(Angdeg/180*Math.PI);
			// At angle 0 this gives (X, Y - height); at 90 degrees it gives (X + width, Y).
			P[1]=new System.Drawing.PointF((float)(Ra.X + Yoko*Math.Sin(alfa)),(float)(Ra.Y-Tate*Math.Cos(alfa)));
		}
		public RRect(TextLabel mymoji,float height){
			double ang=Math.Atan2(mymoji.DY,mymoji.DX);
			Yoko=(float)mymoji.DX;
			Tate=height;
			// Width comes from the label's DX, the point is the label's start as given, and alfa
			// stays 0.
			P[1]=new System.Drawing.PointF((float)mymoji.X1,(float)mymoji.Y1);
		}
		public RRect(float x1,float y1,float width,float height,float Angdeg){
			Yoko = width;
			Tate = height;
			alfa=(float)(Angdeg/180*Math.PI);
			P[1]=new System.Drawing.PointF((float)(x1 + Yoko*Math.Sin(alfa)),(float)(y1-Tate*Math.Cos(alfa)));
		}
	}
}
