/*
 * Loads a drawing definition and builds a polygon from its numbered hp points. For each
 * command-line offset, it shifts a copy of the polygon sideways, finds where the two cross, and
 * writes the segments that lie inside.
 */
using System;
using DrawingFile;

namespace testsolid
{
	class Program
	{

		static void Main(string[] args)
		{
			jwRead.jwcload();
			System.Collections.Generic.List<PointD> inp=new System.Collections.Generic.List<PointD>();
			jwRensen jr = new jwRensen();
			double a;

			// Reads hp1-, hp2-, and so on until an X value of zero ends the list.
			for(int n=1; jwRead.def["hp"+n+"-",0] !=0f ;n++)
				inp.Add( new PointD(jwRead.def["hp"+n+"-",0],jwRead.def["hp"+n+"-",1]));

			jr.Points = inp;
			jr.Lc     = (ushort)jwRead.def["lc",0];
			jr.Lt     = (ushort)jwRead.def["lt",0];
			jr.Ly     = (char)jwRead.def["ly",0];
			jwRegion rr = new jwRegion(inp);
			jwRegion original = new jwRegion(inp);
			if(!rr.RoundRight()) rr.Reverse();
			
			foreach(string s in args)
			{
				a = Convert.ToDouble(s);

				jwRegion pp = new jwRegion(rr.Points);
				pp.Move(a,0);
				System.Collections.Generic.List<PointD> cp= rr.GetCrossPoints(pp);
				foreach(PointD pd in cp)
				{
					// A crossing is kept only when the point half an offset to its left is inside
					// rr; with a=10 and a crossing at X=50, it tests X=45 and writes 50 to 40.
					if(rr.insidePolygon(new PointD(pd.X-a/2,pd.Y),false))
					{
						PointD v1p = new PointD(pd.X-a,pd.Y);
						
						Segment line = new Segment(pd,v1p);

						line.cwrite();
					}
				}
				pp.Dispose();

			}


		

		}

		static void cwrite(jwRegion rr)
		{
			rr.cwrite(200);
		}
	}
}
