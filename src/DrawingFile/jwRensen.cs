/*
 * Represents a chain of line segments in which each segment's end point is the next one's start,
 * with Bp and Ep caching the chain's two free ends. The join overloads grow the chain at either
 * end with a segment or another chain. They flip the added piece when its direction does not
 * continue the chain, and they mark the chain closed when its ends meet. Points converts between
 * the chain and its vertex list, and cwrite prints the chain with its line attributes.
 */
namespace DrawingFile
{
	using System;
	using System.Windows.Forms;

	internal class jwRensen
	{
		/// <summary>
		/// Sens[0].Bp equals Bp and the last segment's Ep equals Ep; the Points getter depends on
		/// this.
		/// </summary>
		private System.Collections.Generic.List<Segment> Sens = new System.Collections.Generic.List<Segment>();
		private PointD Bp;
		private PointD Ep;

		public bool CloseSen;
		public ushort Lc;
		public ushort Lt;
		public ushort Lw;
		public Char Ly;

		public jwRensen()
		{ }


		public jwRensen(Segment ln, ushort lc, ushort lt, ushort lw, Char ly)
		{
			Sens.Add(ln);
			this.Bp = new PointD(ln.x1, ln.y1);
			this.Ep = new PointD(ln.x2, ln.y2);
			this.Lc = lc;
			this.Lt = lt;
			this.Lw = lw;
			this.Ly = ly;
		}


		/// <summary>
		/// 連線の途中に点を挿入する
		/// </summary>
		/// <param name="Ps"></param>
		/// <param name="senIndex"></param>
		/// <returns></returns>
        public bool InsertPoint(PointD Ps, int senIndex)
        {
            // Both halves go in at the same index, with sn1 inserted last so it ends up first.
            // E.g. [A, B, C] with index 1 becomes [A, B1, B2, C]. The chain's ends do not change.
            Segment sn1 = new Segment(Sens[senIndex].Bp, Ps);
            Segment sn2 = new Segment(Ps, Sens[senIndex].Ep);
            Sens.RemoveAt(senIndex);
            Sens.Insert(senIndex, sn2);
            Sens.Insert(senIndex, sn1);

            return true;
        }

        //渡された点が線分上にあるかチェック、あれば個数を返す
        //ちなみにdoubleで比較による誤差とかも考えられるので、うまくいかない可能性もある
        private int isPointOnSegment(PointD Ps)
        {
            int cp = 0;
            double i;
            foreach (Segment sen in Sens)
            {
                // Works on a copy, so the x-swap below leaves the chain's own segments untouched.
                Segment item = new Segment(sen.Bp, sen.Ep);
                //xが大きいときは入れ替える
                if (item.x1 > item.x2)
                {
                    i = item.x1;
                    item.x1 = item.x2;
                    item.x2 = i;

                    i = item.y1;
                    item.y1 = item.y2;
                    item.y2 = i;
                }
                // The point counts when it lies in the segment's box and the cross products are
                // exactly equal. E.g. for segment (0,0)-(4,2) and point (2,1), (1-0)*4 == 2*(2-0),
                // so the point counts.
                bool isO =
                    //上への勾配
                    (((item.y1 <= item.y2) && (item.y1 <= Ps.Y) && (Ps.Y <= item.y2)) ||
                    //下への勾配
                    ((item.y1 > item.y2) && (item.y2 <= Ps.Y) && (Ps.Y <= item.y1))
                    ) &&
                    (item.x1 <= Ps.X) && (Ps.X <= item.x2) &&
                    (Ps.Y - item.y1) * (item.x2 - item.x1) == (item.y2 - item.y1) * (Ps.X - item.x1);
                //点が線分上にあったら、個数をカウントアップ
                if (isO)
                {
                    cp++;
                }
                else
                {
                    continue;
                }
            }
            return cp;
        }


        /// <summary>
        /// 連線を連結する
        /// ないときは、falseを返す
        /// </summary>
        /// <param name="ln"></param>
        /// <returns></returns>
        public bool join(Segment ln)
        {
            // When a segment starts at Bp, it is flipped and then prepended. When a segment starts
            // and ends at Bp, it is refused.
            if (this.Bp .Equals( ln.Bp))
            {
                if (this.Bp .Equals( ln.Ep))
                {
                    return false;
                }
                // Swap flips the Segment object itself, so the caller's segment is reversed as
                // well.
                jwRensen.Swap(ref ln);

                Sens.Insert(0, ln);
                this.Bp = ln.Bp;
            }
            else if (this.Bp .Equals( ln.Ep))
            {
                Sens.Insert(0, ln);
                this.Bp = ln.Bp;
            }
            else if (this.Ep .Equals( ln.Bp))
            {
                if (Ep .Equals( ln.Ep))
                {
                    return false;
                }
                Sens.Add(ln);
                this.Ep = ln.Ep;
            }
            else if (this.Ep .Equals( ln.Ep))
            {
                jwRensen.Swap(ref ln);
                Sens.Add(ln);
                this.Ep = ln.Ep;
            }
            else
            {
                return false;
            }

            return true;
        }

        public bool join(jwRensen ln)
        {
            // Reverses ln in place when needed, and afterwards ln's Segment objects are shared by
            // both chains.
            if (this.Bp .Equals( ln.Bp))
            {
                if (this.Ep .Equals( ln.Ep))
                {
                    // Both are single segments over the same two points: the method returns true
                    // and leaves this chain unchanged.
                    if ((ln.Sens.Count == 1) && (this.Sens.Count == 1))
                    {
                        return true;
                    }
                    //反対向きになっていて、両者が1つならつなげない
                    ln.Reverse();
                    Sens.AddRange(ln.Sens);
                    this.Ep = ln.Ep;
                    this.CloseSen = true;
                    return true;
                }
                //始点と始点
                ln.Reverse();
                Sens.InsertRange(0, ln.Sens);
                this.Bp = ln.Bp;
            }
            else if (this.Bp .Equals( ln.Ep))
            {
                // ln already runs from this.Ep to this.Bp, so appending it unchanged closes the
                // chain.
                if (this.Ep .Equals( ln.Bp))
                {
                    //両者の長さが1だと、つながってはいけない
                    if ((ln.Sens.Count == 1) && (this.Sens.Count == 1))
                    {
                        return true;
                    }
                    //反対向きになっていて、両者の長さが1だと、つながらないのをチェック
                    Sens.AddRange(ln.Sens);
                    this.Ep = ln.Ep;
                    this.CloseSen = true;
                    return true;
                }
                Sens.InsertRange(0, ln.Sens);
                this.Bp = ln.Bp;
            }
            else if (this.Ep .Equals( ln.Bp))
            {
                Sens.AddRange(ln.Sens);
                this.Ep = ln.Ep;
            }
            else if (this.Ep .Equals( ln.Ep))
            {
                ln.Reverse();
                Sens.AddRange(ln.Sens);
                this.Ep = ln.Ep;
            }
            else
            {
                return false;
            }

            return true;
        }
		

		public System.Collections.Generic.List<PointD> Points
		{
			set
			{
				// n points give n-1 segments between neighbours: P0, P1, P2 give P0-P1 and P1-P2.
				// One point gives no segments, with Bp and Ep both at that point.
				System.Collections.Generic.List<Segment> tmpSN = new System.Collections.Generic.List<Segment>(value.Count - 1);
				for (int i = 0; i <= value.Count - 2; i++)
				{
					tmpSN.Add(new Segment(value[i], value[i + 1]));
				}
				this.Bp = value[0];
				this.Ep = value[value.Count - 1];
				this.Sens = tmpSN;
			}

			get
			{
				// Rebuilds the vertices from Bp plus each segment's Ep, giving Sens.Count + 1
				// points.
				System.Collections.Generic.List<PointD> alistP = new System.Collections.Generic.List<PointD>(this.Sens.Count + 1);
                alistP.Add(Bp);
				for (int i = 0; i < Sens.Count; i++)
				{
					alistP.Add(Sens[i].Ep);
				}
				return alistP;
			}
		}

		public void Reverse()
		{
			PointD swBp = this.Bp;
			this.Bp = this.Ep;
			this.Ep = swBp;
			Sens.Reverse();
            // The method group resolves to the non-ref Swap. It flips each segment in place
            // because Segment is a class.
            Sens.ForEach(Swap);
		}


		/// <summary>
		/// Writes the attributes, the "pl" marker, one line per segment and a closing "#".
		/// </summary>
		public void cwrite()
		{
			Console.WriteLine( "lc{0}", Lc);
			Console.WriteLine( "lt{0}", Lt);
			Console.WriteLine( "lw{0}", Lw);
			Console.WriteLine( "ly{0}", Convert.ToString(Ly));
			Console.WriteLine( "pl");
			foreach (Segment item in Sens)
			{
				item.cwrite();
			}
			Console.WriteLine( "#");
		}

        public static void Swap(ref Segment senB)
        {
            double swX1 = senB.x1;
            double swY1 = senB.y1;
            senB.x1 = senB.x2;
            senB.y1 = senB.y2;
            senB.x2 = swX1;
            senB.y2 = swY1;
        }

        public static void Swap(Segment senB)
        {
            double swX1 = senB.x1;
            double swY1 = senB.y1;
            senB.x1 = senB.x2;
            senB.y1 = senB.y2;
            senB.x2 = swX1;
            senB.y2 = swY1;
        }

    }

}
