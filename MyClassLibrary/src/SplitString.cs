using System;
using System.Web;
using System.Collections.Specialized;

namespace MyClassLibrary
{
    public class SplitString
    {
        /// <summary>
        /// 切割功能表代碼MenuMode
        /// </summary>
        /// <param name="mnuMode"></param>
        /// <param name="wordTransform">: 把英文縮寫轉成小寫字母</param>
        /// <returns></returns>
        public static ListDictionary SplitMenuMode(string mnuMode, bool wordTransform)
        {
            return SplitMenuMode(mnuMode, '&', '=', wordTransform);
        }

        /// <summary>
        /// 切割操作模式屬性....
        /// </summary>
        /// <param name="mnuMode"></param>
        /// <param name="sepParentChars">: 前段分割符號</param>
        /// <param name="sepChildChars">: 後段分割符號</param>
        /// <param name="wordTransform"></param>
        /// <returns></returns>
        public static ListDictionary SplitMenuMode(string mnuMode, char sepParentChars, char sepChildChars, bool wordTransform)
        {
            // An entry splits at its first child separator, so "a=b=c" gives "a" = "b=c"; entries
            // without one, such as "a", are skipped.
            char[] c = { sepParentChars };
            string[] strArray = mnuMode.Split(c);
            ListDictionary dicMnuParm = new ListDictionary();
            foreach (string sLoop in strArray)
            {
                char[] sepTmpArray = { sepChildChars };
                string[] itemTmpArray = sLoop.Split(sepTmpArray, 2);
                if (itemTmpArray.Length == 2)
                {
                    // Keys are lower-cased when wordTransform is set; values keep their case.
                    if (wordTransform)
                    {
                        // ListDictionary.Add throws on a duplicate key, so "a=1&A=2" fails when
                        // keys are lower-cased.
                        dicMnuParm.Add(itemTmpArray[0].ToLower(), itemTmpArray[1]);
                    }
                    else
                    {
                        dicMnuParm.Add(itemTmpArray[0], itemTmpArray[1]);
                    }
                }
            }
            return dicMnuParm;
        }


    }
}
