/*
 * Holds a closed polygon as an ordered vertex list and provides geometry tests on it (point on
 * edge, even-odd containment, winding, orientation, segment crossing), plus two ways of filling it
 * with drawn triangles and quadrilaterals. The vertex count henN is kept beside Pn and drives the
 * wrap-around in NextP and PreviousIndex, and the methods that insert or remove single points
 * adjust it. cwrite fills by clipping: SetNaikaku fills ia and vn with the angle at each vertex,
 * then OnePeaceDraw draws the triangle at the smallest convex angle and removes that vertex until
 * three or four remain. tubusi instead works on a 1-based layout rebuilt by reconstruct, choosing
 * vertices whose angle is nearest 60 degrees and whose triangle holds no other vertex. Intersect
 * replaces the points with crossings and mutually contained vertices of another region.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;

namespace DrawingFile
{
    class jwRegion
    {
        /// <summary>
        /// Empty region; points come later through AddPointD, AddRange or the Points setter, which
        /// keep henN in step.
        /// </summary>
        public jwRegion()
        {
            Pn = new List<PointD>();
            vn = new List<bool>();
            vr = new List<int>();
            ia = new List<double>();
            Pmax = new PointD();
            henN = 0;
        }
        /// <summary>
        /// Presizes the lists to N and sets henN to N before any point is stored, so Pn is empty
        /// while henN already reads N.
        /// </summary>
        public jwRegion(int N)
        {
            Pn = new List<PointD>(N);
            henN = N;
            vn = new List<bool>(N);
            vr = new List<int>(N);
            ia = new List<double>(N);
            Pmax = new PointD();
        }
        /// <summary>
        /// If the last point repeats the first it is removed from the caller's list itself before
        /// copying, so (A,B,C,D,A) becomes four vertices; an empty list fails at N[0].
        /// </summary>
        public jwRegion(List<PointD> N)
        {
            if (N[0].Equals(N[N.Count - 1])) N.RemoveAt(N.Count - 1);
            Pn = new List<PointD>();
            Pn.AddRange(N);
            henN = (N.Count);
            vn = new List<bool>(N.Count);
            vr = new List<int>(N.Count);
            ia = new List<double>(N.Count);
            Pmax = new PointD();
        }
        /// <summary>
        /// Converts float points to PointD; Array.Resize replaces only the local array reference,
        /// so the caller's array keeps its closing point.
        /// </summary>
        public jwRegion(PointF[] NN)
        {
            Pn = new List<PointD>();
            if (NN[0].Equals(NN[NN.Length - 1])) Array.Resize(ref NN, NN.Length - 1);
                //最後のポイント（重複）を削除
            
            for (int i = 0; i < NN.Length; i++)
            {
                Pn.Add(new PointD(NN[i].X,NN[i].Y));
            }
            henN = NN.Length;
            vn = new List<bool>(NN.Length);
            vr = new List<int>(NN.Length);
            ia = new List<double>(NN.Length);
            Pmax = new PointD();
           

        }
        /// <summary>
        /// Takes the shape's points and color; henN is fixed at 4, so PointsD is expected to hold
        /// four points.
        /// </summary>
        public jwRegion(Quadrilateral Sl4)
        {
            henN = 4;
            Pn = new List<PointD>(Sl4.PointsD);
            vn = new List<bool>(4);
            vr = new List<int>(4);
            ia = new List<double>(4);
            Pmax = new PointD();
            rgb = Sl4.Rgb;
        }
        /// <summary>
        /// Takes the shape's points and color; henN is fixed at 3, so PointsD is expected to hold
        /// three points.
        /// </summary>
        public jwRegion(ShapeBase Sl3)
        {
            henN = 3;
            Pn = new List<PointD>(Sl3.PointsD);
            vn = new List<bool>(3);
            vr = new List<int>(3);
            ia = new List<double>(3);
            Pmax = new PointD();
            rgb = Sl3.Rgb;
        }

        /// <summary>
        /// Inserts Ps before the vertex at senIndex, on the edge that ends there; a point found on
        /// edge j by isPointOnSegment belongs at index j+1. vn, vr and ia are left as they are.
        /// </summary>
        public bool InsertPoint(PointD Ps ,int senIndex){
            Pn.Insert(senIndex ,Ps);
            henN++;
            return true;
        }
        /// <summary>
        /// Returns the index j of the first edge from Pn[j] to Pn[NextP(j)] containing Ps, or -1.
        /// The ends are ordered by X first; Ps must lie in the edge's X and Y ranges and the cross
        /// product of (Ps−P1) and (P2−P1) must be under 0.00001 in magnitude.
        /// </summary>
        public int isPointOnSegment(PointD Ps)
        {
            double T;
            bool Condition;
            int ID = -1;
            PointD P1, P2;
            for (int j = 0; j < Pn.Count; j++)
            {
                P1 = Pn[j];
                P2 = Pn[NextP(j)];
                if (P1.X > P2.X)
                {
                    T = P1.X;
                    P1.X = P2.X;
                    P2.X = T;
                    T = P1.Y;
                    P1.Y = P2.Y;
                    P2.Y = T;
                }
                // Example: edge (0,0)-(4,2) and Ps (2,1) pass both range checks and
                // (1−0)(4−0)−(2−0)(2−0) = 0, so the edge matches.
                Condition =
                P1.X <= Ps.X && Ps.X <= P2.X && // X-range check
                (P1.Y <= P2.Y && P1.Y <= Ps.Y && Ps.Y <= P2.Y ||
                P1.Y >  P2.Y && P2.Y <= Ps.Y && Ps.Y <= P1.Y) && // Y-range check
                Math.Abs((Ps.Y - P1.Y) * (P2.X - P1.X) -
                (P2.Y - P1.Y) * (Ps.X - P1.X)) < 0.00001;
                if (Condition) 
                {
                    ID = j;
                    break;
                }
            }
            return ID;
        }
        public void Reverse()
        {
            Pn.Reverse();
        }
        /// <summary>
        /// Only the capacity of the side lists grows; their entries are filled later by SetNaikaku
        /// or tubusi.
        /// </summary>
        public void AddPointD(PointD P1){
            Pn.Add(P1);
            vn.Capacity ++;
            vr.Capacity ++;
            ia.Capacity ++;
            henN ++;

        }
        public void AddRange(List<PointD> Pss)
        {
            foreach (PointD P in Pss)
            {
                Pn.Add(P);
                vn.Capacity++;
                vr.Capacity++;
                ia.Capacity++;
                henN++;
            }
        }
        public void Dispose(){
            Pn.Clear();
        }
        /// <summary>
        /// The index is taken before removal so the flags at the same position can be dropped too;
        /// only the first equal point is removed.
        /// </summary>
        public bool Remove(PointD P1)
        {
            int k = Pn.IndexOf(P1 );
            bool isRemoved=Pn.Remove(P1 );
            if (isRemoved == true)
            {
                henN--;
                if (k < vn.Count) vn.RemoveAt(k);
                if (k < vr.Count) vr.RemoveAt(k);
            }
            return isRemoved ;
        }
        /// <summary>
        /// Builds shifted PointD values in a new list and then replaces Pn with it.
        /// </summary>
        public void Move(double DX,double DY)
        {
            List<PointD> NewPn = new List<PointD>();

            for (int i = 0; i < Pn.Count; i++)
            {
                NewPn.Add(new PointD(Pn[i].X + DX, Pn[i].Y + DY));
            }
            Pn = NewPn;
        }
        /// <summary>
        /// Collects each point where an edge of this region (from Pn[p] back to its previous
        /// vertex) meets an edge of Kn (from q to its next vertex). Because KOTEN accepts segment
        /// ends, a crossing at a shared vertex can be added more than once.
        /// </summary>
        public System.Collections.Generic.List<PointD> GetCrossPoints(jwRegion Kn) 
        {
            int K;
            PointD P;
            
            List<PointD> cp = new List<PointD>();
            
            #region checkCommonLine
            
            for (int p = 0; p < Pn.Count; p++)
            {
                for (int q = 0; q < Kn.Pn.Count; q++)
                {
                    K = KOTEN(Pn[p], Pn[PreviousIndex(p)],  
                        Kn.Pn[q], Kn.Pn[Kn.NextP(q)] , out P);
                    if (K == 1)
                    {
                        cp.Add(P);
                    }
                }
            }
            #endregion 
            return cp;
        }

        /// <summary>
        /// Removes the vertex with its entries in vn and ia, so both lists must already hold henN
        /// entries, as SetNaikaku leaves them; henN drops so NextP and PreviousIndex wrap on the
        /// new size.
        /// </summary>
        public void RemoveAt(int _index)
        {
            Pn.RemoveAt(_index);
            vn.RemoveAt(_index);
            ia.RemoveAt(_index);
            henN --;
        }

        public List<PointD> Points
        {
            get { return Pn; }
            set 
            {
                // 一致している場合、最後尾の削除
                if (value[0].Equals(value[value.Count - 1])) value.RemoveAt(value.Count - 1);
                // The setter drops a repeated closing point from the given list itself, copies the
                // rest and resets henN; the getter returns the live list.
                Pn =new List<PointD>(value) ;
                henN = Pn.Count;
            }
        }

        /// <summary>
        /// Fills the region piece by piece: OnePeaceDraw draws one piece per call and returns false
        /// once the rest is drawn whole or fewer than three vertices remain.
        /// </summary>
        public void cwrite(int rbg)
        {
            bool Good = true;
            
            PenColor lc = new PenColor(10, rbg);
            lc.Alfa = 255;
            lc.cwrite();
           
            do
            {
                Good = OnePeaceDraw();
            } while (Good == true);
            
        }
        /// <summary>
        /// Draws only the outline, one Segment per edge, the last joining back to the first through
        /// NextP.
        /// </summary>
        public void EddgeCwrite(int Lc)
        {
            PenColor lc = new PenColor(Lc);
            lc.cwrite();
            jwRensen Rens = new jwRensen();

            //単純にロジックのため、包絡線を引いている。
            for (int i = 0; i < Pn.Count; i++)
            {
                Segment sen = new Segment(Pn[i], Pn[NextP(i)]);
                sen.cwrite();
            }
        }
        /// <summary>
        /// Draws one piece and shrinks the region. With three or four vertices the whole remainder
        /// is drawn as one shape and the lists cleared, ending the loop in cwrite. Otherwise the
        /// vertex with the smallest angle below π is cut off as a triangle with its neighbours and
        /// removed, so a pentagon becomes one triangle and then a quadrilateral.
        /// </summary>
        private bool OnePeaceDraw()
        {
            int hp_i = 0;
            ShapeBase sl3;
            Quadrilateral sl4;
            //nai_kaku求める
            if (henN < 3) return false;

            #region 問題なければ自動作図

            #region 三角形　描画
            if (henN == 3)
            {
                sl3 = new ShapeBase(Pn[0], Pn[1], Pn[2]);
                sl3.cwrite();
                Pn.Clear();
                vn.Clear();
                vr.Clear();
                return false;
            }
            #endregion
            #region 四角形　描画
            if (henN == 4)
            {
                sl4 = new Quadrilateral(Pn[0], Pn[1], Pn[2], Pn[3]);
                sl4.cwrite();
                Pn.Clear();
                vn.Clear();
                vr.Clear();
                return false;
            }
            #endregion
            #endregion

            #region 内角算出
            SetNaikaku();
            #endregion

            #region 最小の内角を求め、その点を始点に三角描画
            // Starting at π lets only angles strictly below π be chosen; if none is, hp_i stays 0.
            double kosuu = Math.PI;

            foreach (double ds in ia)
            {
                if (kosuu > ds)
                {
                    kosuu = ds;
                    // IndexOf gives the first vertex with that exact angle, so among equal angles
                    // the earliest wins.
                    hp_i = ia.IndexOf(ds);
                }
            }
            //jwPoly.jwPoly3点にて三角形描いて消す
            try
            {
                sl3 = new ShapeBase(Pn[PreviousIndex(hp_i)], Pn[hp_i], Pn[NextP(hp_i)]);
                sl3.cwrite();
            }
            catch (ArgumentOutOfRangeException e)
            {
                // The error is shown to the user and the vertex is still removed below, so the
                // region keeps shrinking.
                MessageBox.Show(e.ToString());
            }
            RemoveAt(hp_i);
            return true;
            #endregion
        }
        /// <summary>
        /// Replaces this region's points with a rough common area with Kn: each edge crossing, Kn's
        /// next vertex and the one after when they lie strictly inside this region, and each own
        /// vertex strictly inside Kn. Points stay in collection order, not sorted around the area,
        /// and ia and vn are not recomputed. Returns true when more than two points remain.
        /// </summary>
        public bool Intersect(jwRegion Kn)
        {
            int K;
            PointD P;
            List<PointD> cp = new List<PointD>();
            //複合領域を求める
            //あらゆる座標を見るので始めからPnで見ても問題はない。

            #region checkCommonRegion
            for (int p = 0; p < Pn.Count; p++)
            {
                for (int q = 0; q < Kn.Pn.Count; q++)
                {
                    K = KOTEN(Pn[p], Pn[PreviousIndex(p)], Kn.Pn[q], Kn.Pn[Kn.NextP(q)], out P);
                    if (K == 1)
                    {
                        cp.Add(P);
                        if (insidePolygon(Kn.Pn[Kn.NextP(q)], false))
                        {
                            cp.Add(Kn.Pn[Kn.NextP(q)]);
                            if (insidePolygon(Kn.Pn[Kn.NextP(Kn.NextP(q))], false))
                                cp.Add(Kn.Pn[Kn.NextP(Kn.NextP(q))]);
                        }
                    }
                }
                if (Kn.insidePolygon(Pn[p], false))
                {
                    cp.Add(Pn[p]);
                }
            }

            Pn.Clear();
            Pn = cp;
            henN = cp.Count;
            bool answer = false; 
            if (henN > 2) answer =true;
            return answer;
            #endregion

        }
        /// <summary>
        /// Winding test: sums the angle turned from each previous vertex to the current one as seen
        /// from PP, each step brought into [0, 2π). The result is true when the total is within
        /// 0.001 of one full turn.
        /// </summary>
        public bool heigouCheck(PointD PP)
        {
            bool B = false;
            double K = 0; double S = 0;
            for (int i = 0; i < Pn.Count; i++)
            {
                K = ComputeAngle(PP, Pn[i]) - ComputeAngle(PP, Pn[PreviousIndex(i)]);
                if (K < 0)
                    K = K + 2 * Math.PI ;
                S = S + K;
            }
            if (Math.Abs(S - 2 * Math.PI) < 0.001) B = true;
            return B;
        }
        /// <summary>
        /// Even-odd containment. A point on any edge returns JUST_ON at once, so the caller decides
        /// whether the boundary counts. Otherwise a ray toward +X flips inP at each edge it
        /// crosses; the half-open Y test counts a vertex shared by two edges only once.
        /// </summary>
        public bool insidePolygon(PointD PP, bool JUST_ON)
        {
            int i, j;
            bool inP;
            double Y1;
            if (Pn.Count < 1)
                return false;
            // A one-point region contains only that exact point.
            if (Pn.Count == 1) 
                return PP.X == Pn[0].X && PP.Y == Pn[0].Y;
            //JUST_ON...辺上の点はpolyに含めて判断したいときはtrue,含めない場合はfalse	
            j = Pn.Count - 1;
            for (i = 0; i < Pn.Count; j = i++)
            {
                // Horizontal edge: PP has the edge's Y and lies between its ends.
                if (Pn[i].Y == Pn[j].Y && PP.Y == Pn[i].Y && (Pn[i].X <= PP.X && PP.X <= Pn[j].X
                    || Pn[j].X <= PP.X && PP.X <= Pn[i].X)) return JUST_ON;
                // Sloped edge: the edge's X at PP.Y is interpolated and must equal PP.X exactly,
                // with no tolerance.
                if (Pn[i].Y != Pn[j].Y && (Pn[i].Y <= PP.Y && PP.Y <= Pn[j].Y || Pn[j].Y <= PP.Y && PP.Y <= Pn[i].Y)
                   && PP.X == (Pn[j].X - Pn[i].X) * (PP.Y - Pn[i].Y) / (Pn[j].Y - Pn[i].Y) + Pn[i].X) return JUST_ON;
            }
            inP = false;
            Y1 = PP.Y;
            for (i = 0, j = Pn.Count - 1; i < Pn.Count; j = i++)
            {
                // Example: square (0,0),(4,0),(4,4),(0,4) and PP (1,2): only the edges at X=0 and
                // X=4 span Y=2, only X=4 lies right of 1, so inP flips once and the point is
                // inside.
                if ((Pn[i].Y <= PP.Y && PP.Y < Pn[j].Y || Pn[j].Y <= PP.Y && PP.Y < Pn[i].Y)
                    && PP.X < (Pn[j].X - Pn[i].X) * (Y1 - Pn[i].Y) / (Pn[j].Y - Pn[i].Y) + Pn[i].X)
                    inP = !inP;
            }
            return inP;
        }
        /// <summary>
        /// Runs the on-edge and even-odd tests of insidePolygon on both ends of P1–P2 against PA,
        /// counting the boundary as inside, and returns true only if both ends pass; points between
        /// the ends are not tested against PA's edges.
        /// </summary>
        public bool segmentInsidePolygon(PointD P1, PointD P2, jwRegion PA)
        {
            int i, j, k;
            bool[] inP = new bool[2];
            double[] X = new double[2], Y = new double[2];
            double Y1;
            if (PA.Points.Count < 1)
                return false;
            if (PA.Points.Count == 1)
            {
                return P1.X == P2.X && P1.X == PA.Pn[0].X && P1.Y == P2.Y && P1.Y == PA.Pn[0].Y;
            }
            X[0] = P1.X;
            X[1] = P2.X;
            Y[0] = P1.Y;
            Y[1] = P2.Y;
            for (k = 0; k < 2; k++)
            {
                inP[k] = false;
                j = PA.Points.Count - 1;
                for (i = 0; i < PA.Points.Count; j = i++)
                {
                    if (PA.Pn[i].Y == PA.Pn[j].Y && Y[k] == PA.Pn[i].Y && (PA.Pn[i].X <= X[k] && X[k] <= PA.Pn[j].X
                        || PA.Pn[j].X <= X[k] && X[k] <= PA.Pn[i].X))
                    {
                        inP[k] = true;
                        break;
                    }
                    if (PA.Pn[i].Y != PA.Pn[j].Y && (PA.Pn[i].Y <= Y[k] && Y[k] <= PA.Pn[j].Y || PA.Pn[j].Y <= Y[k] && Y[k] <= PA.Pn[i].Y)
                       && X[k] == (PA.Pn[j].X - PA.Pn[i].X) * (Y[k] - PA.Pn[i].Y) / (PA.Pn[j].Y - PA.Pn[i].Y) + PA.Pn[i].X)
                    {
                        inP[k] = true;
                        break;
                    }
                }
                // An end already found on an edge skips the ray test.
                if (inP[k]) continue;
                Y1 = Y[k];
                for (i = 0, j = PA.Points.Count - 1; i < PA.Points.Count; j = i++)
                {
                    if ((PA.Pn[i].Y <= Y[k] && Y[k] < PA.Pn[j].Y || PA.Pn[j].Y <= Y[k] && Y[k] < PA.Pn[i].Y)
                        && X[k] < (PA.Pn[j].X - PA.Pn[i].X) * (Y1 - PA.Pn[i].Y) / (PA.Pn[j].Y - PA.Pn[i].Y) + PA.Pn[i].X)
                        inP[k] = !inP[k];
                }
            }

            return inP[0] && inP[1];
        }
        /// <summary>
        /// One line per consecutive pair; CloseFigure joins the last point back to the first, so
        /// the loop adds no closing edge.
        /// </summary>
        public GraphicsPath getPath()
        {
            GraphicsPath path = new System.Drawing.Drawing2D.GraphicsPath();
                path.StartFigure();
                for (int j = 0; j < Pn.Count-1; j++)
                {
                    path.AddLine(Pn[j].PF, Pn[j+1].PF);
                }
                path.CloseFigure();
                return path;
            
        }
        /// <summary>
        /// Alternative fill on a 1-based vertex layout. The side lists are padded with one entry
        /// per vertex; each pass compacts the surviving vertices with reconstruct, recomputes
        /// angles, then either draws the last four as a quadrilateral when all four angles are
        /// below π or cuts one triangle chosen by acute_angle. It stops when no triangle is found
        /// or three or fewer vertices remain.
        /// </summary>
        public void tubusi()
        {
            int i, k, henhen;
            var hp = new List<int>(1);
            double fi = Math.PI;

            // hp holds a single vertex count, so the outer loop runs once.
            hp.Add(Pn.Count);

            for (i = 0; i < hp.Count; i++)
            {
                henhen = hp[i];
                if (henhen < 3) continue;
                for (k = 0; k < henhen; k++)
                {
                    ia.Add(0.0);
                    vr.Add(0);
                    vn.Add(false);
                }
                while (henhen >= 3)
                {
                    // reconstruct returns how many vertices are still unmarked in vr, which
                    // becomes the working count.
                    henhen = reconstruct(i, henhen);
                    SetNaikaku();

                    if (henhen == 4)
                    {
                        if (ia[1] < fi && ia[2] < fi && ia[3] < fi && ia[4] < fi)
                        {
                            henhen = auto_square(henhen);
                            break;
                        }
                    }
                    // auto_triangle returns 0 when acute_angle found no usable vertex.
                    if (auto_triangle(henhen) == 0)
                    {
                        break;
                    }
                    if (henhen <= 3) break;

                }
            }
        }

        /// <summary>
        /// Orientation by the trapezoid formula: S sums (X1−X2)(Y1+Y2) over edges, with Y measured
        /// from the last point's Y, which leaves the sum unchanged. (0,0),(1,0),(1,1),(0,1) give S
        /// = 2 and false; the same points reversed give S = −2 and true.
        /// </summary>
        public bool RoundRight()
        {
            double S = 0, X1 = 0, Y1 = 0;

            X1 = Pn[Pn.Count - 1].X;
            double Y0 = Pn[Pn.Count - 1].Y;
            for (int i = 0; i < Pn.Count; i++)
            {
                double X2 = Pn[i].X, Y2 = Pn[i].Y - Y0;
                S = S + (X1 - X2) * (Y1 + Y2);
                X1 = X2;
                Y1 = Y2;
            }
            if (S > 0) return false;//右回りではない
            return true;
        }
        /// <summary>
        /// Compacts vertices with vr[k] == 0 from positions 1..hp into 1..n, clearing their angle
        /// and flags, then writes wrap-around copies at 0 and n+1 so ac−1 and ac+1 need no modulo.
        /// Example: hp 5 with vr[3] = 1 keeps old 1,2,4,5 as 1..4, copies old 5 to 0 and old 1 to
        /// 5, and returns 4. Pn must reach index n+1 and vr index hp.
        /// </summary>
        public int reconstruct(int i, int hp)
        {
            int n = 0;  //主にポインタ用	reconstruct
            int k;
            for (k = 1; k <= hp; k++)
            {
                if (vr[k] != 0) continue;
                n++;
                Pn[n] = Pn[k];
                ia[n] = 0.0;
                vr[n] = 0;
                vn[n] = false;
            }
            Pn[0] = Pn[n];
            Pn[n + 1] = Pn[1];
            return n;
        }
        /// <summary>
        /// Draws the triangle at the vertex chosen by acute_angle with its neighbours in the
        /// 1-based layout; returns that index, or 0 when none qualifies.
        /// </summary>
        public int auto_triangle(int hp)
        {
            ShapeBase Sl3;
            int ac;

            ac = acute_angle();
            if (ac == 0)
                return 0;

            Sl3 = new ShapeBase(Pn[ac - 1], Pn[ac], Pn[ac + 1]);
            Sl3.cwrite();

            return ac;
        }
        /// <summary>
        /// Draws positions 1 to 4 as one quadrilateral and returns hp − 1.
        /// </summary>
        public int auto_square(int hp)
        {
            Quadrilateral Sl4;

            Sl4 = new Quadrilateral(Pn[1], Pn[2], Pn[3], Pn[4]);
            Sl4.cwrite();

            return hp - 1;
        }
        /// <summary>
        /// Picks the unrejected vertex among 1..henN whose angle is closest to π/3; a later index
        /// wins ties because it is compared after Min. If naigai finds no other vertex in its
        /// triangle, the vertex is marked in vr and returned; otherwise it is rejected in vn and
        /// the search repeats, giving up with 0 after henN tries.
        /// </summary>
        public int acute_angle()
        {
            int i, hp_i = 0, end = 0, henhen = 0;
            double kosuu = 0;
            double P60 = Math.PI / 3;

            do
            {
                henhen++;
                if (henhen > henN) return 0;
                kosuu = Math.PI;
                for (i = 1; i <= henN; i++)
                {
                    if (!vn[i])
                    {
                        kosuu = Min(Math.Abs(ia[i] - P60), kosuu);
                        if (kosuu == Math.Abs(ia[i] - P60)) hp_i = i;
                    }
                }
                if (naigai(hp_i) == 1)
                {
                    vr[hp_i] = 1;
                    end = 1;
                }
                else
                {
                    vn[hp_i] = true;
                }
            } while (end == 0);

            return hp_i;
        }
        /// <summary>
        /// Tests whether the triangle at ac contains another vertex. For each vertex outside
        /// ac−1..ac+1, the segment from it to Pmax is crossed against the three triangle edges; an
        /// odd count means it lies inside, so ac is rejected in vn and 0 returned. A three-vertex
        /// region returns 1 at once.
        /// </summary>
        public int naigai(int ac)
        {
            PointD S;
            int i;
            int kotenS;
            if (henN == 3) return 1;

            for (i = 1; i <= henN; i++)
            {
                kotenS = 0;
                if (i < ac - 1 || i > ac + 1)
                {
                    kotenS = kotenS + KOTEN(Pn[ac - 1], Pn[ac], Pn[i], Pmax, out S);
                    kotenS = kotenS + KOTEN(Pn[ac], Pn[ac + 1], Pn[i], Pmax, out S);
                    kotenS = kotenS + KOTEN(Pn[ac + 1], Pn[ac - 1], Pn[i], Pmax, out S);
                    if (kotenS % 2 == 1)
                    {
                        vn[ac] = true;
                        return 0;	//内部領域
                    }
                }
            }
            return 1;	//外部領域
        }
        /// <summary>
        /// Grows Pmax to the largest absolute X and Y of the segment's ends; the parameter hides
        /// the field of the same name, so these lines write to the argument. An end within distance
        /// 1 of the origin triggers the swaps below.
        /// </summary>
        public void line_swap(Segment line, PointD Pmax)
        {
            Pmax.X = Max(Max(Math.Abs(line.x1), Math.Abs(line.x2)), Pmax.X);
            Pmax.Y = Max(Max(Math.Abs(line.y1), Math.Abs(line.y2)), Pmax.Y);
            double D1 = 1.0;
            double xx = 0, yy = 0;

            if (Dis(xx, yy, line.x2, line.y2) < D1)
            {
                SwapEndpoints(ref line);
            }
            if (Dis(xx, yy, line.x1, line.y1) < D1)
            {
                SwapSegments(ref line, ref line);
            }
        }
        /// <summary>
        /// Fills ia with the angle at each vertex between the directions to its previous and next
        /// neighbours, in [0, 2π), and vn with whether it is at least π. If the first pass sums
        /// above (henN−2)π, the interior sum of a simple polygon, those were exterior angles and
        /// the other sense is computed. Example: a square first giving 3π/2 per corner sums 6π &gt;
        /// 2π, so the second pass gives π/2 each.
        /// </summary>
        public void SetNaikaku()
        {
            ia.Clear();
            vn.Clear();


            int P120 = 0, P60 = 0, i;
            double pi = Math.PI;
            double dX1, dX2;
            double kosuu = 0;

            #region 内角取得
            for (i = 0; i < henN; i++)
            {
                dX1 = ComputeAngle(Pn[i].Y, Pn[i].X, Pn[PreviousIndex(i)].Y, Pn[PreviousIndex(i)].X);
                dX2 = ComputeAngle(Pn[i].Y, Pn[i].X, Pn[NextP(i)].Y, Pn[NextP(i)].X);
                ia.Add(dX2 - dX1);
                if (ia[i] < 0) { ia[i] = ia[i] + 2 * pi; }
                if (ia[i] < pi) P120++; else P60++;
                kosuu = kosuu + ia[i]; //さいしょは内部領域っぽいの選ぶから
            }

            if (kosuu > (henN - 2) * pi)
            {
                P120 = 0; P60 = 0;
                kosuu = 0;
                for (i = 0; i < henN; i++)
                {
                    dX1 = ComputeAngle(Pn[i].Y, Pn[i].X, Pn[PreviousIndex(i)].Y, Pn[PreviousIndex(i)].X);
                    dX2 = ComputeAngle(Pn[i].Y, Pn[i].X, Pn[NextP(i)].Y, Pn[NextP(i)].X);
                    ia[i] = dX1 - dX2;
                    if (ia[i] < 0) { ia[i] = ia[i] + 2 * pi; }
                    if (ia[i] < pi) P120++; else P60++;
                    kosuu = kosuu + ia[i];
                }
            }

            // vn marks vertices with angles of π or more so acute_angle skips them; the Debug line
            // traces each vertex and its angle.
            for (int l = 0; l < henN; l++)
            {
                if (ia[l] >= pi) vn.Add(true); else vn.Add(false);
                Debug.WriteLine(Pn[l].X + " "  + Pn[l].Y + " " + ia[l]);
            }
            #endregion
        }

        //////////////////////////////////
        //↓汎用
        //////////////////////////////////
        public static double ComputeAngle(double x1, double y1, double x2, double y2)
        {
            // Direction from (x1,y1) to (x2,y2) in radians within [0, 2π); a zero vector gives 0.
            // Atan2 yields (−π, π], so negative results get 2π added: (1,−1) gives −π/4, then
            // 7π/4. The axis cases set exact values.
            double P180, X, Y, W;

            P180 = Math.PI;
            X = x2 - x1;
            Y = y2 - y1;

            W = 0;
            if (X == 0 && Y == 0)
            {
                return W;
            }
            W = Math.Atan2(Y, X);

            if (X == 0 && Y > 0)
            {
                W = P180 / 2;
            }
            if (X == 0 && Y < 0)
            {
                W = P180 + P180 / 2;
            }
            if (X > 0 && Y == 0)
            {
                W = 0;
            }
            if (X < 0 && Y == 0)
            {
                W = P180;
            }
            if (X < 0 && Y < 0)
            {
                W = W + 2 * P180;
            }
            if (X > 0 && Y < 0)
            {
                W = W + 2 * P180;
            }

            return W;
        }
        /// <summary>
        /// Same direction computation taking two PointD values.
        /// </summary>
        public static double ComputeAngle(PointD P1, PointD P2)
        {
            double P180 = Math.PI;
            double X = P2.X - P1.X;
            double Y = P2.Y - P1.Y;

            double W = 0;
            if (X == 0 && Y == 0)
            {
                return W;
            }
            W = Math.Atan2(Y, X);

            if (X == 0 && Y > 0)
            {
                W = P180 / 2;
            }
            if (X == 0 && Y < 0)
            {
                W = P180 + P180 / 2;
            }
            if (X > 0 && Y == 0)
            {
                W = 0;
            }
            if (X < 0 && Y == 0)
            {
                W = P180;
            }
            if (X < 0 && Y < 0)
            {
                W = W + 2 * P180;
            }
            if (X > 0 && Y < 0)
            {
                W = W + 2 * P180;
            }

            return W;
        }
        /// <summary>
        /// Intersection of segment P1–P2 with segment P0–Pm. Equal segments in either direction
        /// return 1 with Pk = P0. Otherwise the lines are intersected from their slopes, fixing X
        /// for a vertical one; parallel sloped lines return 0. The result is 1 only when Pk lies
        /// inside both segments' bounding boxes, ends included; two vertical lines give Pk = P0,
        /// which must then fit P1–P2's box.
        /// </summary>
        static private int KOTEN(PointD P1, PointD P2, PointD P0, PointD Pm, out PointD Pk)
        {

            double a, b;
            Pk = new PointD();
            if (P1.X == P0.X && P1.Y == P0.Y && P2.X == Pm.X && P2.Y == Pm.Y) { Pk = P0; return 1; }
            if (P1.X == Pm.X && P1.Y == Pm.Y && P2.X == P0.X && P2.Y == P0.Y) { Pk = P0; return 1; }
            if (P1.X != P2.X && P0.X != Pm.X)
            {
                a = (P2.Y - P1.Y) / (P2.X - P1.X);
                b = (Pm.Y - P0.Y) / (Pm.X - P0.X);
                if (a == b)
                {
                    return 0;
                }
                // Example: slope 1 through (0,0) and slope −1 through (0,2) give X = (0 − 0 + 0 +
                // 2)/2 = 1 and Y = 1.
                Pk.X = (a * P1.X - P1.Y - b * P0.X + P0.Y) / (a - b);
                Pk.Y = a * (Pk.X - P1.X) + P1.Y;

            }
            else if (P1.X != P2.X && P0.X == Pm.X)
            {
                a = (P2.Y - P1.Y) / (P2.X - P1.X);
                Pk.X = P0.X;
                Pk.Y = a * (Pk.X - P1.X) + P1.Y;
            }
            else if (P1.X == P2.X && P0.X != Pm.X)
            {
                b = (Pm.Y - P0.Y) / (Pm.X - P0.X);
                Pk.X = P1.X;
                Pk.Y = b * (Pk.X - P0.X) + P0.Y;
            }
            else if (P1.X == P2.X && P0.X == Pm.X)
            {
                Pk.X = P0.X;
                Pk.Y = P0.Y;
            }
            if (Min(P1.X, P2.X) <= Pk.X && Max(P1.X, P2.X) >= Pk.X
                && Min(P1.Y, P2.Y) <= Pk.Y && Max(P1.Y, P2.Y) >= Pk.Y)
            {
                if (Min(P0.X, Pm.X) <= Pk.X && Max(P0.X, Pm.X) >= Pk.X
                    && Min(P0.Y, Pm.Y) <= Pk.Y && Max(P0.Y, Pm.Y) >= Pk.Y)
                {
                    //交点発見
                    return 1;
                }
            }
            // 交点なし
            return 0;
        }
        /// <summary>
        /// Reverses the segment by exchanging its two ends.
        /// </summary>
        public static void SwapEndpoints(ref Segment senB)
        {
            double T;
            T = senB.x1;
            senB.x1 = senB.x2;
            senB.x2 = T;
            T = senB.y1;
            senB.y1 = senB.y2;
            senB.y2 = T;
        }
        /// <summary>
        /// Exchanges the two segment variables.
        /// </summary>
        public static void SwapSegments(ref Segment senB, ref Segment senA)
        {
            Segment T = senA;
            senA = senB;
            senB = T;
        }
        /// <summary>
        /// Wraps on henN, not Pn.Count: with henN 5, NextP(4) is 0.
        /// </summary>
        public int NextP(int P)
        {
            int N = P + 1;
            if (P >= henN - 1) N = 0;
            return N;
        }
        /// <summary>
        /// Wraps on henN: PreviousIndex(0) is henN − 1.
        /// </summary>
        public int PreviousIndex(int P)
        {
            int N = P - 1;
            if (N < 0) N = henN - 1;
            return N;
        }
        private static double Len(double a, double b)
        {
            return Math.Sqrt(a * a + b * b);
        }
        private static double Dis(PointD P1, PointD P2)
        {
            return Math.Sqrt(Math.Pow((P1.X - P2.X), 2) + Math.Pow((P1.Y - P2.Y), 2));
        }
        private static double Dis(double a, double b, double c, double d)
        {
            return Math.Sqrt(Math.Pow((a - c), 2) + Math.Pow((b - d), 2));
        }
        private static double Min(double a, double b)
        {
            return Math.Min(a, b);
        }
        private static double Max(double a, double b)
        {
            return Math.Max(a, b);
        }

        //フィールド
        int henN;
        /// <summary>
        /// Vertices in order without a repeated closing point; henN above must match its count for
        /// the index wrap to hold.
        /// </summary>
        List<PointD > Pn;
        /// <summary>
        /// Per-vertex flag set by SetNaikaku for angles of π or more and by acute_angle or naigai
        /// for rejected vertices.
        /// </summary>
        List<bool> vn;
        /// <summary>
        /// Per-vertex mark; 1 means the vertex was cut off and reconstruct drops it.
        /// </summary>
        List<int> vr;
        /// <summary>
        /// Angle at each vertex in radians, filled by SetNaikaku.
        /// </summary>
        List<double> ia;
        /// <summary>
        /// Far end of the test segment in naigai.
        /// </summary>
        PointD Pmax;
        /// <summary>
        /// Color copied from the source shape.
        /// </summary>
        int rgb;
    } //クラス終了
}
