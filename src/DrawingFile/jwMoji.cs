/*
 * Holds drawing items that are read from and written to a line-based text format: text labels,
 * bitmap references and circles. Each class has a static regex for one line type. Its constructors
 * take that regex's groups and convert the numbers. Its cwrite method prints the item back to
 * standard output in the same layout. TextLabel renders its string as a rotated, filled path.
 * BitmapItem keeps the label's origin and direction, loads an image, and converts drawing
 * coordinates in millimetres into pixel indices. EllipseItem draws a circle from a centre and a
 * radius.
 */
using System;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Drawing2D;

namespace DrawingFile {
	public class TextLabel {
		/// <summary>
		/// Groups 1 to 6 are the type code, four numeric fields and the text after the opening
		/// double quote. There is no closing quote, so the text runs to the end of the line.
		/// </summary>
		public static Regex LabelRegex = new Regex(@"^(c[hvsroptkz2]) (\S+) (\S+) (\S+) (\S+) \x22(.+)$",RegexOptions.Compiled);
		protected	string Mtype;
		protected double OriginX;
		protected double OriginY;
		protected double DeltaX;
		protected double DeltaY;
		private string strM;
		public TextLabel() {
		}
		public TextLabel(string Ptype, double d1, double d2, double d3, double d4 ,string str) {
			Mtype = Ptype;
			OriginX = d1;
			OriginY = d2;
			DeltaX = d3;
			DeltaY = d4;
			strM = str;
		}
		public TextLabel(Group Ptype,Group d1,Group d2,Group d3 ,Group d4 ,Group str) {
			Mtype = Ptype.ToString();
			OriginX = Convert.ToDouble(d1.ToString());
			OriginY = Convert.ToDouble(d2.ToString());
			DeltaX = Convert.ToDouble(d3.ToString());
			DeltaY = Convert.ToDouble(d4.ToString());
			strM = str.ToString();
		}
		/// <summary>
		/// Leaves the text null. BitmapItem uses this form and keeps its file reference in its own
		/// fields.
		/// </summary>
		public TextLabel(Group Ptype, Group d1, Group d2, Group d3, Group d4) {
			Mtype = Ptype.ToString();
			OriginX = Convert.ToDouble(d1.ToString());
			OriginY = Convert.ToDouble(d2.ToString());
			DeltaX = Convert.ToDouble(d3.ToString());
			DeltaY = Convert.ToDouble(d4.ToString());
		}
		public string chType {
			get {
				return Mtype;
			}
			set {
				Mtype =  value;
			}
		}
		public double X1 {
			get {
				return OriginX;
			}
			set {
				OriginX =  value;
			}
		}
		public double Y1 {
			get {
				return OriginY;
			}
			set {
				OriginY =  value;
			}
		}
		public double DX {
			get {
				return DeltaX;
			}
			set {
				DeltaX =  value;
			}
		}
		public double DY {
			get {
				return DeltaY;
			}
			set {
				DeltaY =  value;
			}
		}
		public string Text {
			get {
				return strM ;
			}
			set {
				strM =  value;
			}
		}
		/// <summary>
		/// Prints in the layout that LabelRegex reads back: an opening quote and no closing one.
		/// </summary>
		public void cwrite() {
			Console.WriteLine("{0} {1} {2} {3} {4} \"{5}" , Mtype , X1 , Y1 , DX , DY , strM );
		}
		public void Draw(ref Graphics Gr ,CharSpec cn ,jwFont fn ,Pen pn ) {
			//文字列の描画
			GraphicsPath Path = new GraphicsPath();
			// The bold and italic flags combine into one style, which is cast to int for
			// AddString.
			FontStyle fs = FontStyle.Regular;
			if (fn.bold) fs |= FontStyle.Bold;
			if (fn.itaric) fs |= FontStyle.Italic;
			// cn.Height is the em size, and the text's top-left corner sits at (X1, Y1 - Height),
			// so its box spans Y1-Height to Y1.
			Path.AddString(strM,new FontFamily(fn.FONT),(int)fs ,cn.Height,new PointF((float)X1,(float)Y1-cn.Height),
				StringFormat.GenericDefault);  
			// The steps must run in this order: move (X1, Y1) to the origin, mirror vertically,
			// rotate by the direction angle of (DX, DY), then move back. This makes both the
			// mirror and the rotation pivot on (X1, Y1). For example, DX=0 and DY=1 give 90
			// degrees.
			Matrix rs = new Matrix() ;
			rs.Translate(-(float)X1,-(float)Y1);
			rs.Scale(1,-1,MatrixOrder.Append);
			rs.Rotate((float)(Math.Atan2(DY,DX)*180/Math.PI) ,MatrixOrder.Append);
			rs.Translate((float)X1,(float)Y1,MatrixOrder.Append);
			Path.Transform(rs);
			// Fills with the pen's colour only; the pen width is not used.
			SolidBrush sb = new SolidBrush(pn.Color);
			Gr.FillPath(sb,Path);
			sb.Dispose();
			rs.Dispose();
			Path.Dispose();
		}
	}
	/// <summary>
	/// Adds an image to TextLabel and maps drawing coordinates onto its pixel grid, measured from
	/// X1, Y1.
	/// </summary>
	public class BitmapItem : TextLabel {
		/// <summary>
		/// Group 2 is the directory without a trailing backslash, 3 the file name, 4 the extension,
		/// 5 the width in mm and 6 the optional height.
		/// </summary>
		public static Regex BitmapRegex = new Regex(@"^\^@BM((.*)?\\)?([^\\].*)\.(\D+?),([^,]+),?(\S+)?",RegexOptions.Compiled);
		private string path1 ,fname1 ,ext1;
		/// <summary>
		/// Width and height of the image in millimetres.
		/// </summary>
		private float byx1,byy1;
		private float dpi,sizeX,sizeY;
		private Bitmap bmp0;
		private int ix,iy;
		/// <summary>
		/// The bairitu values are pixels per mm, fixed at construction. The ofset values equal -X1
		/// or -Y1 times those, so a pixel index is (coordinate - origin) * pixels per mm.
		/// </summary>
		private float bairituX,bairituY,ofsetx,ofsety;
		public BitmapItem() {
			
		}
		/// <summary>
		/// Size in mm comes from the file's resolution as 25.4 / dpi * pixels. For example, 300 px
		/// at 96 dpi gives 79.375 mm. The origin is (0,0), so both offsets are zero.
		/// </summary>
		public BitmapItem(string str):base("ch",0,0,1,0,"^@BM"+str+",100,100") {
			// Group 1 is the directory with its trailing backslash (possibly empty), 2 the
			// directory without it, 3 the name and 4 an extension of three or four characters. The
			// image loads from groups 1, 3 and 4 joined back together.
			Regex Gs = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");
			GroupCollection Gr = Gs.Match(str).Groups;
			path1 = Gr[2].ToString();
			fname1 = Gr[3].ToString();
			ext1 = Gr[4].ToString();
			bmp0 = new Bitmap(Gr[1].ToString() + fname1 + "." + ext1);
			sizeY = bmp0.Height;
			sizeX = bmp0.Width;
			byx1 = Convert.ToSingle(25.4 / bmp0.HorizontalResolution * sizeX);
			byy1 = Convert.ToSingle(25.4 / bmp0.VerticalResolution * sizeY);
			bairituX = sizeX / byx1;
			bairituY = sizeY / byy1;
			ofsetx = -(float)(X1 * sizeX / byx1);
			ofsety = -(float)(Y1 * sizeY / byy1);
		}
		/// <summary>
		/// Copies the given image instead of loading a file. filename only fills the path, name and
		/// extension fields.
		/// </summary>
		public BitmapItem(Image image,string filename):base("ch",0,0,1,0,"^@BM") {
			Regex Gs = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");
			GroupCollection Gr = Gs.Match(filename).Groups;
			path1 = Gr[2].ToString();
			fname1 = Gr[3].ToString();
			ext1 = Gr[4].ToString();
			bmp0 = new Bitmap(image);
			sizeY = bmp0.Height;
			sizeX = bmp0.Width;
			byx1 = Convert.ToSingle(25.4 / bmp0.HorizontalResolution * sizeX);
			byy1 = Convert.ToSingle(25.4 / bmp0.VerticalResolution * sizeY);
			bairituX = sizeX / byx1;
			bairituY = sizeY / byy1;
			ofsetx = -(float)(X1 * sizeX / byx1);
			ofsety = -(float)(Y1 * sizeY / byy1);
		}
		/// <summary>
		/// Uses the caller's size in mm, so pixels per mm is the pixel count divided by that size.
		/// </summary>
		public BitmapItem(string str,float byx ,float byy):base("ch",0,0,1,0,"^@BM"+str) {
			Regex Gs = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");
			GroupCollection Gr = Gs.Match(str).Groups;
			path1 = Gr[2].ToString();
			fname1 = Gr[3].ToString();
			ext1 = Gr[4].ToString();
			byx1 = byx;
			byy1 = byy;
			bmp0 = new Bitmap(Gr[1].ToString() + fname1 + "." + ext1);
			sizeY = bmp0.Height;
			sizeX = bmp0.Width;
			bairituX = sizeX / byx1;
			bairituY = sizeY / byy1;
			ofsetx = -(float)(X1 * sizeX / byx1);
			ofsety = -(float)(Y1 * sizeY / byy1);
		}
		/// <summary>
		/// With an origin, the offsets become nonzero. For example, 200 px over 50 mm is 4 px/mm,
		/// so x1=10 gives ofsetx=-40, and X=12.5 maps to column 10.
		/// </summary>
		public BitmapItem(float x1,float y1,string str ,float byx ,float byy):base("ch",x1 ,y1 ,1,0,"^@BM"+str) {
			Regex Gs = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");
			GroupCollection Gr = Gs.Match(str).Groups;
			path1 = Gr[2].ToString();
			fname1 = Gr[3].ToString();
			ext1 = Gr[4].ToString();
			byx1 = byx;
			byy1 = byy;
			bmp0 = new Bitmap(Gr[1].ToString() + fname1 + "." + ext1);
			sizeY = bmp0.Height;
			sizeX = bmp0.Width;
			bairituX = sizeX / byx1;
			bairituY = sizeY / byy1;
			ofsetx = -(float)(this.X1 * sizeX / byx1);
			ofsety = -(float)(this.Y1 * sizeY / byy1);
		}
		/// <summary>
		/// When the height group is empty or non-numeric, the conversion throws and the height
		/// falls back to the width.
		/// </summary>
		public BitmapItem(Group Ptype,Group d1,Group d2,Group d3 ,Group d4 ,string Path ,Group Fname ,Group Ext ,Group byX,Group byY):base(Ptype,d1,d2,d3,d4) {
			path1 = Path;
			fname1 = Fname.ToString();
			ext1 = Ext.ToString();
			byx1 = Convert.ToSingle(byX.ToString());
			try {
				byy1 = Convert.ToSingle(byY.ToString());
			}
			catch {
				byy1 = byx1;
			}
			bmp0 = new Bitmap(path1 + "\\" + fname1 + "." + ext1);
			sizeY = bmp0.Height;
			sizeX = bmp0.Width;
			bairituX = sizeX / byx1;
			bairituY = sizeY / byy1;
			ofsetx = -(float)(X1 * sizeX / byx1);
			ofsety = -(float)(Y1 * sizeY / byy1);
		}
		/// <summary>
		/// Setting a new bitmap does not recompute the sizes, the scale or the offsets.
		/// </summary>
		public System.Drawing.Bitmap Bitmap {
			set {
				bmp0 = value;
			}
			get {
				return bmp0;
			}
		}
		public void Dispose() {
			bmp0.Dispose();
		}
		public string Path {
			set {
				path1 = value;
			}
			get {
				return path1;
			}
		}
		public string FileName {
			set {
				fname1 = value;
			}
			get {
				return fname1;
			}
		}
		public string Extension {
			set {
				ext1 = value;
			}
			get {
				return ext1;
			}
		}
		public float WidthMm {
			set {
				byx1 = value;
			}
			get {
				return byx1;
			}
		}
		public float HeightMm {
			set {
				byy1 = value;
			}
			get {
				return byy1;
			}
		}
		public float Dpi {
			set {
				dpi = value;
			}
			get {
				return dpi;
			}
		}
		/// <summary>
		/// Recomputed on every call. The scale and offsets used by getPixel and the grid methods
		/// are not, so later changes to WidthMm or SizeX reach this value but not those methods.
		/// </summary>
		public float DotsPerMmX {
			get {
				return sizeX/byx1;
			}
		}
		public float DotsPerMmY {
			get {
				return sizeY/byy1;
			}
		}
		public float SizeX {
			set {
				sizeX = value;
			}
			get {
				return sizeX;
			}
		}
		public float SizeY {
			set {
				sizeY = value;
			}
			get {
				return sizeY;
			}
		}
		/// <summary>
		/// Holds the column from the last getPixel, getGridPoint or getGridPointP call.
		/// </summary>
		public int getX {
			get {
				return ix;
			}
		}
		public int getY {
			get {
				return iy;
			}
		}
		public float PixSizeX {
			get {
				return byx1 / sizeX;
			}
		}
		public float PixSizeY {
			get {
				return byy1 / sizeY;
			}
		}
		public float Spacing {
			get {
				return byy1;
			}
		}
		/// <summary>
		/// The getter adds a backslash even when the directory is empty. The setter only reparses
		/// the name parts; it does not reload the image.
		/// </summary>
		public string FullPath {
			get {
				return path1 + '\\' + fname1 + "." + ext1;
			}
			set {
				Regex Gs = new Regex(@"^((.*)?\\)?([^\\].*)\.(....?)$");
				GroupCollection Gr = Gs.Match(value).Groups;
				path1 = Gr[2].ToString();
				fname1 = Gr[3].ToString();
				ext1 = Gr[4].ToString();
			}
		}
		/// <summary>
		/// Hides TextLabel.cwrite rather than overriding it, so the static type of the reference
		/// decides which one runs.
		/// </summary>
		public void cwrite() {
			string Fp = '"' + "^@BM" + path1 + '\\' + fname1 + '.' + ext1 ;
			Console.WriteLine("ch {0} {1} {2} {3} {4},{5},{6}" , X1 , Y1 , DX , DY , Fp , byx1 , byy1 );
		}
		/// <summary>
		/// Writes only the file name when path1 equals the directory of Folder's file, and the full
		/// path otherwise.
		/// </summary>
		public void Write(string Folder) {
			string Fp;
			if (this.IsFolderMatch(Folder)) {
				Fp = '"' + "^@BM" + fname1 + '.' + ext1 ;
			} else {
				Fp = '"' + "^@BM" + path1 + '\\' + fname1 + '.' + ext1 ;
			}
			Console.WriteLine("ch {0} {1} {2} {3} {4},{5},{6}" , X1 , Y1 , DX , DY , Fp , byx1 , byy1 );
		}
		/// <summary>
		/// There is no bounds check, so a point off the image makes GetPixel throw. The result is a
		/// Win32 colour value.
		/// </summary>
		public int getPixel(double X,double Y) {
			ix = (int)(X * bairituX + ofsetx);
			iy = (int)(Y * bairituY + ofsety);
			int col = ColorTranslator.ToWin32(bmp0.GetPixel(ix ,iy ));
			return col;
		}
		/// <summary>
		/// Any failure returns -1. A Win32 colour can never equal -1 because its top byte is zero.
		/// </summary>
		public int getiPixel(int X,int Y) {
			int col;
			try{
				col = ColorTranslator.ToWin32(bmp0.GetPixel(X ,Y ));
			} catch {
				col = -1;
			}
			return col;
		}
		/// <summary>
		/// Snaps each coordinate down to a pixel edge measured from the origin. For example, with
		/// X1=0 and 0.25 mm pixels, X=1.3 becomes 1.25. Below X1 the C# remainder is negative, so
		/// X=-0.3 moves up to -0.25.
		/// </summary>
		public void  getNearGrid(ref double X ,ref double Y ) {
			X = X - (X - X1) % PixSizeX;
			Y = Y - (Y - Y1) % PixSizeY;
		}
		/// <summary>
		/// Each axis is checked separately, so one index can be -1 while the other is valid. Rows
		/// grow with Y here.
		/// </summary>
		public Point getGridPoint(double X,double Y) {
			ix = (int)(X * bairituX + ofsetx);
			iy = (int)(Y * bairituY + ofsety);
			if (!(this.sizeX > ix && ix>= 0)) ix = -1;
			if (!(this.sizeY > iy && iy >= 0)) iy = -1;
			Point wp = new Point(ix,iy);
			return wp;
		}
		/// <summary>
		/// Flips the vertical axis so that Y1 meets the bottom row. For example, SizeY=100, 4 px/mm
		/// and Ps.Y=Y1+5 give row 80. The cast truncates toward zero, so values just below zero
		/// become 0 and pass the range check.
		/// </summary>
		public Point getGridPointP(PointD Ps) {
			ix = (int) ((Ps.X - X1) * bairituX);
			iy = (int) (SizeY - (Ps.Y - Y1) * bairituY);
			if (!(this.sizeX > ix && ix>= 0)) ix = -1;
			if (!(this.sizeY > iy && iy >= 0)) iy = -1;
			Point wp = new Point(ix,iy);
			return wp;
		}
		/// <summary>
		/// Rounds by adding 0.5, clamps to the image, then converts the bottom-up extent into
		/// top-down rows. For example, sizeY=100, iminy=10 and imaxy=30 give y=70 and height 20.
		/// Callers must pass min values no larger than max.
		/// </summary>
		public System.Drawing.Rectangle getGRect(double minX, double minY, double maxX, double maxY) {
			int iminx = (int)((minX) * bairituX + ofsetx +0.5);// 始点座標
			int iminy = (int)((minY) * bairituY + ofsety +0.5); 			
			int imaxx = (int)((maxX) * bairituX + ofsetx +0.5);// 終点座標
			int imaxy = (int)((maxY) * bairituY + ofsety +0.5); 
			if (iminx < 0) iminx = 0;
			if (iminy < 0) iminy = 0;
			if (this.sizeX < imaxx) imaxx = (int)sizeX;
			if (this.sizeY < imaxy) imaxy = (int)sizeY;
			int wdt = imaxx - iminx;
			int hgt = imaxy - iminy;
			Rectangle rect = new Rectangle(iminx,(int)sizeY - imaxy , wdt ,hgt );
			return rect;
		}
		/// <summary>
		/// Folder is treated as a file path. Its directory is compared with path1 by exact string
		/// equality.
		/// </summary>
		public bool IsFolderMatch(string Folder) {
			string FilePath = System.IO.Path.GetDirectoryName(Folder);
			if ( FilePath.Equals(path1))
				return true;
			else 
				return false;
		}
	}

	/// <summary>
	/// A circle given by centre and radius. EllipseRegex reads a "ci x y r" line.
	/// </summary>
	public class EllipseItem {
		public static Regex EllipseRegex= new Regex(@"^ci (\S+) (\S+) (\S+)$",RegexOptions.Compiled);
		private double myx1;
		private double myy1;
		private double rrr;
		public EllipseItem(double strx,double stry,double strR) {
			myx1 = strx;
			myy1 = stry;
			rrr = strR;
		}
		public EllipseItem(string strx,string stry,string strR) {
			myx1 = Convert.ToDouble(strx);
			myy1 = Convert.ToDouble(stry);
			rrr = Convert.ToDouble(strR);
		}
		public EllipseItem(Group strx,Group stry,Group strR) {
			myx1 = Convert.ToDouble(strx.ToString());
			myy1 = Convert.ToDouble(stry.ToString());
			rrr = Convert.ToDouble(strR.ToString());
		}
		public double X {
			get {
				return myx1;
			}
			set {
				myx1 =  value;
			}
		}
		public double Y {
			get {
				return myy1;
			}
			set {
				myy1 =  value;
			}
		}
		public double R {
			get {
				return rrr;
			}
			set {
				rrr =  value;
			}
		}
		/// <summary>
		/// The bounding square runs from the centre minus R with side 2R, so DrawEllipse draws a
		/// circle.
		/// </summary>
		public void Draw(ref Graphics grf , Pen pn ) {
			PointF pp;
			pp = new PointF();
			pp.X = (float) (myx1-rrr);
			pp.Y = (float) (myy1-rrr);
			float wd = (float)rrr * 2;
			float hg = (float)rrr * 2;
			grf.DrawEllipse(pn,pp.X,pp.Y,wd,hg);
		}
	}
}
