/*
 * Merges jwRensen entries sharing the same Lc: each entry tries to join every later one, joined
 * entries are removed from the input list, and the remaining count is returned.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace DrawingFile
{
	class seekRensen
	{
        //試験的にメソッド作成
        static int trial(List<jwRensen> Rens) {
            int a = 0;
            int b = 0;
            
            #region makeRENS
            var rensList = new  List <jwRensen>(Rens.Count);

            for (a = 0; a < Rens.Count-1; a++)
            {
                rensList.Add(Rens[a]);
                for (b = a + 1; b < Rens.Count; b++)
                {
                    if (rensList[a].Lc.Equals(Rens[b].Lc))
                    {
                        if (rensList[a].join(Rens[b]))
                        {
                            Rens.RemoveAt(b);
                            // Stepping b back keeps the entry that shifted into the freed slot
                            // from being skipped.
                            b--;
                        }
                    }
                }
            }
            #endregion
            return Rens.Count;
        }
    }
}
