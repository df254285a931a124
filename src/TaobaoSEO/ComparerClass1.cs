/*
 * Orders BbXx records by bbSale from highest to lowest: Compare on records with 5 and 9 sales
 * returns 1, so the 9-sale record sorts first.
 */
using System.Collections.Generic;
using DownWeight;

namespace TaobaoSEO
{
    class ComparerClass1 : IComparer<BbXx>
    {
        public int Compare(BbXx my1, BbXx my2)
        {
            if (my1.bbSale < my2.bbSale)
                return 1;
            else if (my1.bbSale > my2.bbSale)
                return -1;
            else
                return 0;
        }
    }
}
