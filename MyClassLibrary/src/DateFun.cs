/*
 * Converts between Gregorian dates and Minguo-year dates, whose year is the Gregorian year minus
 * 1911. It handles "year/month" strings, "yyyyMM" strings, DateTime values and "yyy/MM/dd"
 * strings. formatTWDate normalises a Minguo date by parsing it into a DateTime and formatting it
 * again.
 */
using System;
using System.Web;

namespace MyClassLibrary
{
    public class DateFun
    {
        /// <summary>
        /// 民國年月而轉換為西元形式
        /// </summary>
        /// <param name="cnYearMon"></param>
        /// <returns></returns>
        public static String TransformYearMonToWest(string cnYearMon)
        {
            String wYearMon="";
            String[] item = cnYearMon.Split('/');
            // Input must contain exactly one slash, otherwise the result is ""; a part that fails
            // to parse counts as 0, and "98/3" gives 98+1911 = 2009 followed by "03", that is
            // "200903".
            if  (item.Length == 2){
                int year = 0;
                int.TryParse(item[0],out year);
                int mon = 0;
                int.TryParse(item[1], out mon);
                wYearMon = (year+1911)+mon.ToString("00");
            }

            return wYearMon;
        }


        /// <summary>
        /// 把西元形式轉換為民國年月
        /// </summary>
        /// <param name="wYearMon">西元</param>
        /// <returns>民國年月</returns>
        public static String TransformYearMonToTW(string wYearMon)
        {
            // Expects "yyyyMM..." with the month in the two characters after the fourth; for example
            // "200811" and "20081105" give "97/11".
            if (wYearMon.Length>4)
            {
                int year = 0;
                int.TryParse(wYearMon.Substring(0,4),out year);
                year -= 1911;
                int mon = 9;
                int.TryParse(wYearMon.Substring(4, Math.Min(2, wYearMon.Length - 4)), out mon);
                // The year is not zero-padded here, so 2008 gives "97/11", unlike the three-digit
                // "097" of TransformDateToTWDate.
                return year+ "/" + mon.ToString("00");
            }
            else
            {
                // Strings of four characters or fewer come back unchanged.
                return wYearMon;
            }
        }


        /// <summary>
        /// 将VB.NET的DateTime物件转成民国年日期，格式 097/11/01
        /// </summary>
        /// <param name="DTime">DateTime物件</param>
        /// <returns>string 民国年字串，格式：097/11/01</returns>
        public static string TransformDateToTWDate(DateTime DTime, bool SplitFlag)
        {
            // The year is padded to three digits, so 2008-11-01 gives "097/11/01".
            string TWDate = (DTime.Year -1911).ToString("000") + "/" + DTime.Month.ToString("00") + "/" + DTime.Day.ToString("00");
            if (SplitFlag)
            {
                // When SplitFlag is true the slashes are removed, giving "0971101".
                TWDate = TWDate.Replace("/", "");
            }
            return TWDate;
        }


        /// <summary>
        /// formatTWDateToDateTime
        /// </summary>
        /// <param name="TWDate"></param>
        /// <returns></returns>
        public static DateTime formatTWDateToDate(string TWDate)
        {
            string[] item = TWDate.Split('/');
            int year = 0;
            int.TryParse(item[0],out year);

            // Expects at least three slash-separated parts; "97/11/01" is rebuilt as "2008/11/01"
            // and read by DateTime.Parse under the current culture.
            DateTime tmp = DateTime.Parse((year + 1911) + "/" + item[1] + "/" + item[2]);
            return tmp;
        }

        /// <summary>
        /// Normalises a Taiwanese date string, for example "97/1/5" gives "097/01/05".
        /// </summary>
        public static string formatTWDate(string TWDate, bool SplitFlag)
        {
            DateTime tmp = formatTWDateToDate(TWDate);
            string rtnTmp = TransformDateToTWDate(tmp,SplitFlag);
            return rtnTmp;
        }

    }//end class
}
