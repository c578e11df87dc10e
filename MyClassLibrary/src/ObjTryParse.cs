/*
 * Turns any object's string form into a Double, giving 0 when the text does not parse.
 */
using System;
using System.Web.UI;

namespace MyClassLibrary
{
    /// <summary>
    /// Tryparse物件
    /// </summary>
    public class ObjTryParse
    {
        public static Double ConvertToDouble(Object val)
        {
            Double OutPut = 0;
            Double.TryParse(val.ToString(), out OutPut);
            return OutPut;
        }


    }
}
