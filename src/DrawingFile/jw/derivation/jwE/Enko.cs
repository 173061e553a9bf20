/*
 * Holds one arc or elliptical arc, given either directly or from the seven tokens of a "ci" line:
 * center, radius, start and end angles in degrees, flatness ratio and axis rotation. draw builds
 * the unrotated arc inside a box of width 2r and height 2r times the flatness. It places the box's
 * corner so that, after the path is rotated about that corner by the axis angle, the box center
 * lands on the stored center.
 */
using System;
using System.Text.RegularExpressions; //正規表現

namespace DrawingFile
{
	public class jwEnko{
		private double myx1,myy1,rrr,bAng,eAng,henpei,jkaku;
		public jwEnko(double strx,double stry,double strR,double sikaku,double shukaku,double Henp,double jikukaku){
			myx1=strx;
			myy1=stry;
			rrr=strR;
			bAng=sikaku;
			eAng=shukaku;
			henpei=Henp;
			jkaku=jikukaku;
		}
		/// <summary>
		/// Only center and radius are set here; start angle, end angle, flatness and axis angle
		/// stay 0.
		/// </summary>
		public jwEnko(string strx,string stry,string strR){
			myx1=Convert.ToDouble(strx);
			myy1=Convert.ToDouble(stry);
			rrr=Convert.ToDouble(strR);
		}
		public jwEnko(Group strx,Group stry,Group strR,Group sikaku,Group shukaku,Group Henp,Group jikukaku){
			myx1=Convert.ToDouble(strx.ToString());
			myy1=Convert.ToDouble(stry.ToString());
			rrr=Convert.ToDouble(strR.ToString());
			bAng=Convert.ToDouble(sikaku.ToString());
			eAng=Convert.ToDouble(shukaku.ToString());
			henpei=Convert.ToDouble(Henp.ToString());
			jkaku=Convert.ToDouble(jikukaku.ToString());
		}
		public double StartX{
			get{return myx1;}
			set{myx1=value;}
		}
		public double StartY{
			get{return myy1;}
			set{myy1=value;}
		}
		public double Radius{
			get{return rrr;}
			set{rrr=value;}
		}
		public double StartAngle{
			get{return bAng;}
			set{bAng=value;}
		}
		public double EndAngle{
			get{return eAng;}
			set{eAng=value;}
		}
		public double Flatness{
			get{return henpei;}
			set{henpei=value;}
		}
		public double AxisAngle{
			get{return jkaku;}
			set{jkaku=value;}
		}
		public void draw(ref System.Drawing.Graphics grf,System.Drawing.Pen pn){
			System.Drawing.PointF p=new System.Drawing.PointF();
			// p is the center minus the half-diagonal (r, r*flatness) turned by the axis angle, so
			// rotating about p brings the box center back to (myx1,myy1). Example: center (10,10),
			// r 5, flatness 1, axis 0 gives radi 5√2, ang π/4, p (5,5).
			double jikuSsa=jkaku/180 *Math.PI;
			double radi=Math.Sqrt(rrr*rrr +rrr*henpei*rrr*henpei);
			double ang=jikuSsa + Math.Atan2(rrr*henpei,rrr);
			p.X = (float)(myx1-Math.Cos(ang)*radi);
			p.Y = (float)(myy1-Math.Sin(ang)*radi);
			float w=(float)rrr*2;
			float h=(float)(rrr*2*henpei);
			// Sweep is end minus start, wrapped into (0,360]: start 300 and end 30 give 90; equal
			// angles give 360, a full ellipse.
			float eAngAfter=(float)(eAng-bAng);
			if (eAngAfter<=0) eAngAfter +=360F;
			System.Drawing.Drawing2D.GraphicsPath myPath=new System.Drawing.Drawing2D.GraphicsPath();
			myPath.StartFigure();
			myPath.AddArc(p.X,p.Y,w,h,(float)bAng,eAngAfter);
			System.Drawing.Drawing2D.Matrix myMx=new  System.Drawing.Drawing2D.Matrix();
			// The pivot is the box corner p, not the center; the offset computed for p depends on
			// this.
			myMx.RotateAt(Convert.ToSingle(jkaku),p);
			myPath.Transform(myMx);
			grf.DrawPath(pn,myPath);
			myPath.Dispose();
			myMx.Dispose();
		}
		/// <summary>
		/// Seven whitespace-free tokens after "ci", in the same order as the Group constructor's
		/// parameters.
		/// </summary>
		public static Regex reEnko=new Regex(@"^ci (\S+) (\S+) (\S+) (\S+) (\S+) (\S+) (\S+)$",RegexOptions.Compiled );
	}
}
