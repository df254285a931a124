/*
 * Holds one listing record as a set of mutable properties, each a plain get/set over its own
 * private field with no checks, so any value, including negative counts or null strings, is stored
 * exactly as given. ComparerClass1 in TaobaoSEO sorts lists of these records by bbSale.
 */
namespace DownWeight
{
    public class BbXx
    {
        /// <summary>
        /// 获取排序
        /// </summary>
        int bbnum;
        /// <summary>
        /// 获取排序
        /// </summary>
        public int bbNum
        {
            get { return bbnum; }
            set { bbnum = value; }
        }
        /// <summary>
        /// 获取宝贝名称
        /// </summary>
        string bbname;
        /// <summary>
        /// 获取宝贝名称
        /// </summary>
        public string bbName
        {
            get { return bbname; }
            set { bbname = value; }
        }
        /// <summary>
        /// 商品 ID 
        /// </summary>
        long bbid;
        /// <summary>
        /// 商品 ID 
        /// </summary>
        public long bbID
        {
            // The ID is a long, so IDs beyond the int range are kept intact.
            get { return bbid; }
            set { bbid = value; }
        }
        /// <summary>
        /// 宝贝销量
        /// </summary>
        int bbsale;
        /// <summary>
        /// 宝贝销量
        /// </summary>
        public int bbSale
        {
            // bbSale is the only value ComparerClass1 compares. Records with equal sales compare
            // as 0, so their order relative to each other after sorting depends on the sort
            // algorithm used.
            get { return bbsale; }
            set { bbsale = value; }
        }
        /// <summary>
        /// 商品价格
        /// </summary>
        double price;
        /// <summary>
        /// 商品价格
        /// </summary>
        public double bbPrice
        {
            // This property is backed by the field named price rather than by a lower-cased copy
            // of its own name, unlike the others.
            get { return price; }
            set { price = value; }
        }
        //标签
        int tags;
        public int tag
        {
            get { return tags; }
            set { tags = value; }
        }
        //采种标记
        int cz;
        public int CZ
        {
            get { return cz; }
            set { cz = value; }
        }
        string strResult;
        public string result
        {
            get { return strResult; }
            set { strResult = value; }
        }
        int tagj;
        public int tagJ
        {
            get { return tagj; }
            set { tagj = value; }
        }
        string strUrl;
        public string url
        {
            get { return strUrl; }
            set { strUrl = value; }
        }
        /// <summary>
        /// Only tagJ is set here. Every other field keeps its type default until it is assigned:
        /// zero for the numbers and null for bbName, result and url.
        /// </summary>
        public BbXx()
        {
            tagJ = 0;//默认0
        }
    }
}
