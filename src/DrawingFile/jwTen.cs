/*
 * A single point with double coordinates. It is parsed from "pt x y" lines by reTen, drawn as a
 * tiny square, and printed either as a full "pt" line or as a bare coordinate pair.
 */
namespace DrawingFile
{
    using System;
    using System.Text.RegularExpressions;


    /// <summary>
    /// 点を表します
    /// </summary>
    /// <remarks></remarks>
    public class jwTen
    {
        private double myx1, myy1;

        public jwTen(double strx, double stry)
        {
            myx1 = strx;
            myy1 = stry;
        }
        /// <summary>
        /// The string and Group overloads parse under the current culture and throw on non-numeric
        /// text.
        /// </summary>
        public jwTen(string strx, string stry)
        {
            myx1 = Convert.ToDouble(strx);
            myy1 = Convert.ToDouble(stry);
        }
        public jwTen(Group strx, Group stry)
        {
            myx1 = Convert.ToDouble(strx.ToString());
            myy1 = Convert.ToDouble(stry.ToString());
        }

        public double x
        {
            get { return myx1; }
            set { myx1 = value; }
        }

        public double y
        {
            get { return myy1; }
            set { myy1 = value; }
        }

        /// <summary>
        /// 描く
        /// </summary>
        public void draw(ref System.Drawing.Graphics grf, System.Drawing.Pen pn)
        {
            // Offsets by half a unit so the 1x1 square is centred on the point.
            grf.DrawRectangle(pn, (float)myx1 - 0.5f, (float)myy1 - 0.5f, 1f, 1f);
        }

        public static Regex reTen = new Regex("^pt (\\S+) (\\S+)$", RegexOptions.Compiled);	//pt,点

        public void cwrite()
        {
            Console.WriteLine("pt {0} {1}", myx1, myy1);
        }

        /// <summary>
        /// Prints the same values without the "pt" prefix, as a bare coordinate line.
        /// </summary>
        public void pllineWrite()
        {
            Console.WriteLine(" {0} {1}", myx1, myy1);
        }


    }
}
