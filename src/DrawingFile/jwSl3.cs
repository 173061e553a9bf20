/*
 * Models a filled triangle with three PointD corners, a Win32 colour value and an alpha. It is
 * parsed from "sl" lines, painted with a solid brush, printed back in the same "sl" form and
 * measured through a GraphicsPath.
 */
namespace DrawingFile
{
    using System;
    using System.Text.RegularExpressions;

    /// <summary>
    /// 3点で三角形を表す
    /// </summary>
    public class ShapeBase
    {
        /// <summary>
        /// PointsD returns this array itself, so changes made through it alter the shape.
        /// </summary>
        protected PointD[] P;
        protected int rgb;
        /// <summary>
        /// Defaults to 255, which is opaque. Color.FromArgb throws when the value is above 255.
        /// </summary>
        protected ushort alfa;

        public ShapeBase()
        {
            P = new PointD[3];
            alfa = 255;
        }

        public ShapeBase(PointD P1, PointD P2, PointD P3)
        {
            this.P = new PointD[] { P1, P2, P3 };
            alfa = 255;
        }

        /// <summary>
        /// Walks all groups, where group 0 is the whole line. Odd-numbered groups set X of the
        /// current corner, and even ones set Y and move to the next corner, so groups 1-6 fill P[0]
        /// to P[2]. Only group 0's parse failure is swallowed. More than six coordinate groups
        /// would index past the three-element array and throw.
        /// </summary>
        public ShapeBase(GroupCollection Gr)
        {
            this.P = new PointD[3];
            alfa = 255;
            short ooi = 0;	//奇数偶数判定
            short j = 0;	//カウント
            foreach (Group item in Gr)
            {
                try
                {
                    if (ooi % 2 == 1)
                    {
                        // P[j] is an array element, so setting X changes the stored struct, not a
                        // copy.
                        this.P[j].X = Convert.ToDouble(item.ToString());
                    }
                    else
                    {
                        this.P[j].Y = Convert.ToDouble(item.ToString());
                        j++;
                    }
                }
                catch
                {	/*0番目は行全体*/
                    if (ooi != 0) throw;
                }
                ooi++;
            }
        }

        public int Rgb
        {
            get { return this.rgb; }
            set { this.rgb = value; }
        }

        public System.Drawing.Color Color
        {
            get
            {
                // FromWin32 reads rgb as 0x00BBGGRR, so 0x0000FF is red. The alpha is applied
                // afterwards.
                System.Drawing.Color atC =
                    System.Drawing.ColorTranslator.FromWin32(rgb);

                atC = System.Drawing.Color.FromArgb(alfa, atC);
                return atC;
            }
        }

        public ushort Alfa
        {
            get { return this.alfa; }
            set { this.alfa = value; }
        }

        public double x1
        {
            get { return this.P[0].X; }
            set { this.P[0].X = value; }
        }

        public double y1
        {
            get { return this.P[0].Y; }
            set { this.P[0].Y = value; }
        }

        public double x2
        {
            get { return this.P[1].X; }
            set { this.P[1].X = value; }
        }

        public double y2
        {
            get { return this.P[1].Y; }
            set { this.P[1].Y = value; }
        }

        public double x3
        {
            get { return this.P[2].X; }
            set { this.P[2].X = value; }
        }

        public double y3
        {
            get { return this.P[2].Y; }
            set { this.P[2].Y = value; }
        }

        public System.Drawing.PointF[] PointsF
        {
            get
            {
                System.Drawing.PointF[] AtPf = new System.Drawing.PointF[3];
                for (short i = 0; i < 3; i++)
                {
                    AtPf[i].X = Convert.ToSingle(this.P[i].X);
                    AtPf[i].Y = Convert.ToSingle(this.P[i].Y);
                }
                return AtPf;
            }
        }

        public PointD[] PointsD
        {
            get { return this.P; }
        }

        /// <summary>
        /// Fills the triangle with a brush that is disposed right after drawing.
        /// </summary>
        public void Draw(ref System.Drawing.Graphics grf)
        {
            System.Drawing.SolidBrush sb = new System.Drawing.SolidBrush(this.Color);
            grf.FillPolygon(sb, this.PointsF);
            sb.Dispose();
        }

        public static Regex reSl3 = new Regex("^sl (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+)$", RegexOptions.Compiled);

        public void cwrite()
        {
            Console.WriteLine("sl {0} {1} {2} {3} {4} {5}",
                P[0].X, P[0].Y,
                P[1].X, P[1].Y,
                P[2].X, P[2].Y);
        }

        /// <summary>
        /// Gives the bounding box of the three corners, using a temporary GraphicsPath.
        /// </summary>
        public System.Drawing.RectangleF GetBound()
        {
            System.Drawing.Drawing2D.GraphicsPath aP =
                new System.Drawing.Drawing2D.GraphicsPath();

            aP.AddLines(this.PointsF);
            System.Drawing.RectangleF bound = aP.GetBounds();
            aP.Dispose();
            return bound;
        }

    }

}
