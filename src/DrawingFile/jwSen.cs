/*
 * A line segment stored as two end points. It is built from numbers, PointD values, jwTen points
 * or regex groups. It is drawn onto a Graphics and printed in the same " x1 y1 x2 y2" form that
 * reLine parses.
 */
namespace DrawingFile
{
    using System;
    using System.Text.RegularExpressions;

    public class Segment
    {
        private double myx1, myy1, myx2, myy2;

        public Segment()
        { }

        public Segment(jwTen ten1, jwTen ten2)
        {
            myx1 = ten1.x;
            myy1 = ten1.y;
            myx2 = ten2.x;
            myy2 = ten2.y;
        }

        public Segment(double d1, double d2, double d3, double d4)
        {
            myx1 = d1;
            myy1 = d2;
            myx2 = d3;
            myy2 = d4;
        }

        public Segment(PointD P1, PointD P2)
        {
            myx1 = P1.X;
            myy1 = P1.Y;
            myx2 = P2.X;
            myy2 = P2.Y;
        }

        public Segment(Group d1, Group d2, Group d3, Group d4)
        {
            myx1 = Convert.ToDouble(d1.ToString());
            myy1 = Convert.ToDouble(d2.ToString());
            myx2 = Convert.ToDouble(d3.ToString());
            myy2 = Convert.ToDouble(d4.ToString());
        }

        /// <summary>
        /// Returns a new PointD, so changing the returned value does not move the segment. To move
        /// it, assign Bp or Ep.
        /// </summary>
        public PointD Bp
        {
            get { return new PointD(myx1, myy1); }
            set
            {
                myx1 = value.X; myy1 = value.Y;
            }
        }

        public PointD Ep
        {
            get { return new PointD(myx2, myy2); }
            set
            {
                myx2 = value.X; myy2 = value.Y;
            }
        }

        public double x1
        {
            get { return myx1; }
            set { myx1 = value; }
        }

        public double y1
        {
            get { return myy1; }
            set { myy1 = value; }
        }

        public double x2
        {
            get { return myx2; }
            set { myx2 = value; }
        }

        public double y2
        {
            get { return myy2; }
            set { myy2 = value; }
        }

        /// <summary>
        /// 描く
        /// </summary>
        public void draw(ref System.Drawing.Graphics grf, System.Drawing.Pen pn)
        {
            // Coordinates are narrowed to float for GDI+.
            grf.DrawLine(pn, (float)myx1, (float)myy1, (float)myx2, (float)myy2);
        }

        /// <summary>
        /// Matches a line of one leading space followed by exactly four space-separated tokens.
        /// </summary>
        public static Regex reLine = new Regex("^ (\\S+) (\\S+) (\\S+) (\\S+)$", RegexOptions.Compiled);

        public void cwrite()
        {
            Console.WriteLine(" {0} {1} {2} {3}", myx1, myy1, myx2, myy2);
        }
    }
}
