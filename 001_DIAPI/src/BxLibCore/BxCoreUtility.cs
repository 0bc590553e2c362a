using System.Diagnostics;

namespace BxLibCore
{
    /// <summary>
    /// Helpers that the data access layer calls as BxCoreUtility.X(value) or as value.X().
    /// </summary>
    public static class BxCoreUtility
    {
        #region Empty values
        public static bool IsEmpty(this string value)
        {
            return string.IsNullOrEmpty(value);
        }
        #endregion

        #region Conversions
        public static decimal DoubleToDecimal(double value)
        {
            return (decimal)value;
        }

        public static double DecimalToDouble(this decimal value)
        {
            return (double)value;
        }
        #endregion

        #region Debugging
        public static void DebugWriteLine(string text)
        {
            Debug.WriteLine(text);
        }
        #endregion
    }
}
