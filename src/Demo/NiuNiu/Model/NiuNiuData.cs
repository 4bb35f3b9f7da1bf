/*
 * Maps NiuNiu hand-type codes 1 to 14 to sprite names and sizes and applies them to UISprite
 * widgets. The table is built once in the static constructor, and the setters switch on the same
 * codes, so a code outside the table gets an empty sprite name and the default size.
 */
using System.Collections.Generic;

namespace Demo.NiuNiu.Model
{
    class NiuNiuData
    {
        /// <summary>
        /// Maps a hand-type code to a sprite name; it is filled once and only read afterwards.
        /// </summary>
        private static Dictionary<int, string> paixingImgs;

        static NiuNiuData()
        {
            // 牌型对应的图片
            Dictionary<int, string> tempDic = new Dictionary<int, string>();
            tempDic.Add((int)1, "zi-meiniu");
            tempDic.Add((int)2, "zi-niu1");
            tempDic.Add((int)3, "zi-niu2");
            tempDic.Add((int)4, "zi-niu3");
            tempDic.Add((int)5, "zi-niu4");
            tempDic.Add((int)6, "zi-niu5");
            tempDic.Add((int)7, "zi-niu6");
            tempDic.Add((int)8, "zi-niu7");
            tempDic.Add((int)9, "zi-niu8");
            tempDic.Add((int)10, "zi-niu9");
            tempDic.Add((int)11, "zi-niuniu");
            tempDic.Add((int)12, "zi-wuhuaniu");
            tempDic.Add((int)13, "zi-zhadan");
            tempDic.Add((int)14, "zi-shixiaoniu");
            paixingImgs = tempDic;
        }

        /// <summary>
        /// Unknown codes such as 0 or 15 return string.Empty instead of throwing.
        /// </summary>
        public static string getPaiXingImg(int paixing)
        {
            if (paixingImgs.ContainsKey(paixing))
            {
                return paixingImgs[paixing];
            }
            return string.Empty;
        }

        /// <summary>
        /// Codes 1, 12 and 14 get widths 138, 202 and 202; every other code, unknown ones included,
        /// gets 135. The height is always 72.
        /// </summary>
        public static void setPaiXingImg(UISprite uis, int paixing)
        {
            uis.spriteName = NiuNiuData.getPaiXingImg(paixing);
            switch (paixing)
            {
                case 1: uis.width = 138; uis.height = 72; break;
                case 12: uis.width = 202; uis.height = 72; break;
                case 14: uis.width = 202; uis.height = 72; break;
                default: uis.width = 135; uis.height = 72; break;
            }
        }

        /// <summary>
        /// Code 1 uses an 84-high meiniudi background and hides the niuniu child; every other code
        /// uses a 131-high shengdi background and shows it. Both branches need a child named
        /// niuniu.
        /// </summary>
        public static void setPaiXingBG(UISprite uis, int paixing)
        {
            switch (paixing)
            {
                case 1:
                    {
                        uis.width = 356;
                        uis.height = 84;

                        uis.spriteName = "meiniudi";
                        uis.transform.Find("niuniu").gameObject.SetActive(false);
                    }
                    break;
                default:
                    {
                        uis.width = 356;
                        uis.height = 131;

                        uis.spriteName = "shengdi";
                        uis.transform.Find("niuniu").gameObject.SetActive(true);
                    }
                    break;
            }
        }
        /// <summary>
        /// The card value itself is the sprite name, so 23 becomes "23".
        /// </summary>
        public static void setPaiImg(UISprite uis, int pai)
        {
            uis.spriteName = pai.ToString();
        }
    }
}
