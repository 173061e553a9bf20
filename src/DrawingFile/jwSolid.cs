/*
 * Models filled four-corner shapes read from "sl" lines, and a table of them keyed by integer slot
 * with a colour per slot. Quadrilateral keeps its corners in ShapeBase's array P. It reorders them
 * so edges don't cross before writing, and fills them as a polygon. SolidGrid stores the shapes in
 * a Hashtable beside a colour array. It prints each slot as an "lc10" colour line followed by an
 * "sl" line, and can intersect the shapes with a path through jwRegion.
 */
using System;
using System.Collections;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace DrawingFile {
	public class Quadrilateral : ShapeBase {
		/// <summary>
		/// Groups 1 to 8 are the X,Y pairs of the four corners in order.
		/// </summary>
		public static Regex LineRegex= new Regex(@"^sl (\S+) (\S+) (\S+) (\S+) (\S+) (\S+) (\S+) (\S+)",RegexOptions.Compiled);
		
		public Quadrilateral():base() {
			P = new PointD[4];
			alfa = 255;
		}
		public Quadrilateral(PointD P1,PointD P2,PointD P3,PointD P4) {
			P = new PointD[4] {P1,P2,P3,P4};
			alfa = 255;
		}
		/// <summary>
		/// Expects LineRegex groups. Group 0, the whole line, fails to parse and is skipped. Odd
		/// groups set X; even groups set Y and then advance to the next corner, so groups 1 and 2
		/// fill P[0]. A failure in any later group rethrows.
		/// </summary>
		public Quadrilateral(GroupCollection Gr) {
			P = new PointD[4];
			alfa = 255;
			short j = 0;
			short k = 0;
			foreach (Group Gp in Gr) {
				try {
					if ( j % 2 == 1) {
						this.P[k].X = Convert.ToDouble(Gp.ToString());
					} else {
						this.P[k].Y = Convert.ToDouble(Gp.ToString());
						k ++;
					}
				}
				catch {
					if (j != 0) throw;	//0番目は行全体
				}
				j ++;
			}
		}
		/// <summary>
		/// The corners go round the rectangle: (X,Y), (X,Bottom), (Right,Bottom), (Right,Y). This
		/// constructor does not set alfa.
		/// </summary>
		public Quadrilateral(RectangleF Rect) {
			P = new PointD[4];
			P[0].X = Rect.X;
			P[0].Y = Rect.Y;
			P[1].X = Rect.X;
			P[1].Y = Rect.Bottom;
			P[2].X = Rect.Right;
			P[2].Y = Rect.Bottom;
			P[3].X = Rect.Right;
			P[3].Y = Rect.Y;
		}
		/// <summary>
		/// Assumes that corner order. The setter moves the right-hand corners P[2] and P[3].
		/// </summary>
		public double Width {
			get {
				return P[2].X - P[1].X;
			}
			set {
				P[2].X = P[1].X + value;
				P[3].X =  P[0].X + value;
			}
		}
		public double Height {
			get {
				return Math.Abs(P[1].Y - P[0].Y);
			}
		}
		public double Corner4X {
			get {
				return P[3].X;
			}
			set {
				P[3].X = value;
			}
		}
		public double Corner4Y {
			get {
				return P[3].Y;
			}
			set {
				P[3].Y = value;
			}
		}
		public PointF[] PointsF {
			get {
				PointF[] Pfs = new PointF[4];
				for (short j = 0; j < 4; j ++) {
					Pfs[j].X = Convert.ToSingle(P[j].X);
					Pfs[j].Y = Convert.ToSingle(P[j].Y);
				}
				return Pfs;
			}
		}
		public void Draw(ref Graphics grf) {
			SolidBrush sb = new SolidBrush(Color);
			grf.FillPolygon( sb, PointsF);
			sb.Dispose();
		}
		/// <summary>
		/// Reorders P before printing, which changes the stored corner order.
		/// </summary>
		public void cwrite() {
			this.SortPoints();
			Console.WriteLine("sl {0} {1} {2} {3} {4} {5} {6} {7}" , P[0].X , P[0].Y , P[1].X , P[1].Y , P[2].X , P[2].Y , P[3].X , P[3].Y);
		}
		/// <summary>
		/// Prints the four edges as a closed polyline without reordering.
		/// </summary>
		public void Ewrite() {
			Console.WriteLine("pl");
			Console.WriteLine(" {0} {1} {2} {3}" , P[0].X , P[0].Y , P[1].X , P[1].Y);
			Console.WriteLine(" {0} {1} {2} {3}" , P[1].X , P[1].Y , P[2].X , P[2].Y);
			Console.WriteLine(" {0} {1} {2} {3}" , P[2].X , P[2].Y , P[3].X , P[3].Y);
			Console.WriteLine(" {0} {1} {2} {3}" , P[3].X , P[3].Y , P[0].X , P[0].Y);
			Console.WriteLine("#");
		}
		/// <summary>
		/// Reverses the RectangleF constructor for that corner order. The height is negative if
		/// P[1] lies below P[0].
		/// </summary>
		public RectangleF getRectF() {
			return new RectangleF(
				Convert.ToSingle(P[0].X),Convert.ToSingle(P[0].Y),
				Convert.ToSingle(P[3].X - P[0].X),Convert.ToSingle(P[1].Y - P[0].Y)
				) ;
		}
		/// <summary>
		/// Untangles a bow-tie. If P0-P1 crosses P2-P3, P1 and P2 are swapped; for example,
		/// (0,0),(1,1),(1,0),(0,1) becomes the square (0,0),(1,0),(1,1),(0,1). The second check
		/// runs on the new order.
		/// </summary>
		public void SortPoints() {
			PointD wk;
			if (this.KousaCheck()==1) {
				wk = P[2];
				P[2] = P[1];
				P[1] = wk;
			}
			if (this.KousaCheck()==2) {
				wk = P[2];
				P[2] = P[3];
				P[3] = wk;
			}
		}
		/// <summary>
		/// Returns 1 when P0-P1 crosses P2-P3, 2 when P0-P3 crosses P1-P2, and 0 otherwise.
		/// </summary>
		public int KousaCheck() {
			PointD Pk;
			int a = KOTEN(P[0],P[1],P[2],P[3],out Pk);
			int b = KOTEN(P[0],P[3],P[1],P[2],out Pk);
			if (a == 1) return 1;
			if (b == 1) return 2;
			return 0;
		}
		/// <summary>
		/// Finds where the lines through P1-P2 and P0-Pm meet, handling vertical lines separately.
		/// Returns 1 only when that point lies within both segments' bounds, with touching
		/// endpoints counted. Identical segments return 1 at once. Parallel non-vertical lines
		/// return 0 even when they overlap. For two vertical lines the point taken is P0.
		/// </summary>
		private static int KOTEN(PointD P1,PointD P2,PointD P0,PointD Pm,out PointD Pk){
			Pk = new PointD();
			double a ,b;
			if (P1.X == P0.X && P1.Y == P0.Y && P2.X == Pm.X && P2.Y == Pm.Y) return 1;
			if (P1.X == Pm.X && P1.Y == Pm.Y && P2.X == P0.X && P2.Y == P0.Y) return 1;
			if (P1.X != P2.X && P0.X != Pm.X) {
				a = (P2.Y - P1.Y) / (P2.X - P1.X);
				b = (Pm.Y - P0.Y) / (Pm.X - P0.X);
				if (a == b) {
					return 0;
				}
				// This solves a(x-P1.X)+P1.Y = b(x-P0.X)+P0.Y for x.
				Pk.X = (a * P1.X - P1.Y - b * P0.X + P0.Y)/(a - b);	
				Pk.Y = a * (Pk.X - P1.X) + P1.Y;
			} else {
				if (P1.X != P2.X && P0.X == Pm.X) {
					a = (P2.Y - P1.Y) / (P2.X - P1.X);
					Pk.X = P0.X;
					Pk.Y = a * (Pk.X - P1.X) + P1.Y;
				} else {
					if (P1.X == P2.X && P0.X != Pm.X) {
						b = (Pm.Y - P0.Y) / (Pm.X - P0.X);
						Pk.X = P1.X;
						Pk.Y = b * (Pk.X - P0.X) + P0.Y;
					} else {
						if (P1.X == P2.X && P0.X == Pm.X) {
							Pk.X = P0.X ;
							Pk.Y = P0.Y ;
						}
					}
				}
			}
			if (Min(P1.X,P2.X) <= Pk.X && Max(P1.X,P2.X) >= Pk.X && Min(P1.Y,P2.Y) <= Pk.Y && Max(P1.Y,P2.Y) >= Pk.Y ) {
				if (Min(P0.X,Pm.X) <= Pk.X && Max(P0.X,Pm.X) >= Pk.X && Min(P0.Y,Pm.Y) <= Pk.Y && Max(P0.Y,Pm.Y) >= Pk.Y ) {
					return 1;
				}	
			}
			return 0;
		}
		private static double Min(double a,double b) {
			return Math.Min(a,b);
		}
		private static double Max(double a,double b) {
			return Math.Max(a,b);
		}


	}
	/// <summary>
	/// color[num] holds the Win32 colour of slot num, or -1 when unset. SolidTable maps num to its
	/// Quadrilateral. The parameterless constructor leaves both null.
	/// </summary>
	public class SolidGrid {
		protected int width ,height;
		protected int[] color;
		protected Hashtable SolidTable;
		public SolidGrid() {
			
		}
		public SolidGrid(int Width) {
			width = Width;
			color = new int[Width];
			ColorInit();
			SolidTable = new Hashtable(Width);
		}
		/// <summary>
		/// Hashtable.Clone is shallow, so both grids share the same Quadrilateral objects.
		/// </summary>
		public SolidGrid(SolidGrid SG) {
			width = SG.Width;
			color = (int[]) SG.color.Clone();
			SolidTable = (Hashtable)SG.SolidTable.Clone();
			
		}
		public int this[int num] {
			set {
				color[num] = value;
			}
			get {
				return color[num] ;
			}
		}
		/// <summary>
		/// The Hashtable indexer adds a missing key or replaces an existing one.
		/// </summary>
		public void SetSolid(int num,Quadrilateral Solid) {
			try{
				SolidTable[num] = Solid;
			} catch {
				SolidTable.Add(num,Solid);
			}
		}
		public Quadrilateral GetSolid(int num) {
			return (Quadrilateral) SolidTable[num] ;
		}
		public void Delkey(int num) {
			try{
				SolidTable.Remove(num);
			} catch {
				
			}
		}
		public void Clear() {
			SolidTable.Clear();
			ColorInit();
		}
		/// <summary>
		/// Moves only the shape, not its colour, and overwrites any shape already at num. When
		/// prenum equals num, the entry ends up removed.
		/// </summary>
		public void ShiftSolid(int prenum,int num) {
			if (SolidTable.ContainsKey(prenum)) {
				Quadrilateral Sl = (Quadrilateral)SolidTable[prenum];
				this.SetSolid(num,Sl);
				SolidTable.Remove(prenum);
			}
		}
		/// <summary>
		/// Hashtable key order is undefined, so the slots can print in any order.
		/// </summary>
		public void cwrite() {
			foreach (int key in SolidTable.Keys) {
				Console.WriteLine("lc10 {0}",color[key]);
				((Quadrilateral)SolidTable[key]).cwrite();
			}
		}
		/// <summary>
		/// Outlines the path in black. For each slot it writes the shape's intersection with the
		/// path, if there is one, then fills the shape's getRectF rectangle opaquely in the slot
		/// colour. The path region is rebuilt for each slot and reversed when RoundRight returns
		/// false.
		/// </summary>
		public void intrsect(GraphicsPath path ,Graphics g) {
			Region r = new Region(path);
			Pen pn = new Pen(Brushes.Black,1f);
			g.DrawPath(pn,path);
			pn.Dispose();
			foreach (int key in SolidTable.Keys) {
				RectangleF rect = ((Quadrilateral)SolidTable[key]).getRectF();
				jwRegion rg = new jwRegion((Quadrilateral)SolidTable[key]);
				jwRegion rp = new jwRegion(path.PathPoints);
				if (!rp.RoundRight()) rp.Reverse();
				if (rg.Intersect(rp))
					rg.cwrite(color[key]);
				SolidBrush sb = new SolidBrush(Color.FromArgb(255,ColorTranslator.FromWin32(color[key])));
				g.FillRectangle(sb,rect);
				sb.Dispose();
			}
			r.Dispose();
		}
		private void ColorInit() {
			for (int j=0;j<width;j++) {
				color[j] = -1;
			}
		}
		public int Width {
			get {
				return this.width;
			}
		}
	}
}
