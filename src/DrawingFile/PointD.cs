/*
 * Holds a 2-D coordinate as two doubles. It is a value type, so copies are independent, and the
 * inherited Equals compares X and Y exactly; join in jwRensen matches chain ends that way. PF
 * narrows both values to float for drawing.
 */
namespace DrawingFile
{
    /// <summary>
    /// X座標とY座標を表すクラス
    /// </summary>
    public struct PointD
    {
        private double x;
        private double y;

        public PointD(double myX, double myY)
        {
            this.x = myX;
            this.y = myY;
        }

        public PointD(float myX, float myY)
        {
            this.x = myX;
            this.y = myY;
        }

        public double X
        {
            get { return this.x; }
            set { this.x = value; }
        }

        public double Y
        {
            get { return this.y; }
            set { this.y = value; }
        }

        public System.Drawing.PointF PF
        {
            get
            {
                System.Drawing.PointF atPf = new System.Drawing.PointF();
                atPf.X = (float)x;
                atPf.Y = (float)y;
                return atPf;
            }
        }
    }
}
