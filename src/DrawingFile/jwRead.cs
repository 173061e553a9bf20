/*
 * Loads a drawing from temp.txt, read as Shift-JIS text, into shared static state. Header lines
 * before the first line that starts with "#" go into def, a name/value store. Every later line,
 * the "#" line included, is tested against regexes in a fixed order and becomes an object appended
 * to JWA, or stays a raw string when nothing matches. The bitmap case reads def's "file" entry, so
 * the header must be parsed first. Nothing is loaded when temp.txt is absent.
 */
namespace DrawingFile
{
    using System;
    using System.Collections;
    using System.IO;
    using System.Text.RegularExpressions;
    using System.Windows.Forms;

    internal class jwRead
    {
        /// <summary>
        /// Holds mixed element types, including plain strings for unrecognized lines. jwcload only
        /// appends and never clears it, so a second call adds to the first call's records.
        /// </summary>
        public static ArrayList JWA = new ArrayList();
        public static jwDef def = new jwDef();

        public static void jwcload()
        {
            string s = null;
            if (File .Exists("temp.txt"))
            using (StreamReader file = new StreamReader("temp.txt", System.Text.Encoding.GetEncoding("Shift-JIS")))
            {
                // When this loop ends, s holds the "#" line, so the do loop below classifies that
                // line first instead of skipping it.
                while (VbCompat.Left(s = file.ReadLine(), 1) != "#")
                {
                    def.addL(s);
                }
                Regex reLine = Segment.reLine;
                Regex reEn = new Regex("^ci (\\S+) (\\S+) (\\S+)$", RegexOptions.Compiled);	//en,円
                Regex reEnko = new Regex("^ci (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+)$", RegexOptions.Compiled);	//en,始角中
                Regex reTen = jwTen.reTen;
                Regex reSen = new Regex("^(c[hvsroptkz2]) (\\S+) (\\S+) (\\S+) (\\S+) \\x22(.+)$", RegexOptions.Compiled);	// se, 線cs
                Regex reBM = new Regex("^\\^@BM((.*)?\\\\)?([^\\\\].*)\\.(\\D+?),([^,]+),?(\\S+)?", RegexOptions.Compiled);   //BM、フルパスだったらディレクトリ分を除く+強制情報無視終わり
                Regex reLy = new Regex("^ly([0-9a-f])", RegexOptions.Compiled);	//ly,やめる、0x
                Regex reLg = new Regex("^lg([0-9a-f])", RegexOptions.Compiled);	//lg,やめる、ファイルのバージョンが5.10以上
                Regex reLc = new Regex("^lc([1-9][0]?) ?(\\S+)?", RegexOptions.Compiled);
                Regex reLt = new Regex("^lt([0-9][0-9]?)", RegexOptions.Compiled);
                Regex reLw = new Regex("^lw(\\S+)", RegexOptions.Compiled);
                Regex rePn = new Regex("^pn([1-9])", RegexOptions.Compiled);
                Regex reCn = new Regex("^cn([1-9])", RegexOptions.Compiled);
                Regex reSl3 = ShapeBase.reSl3;
                Regex reSl4 = new Regex("^sl (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+) (\\S+)", RegexOptions.Compiled);
                // Branch order matters where patterns overlap. reSl3 is anchored at the end and
                // reSl4 is not, so a line with six coordinates goes to ShapeBase and a line with
                // eight or more goes to Quadrilateral.
                do
                {
                    if (reLine.IsMatch(s))
                    {
                        GroupCollection Gr = reLine.Match(s).Groups;
                        JWA.Add(new Segment(Gr[1], Gr[2], Gr[3], Gr[4]));
                    }
                    else if (reSen.IsMatch(s))
                    {
                        GroupCollection Gr = reSen.Match(s).Groups;
                        if (reBM.IsMatch(Gr[6].ToString()))
                        {
                            GroupCollection Gbm = reBM.Match(Gr[6].ToString()).Groups;
                            string tmpPath;
                            // Gbm[1] is empty when the name has no directory part, and then the
                            // image is looked for beside the drawing file named in the header.
                            // Example: ^@BMC:\img\pic.bmp,100,50 gives Gbm[2] "C:\img", Gbm[3]
                            // "pic", Gbm[4] "bmp", Gbm[5] "100" and Gbm[6] "50".
                            if (Gbm[1].ToString() == "")
                            {
                                tmpPath = Path.GetDirectoryName((string)def.GetValues("file").GetValue(0));
                            }
                            else
                            {
                                tmpPath = Gbm[2].ToString();
                            }
															
                            JWA.Add(new BitmapItem(Gr[1], Gr[2], Gr[3], Gr[4], Gr[5], tmpPath, Gbm[3], Gbm[4], Gbm[5], Gbm[6]));
                        }
                        else
                        {
                            JWA.Add(new TextLabel(Gr[1], Gr[2], Gr[3], Gr[4], Gr[5], Gr[6]));
                        }
                    }
                    else if (reEn.IsMatch(s))
                    {
                        GroupCollection Gr = reEn.Match(s).Groups;
                        JWA.Add(new EllipseItem(Gr[1], Gr[2], Gr[3]));
                    }
                    else if (reEnko.IsMatch(s))
                    {
                        GroupCollection Gr = reEnko.Match(s).Groups;
                        JWA.Add(new jwEnko(Gr[1], Gr[2], Gr[3], Gr[4], Gr[5], Gr[6], Gr[7]));
                    }
                    else if (reTen.IsMatch(s))
                    {
                        GroupCollection Gr = reTen.Match(s).Groups;
                        JWA.Add(new jwTen(Gr[1], Gr[2]));
                    }
                    else if (reLy.IsMatch(s))
                    {
                        // s[2] is the single hex digit right after "ly". The lg case below works
                        // the same way.
                        JWA.Add(new Layer(s[2]));
                    }
                    else if (reLg.IsMatch(s))
                    {
                        JWA.Add(new LayerGroup(s[2]));
                    }
                    else if (reLc.IsMatch(s))
                    {
                        GroupCollection Gr = reLc.Match(s).Groups;
                        // Gr[1] is a digit 1-9 optionally followed by 0, so "lc2" gives "2" and
                        // "lc20" gives "20". Gr[2] is the optional token after it.
                        JWA.Add(new PenColor(Gr[1], Gr[2]));
                    }
                    else if (reLw.IsMatch(s))
                    {
                        GroupCollection Gr = reLw.Match(s).Groups;
                        JWA.Add(new LineWeight(Gr[1]));
                    }
                    else if (rePn.IsMatch(s))
                    {
                        JWA.Add(new PenDefinition(s[2]));
                    }
                    else if (reCn.IsMatch(s))
                    {
                        GroupCollection Gr = reCn.Match(s).Groups;
                        JWA.Add(new CharSpec(Gr[1]));
                    }
                    else if (reLt.IsMatch(s))
                    {
                        GroupCollection Gr = reLt.Match(s).Groups;
                        JWA.Add(new LineType(Gr[1]));
                    }
                    else if (reSl3.IsMatch(s))
                    {
                        GroupCollection Gr = reSl3.Match(s).Groups;
                        JWA.Add(new ShapeBase(Gr));
                    }
                    else if (reSl4.IsMatch(s))
                    {
                        GroupCollection Gr = reSl4.Match(s).Groups;
                        JWA.Add(new Quadrilateral(Gr));
                    }
                    else
                    {
                        // Lines that match no pattern are kept verbatim, so they hold their place
                        // among the parsed records.
                        JWA.Add(s);
                    }
                } while ((s = file.ReadLine()) != null);

                file.Close();
            }
        }
    }

    //------------------------------------------------------

    public class jwDef : System.Collections.Specialized.NameValueCollection
    {
        /// <summary>
        /// Splits on runs of spaces, so "a  1 2" yields a, 1, 2 with no empty tokens between them.
        /// </summary>
        private Regex Sp = new Regex(" +", RegexOptions.Compiled);		//スペースマッチ用


        public jwDef()
        { }


        /// <summary>
        /// The "file=" test comes first, so a path that contains spaces stays whole. A bare "file="
        /// means the drawing has no saved path, so the user is told to save it and the process
        /// exits. A line with spaces uses its first token as the key and adds each other token as a
        /// separate value, e.g. "a 1 2" gives a → {1, 2}. A one-token line that starts with "l" is
        /// split after two characters, e.g. "lw5" gives lw → 5. Other one-token lines are dropped.
        /// </summary>
        public void addL(string aR)
        {
            string[] stspl = Sp.Split(aR);
            if (VbCompat.Left(aR, 5) == "file=")
            {
                if (aR.Equals("file="))
                {
                    MessageBox.Show("jwwファイルを一度、保存してください");

                    GC.Collect();
                    Application.ExitThread();
                    Environment.Exit(-1);
                }
                else
                {
                    base.Add("file", aR.Substring(5));	//接頭辞削除
                }
            }
            else if (2 <= stspl.Length)
            {
                string[] B = new string[(stspl.Length) - 1];	//リストの頭を使って
                Array.Copy(stspl, 1, B, 0, (stspl.Length) - 1);
                foreach (string item in B)
                {
                    base.Add(stspl[0], item);
                }
            }
            else if (aR.Substring(0, 1) == "l")
            {
                base.Add(aR.Substring(0, 2), aR.Substring(2));
            }
        }

        /// <summary>
        /// 交点数などの参照用
        /// </summary>
        /// <param name="key"></param>
        /// <param name="index"></param>
        public float this[string key, int index]
        {
            get
            {
                // GetValues returns null for an unknown key, and an index past the value list or a
                // non-numeric value also throws. Each of these yields 0, so a missing entry reads
                // as zero.
                try
                {
                    return Convert.ToSingle(
                        base.GetValues(key).GetValue(index));
                }
                catch
                {
                    return 0;
                }
            }
        }

    }
}
