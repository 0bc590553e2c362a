using System;
using System.Globalization;

namespace BxLibCore
{
    /// <summary>
    /// A time of day to the minute, as SAP keeps it: the integer HHMM (SBOInternalFormatInteger).
    /// new BxTime() is the null time (a database NULL).
    /// </summary>
    [Serializable]
    public struct BxTime : IEquatable<BxTime>, IComparable
    {
        #region Variables
        /// <summary>
        /// default(BxTime) has myIsSet false. This is what tells the null time apart from 00:00,
        /// whose hour and minute are also 0.
        /// </summary>
        private readonly bool myIsSet;
        private readonly int myHour;
        private readonly int myMinute;
        #endregion

        /// <summary>From SAP's HHMM integer (930 is 09:30); a negative one (BxCoreUtility.NULL_Int) gives the null time.</summary>
        public BxTime(int sboHHMM)
            : this(sboHHMM < 0 ? 0 : sboHHMM / 100, sboHHMM < 0 ? 0 : sboHHMM % 100)
        {
            // The chained constructor has already run with 0 and 0, so this line replaces the
            // result with the default to clear myIsSet. 2359 gives 23:59, and 2400 throws in the
            // chained constructor.
            if (sboHHMM < 0) this = new BxTime();
        }

        public BxTime(int hour, int minute)
        {
            if (hour < 0 || hour > 23) throw new ArgumentOutOfRangeException("hour", hour, "A time's hour is 0 to 23.");
            if (minute < 0 || minute > 59) throw new ArgumentOutOfRangeException("minute", minute, "A time's minute is 0 to 59.");
            myIsSet = true;
            myHour = hour;
            myMinute = minute;
        }

        /// <summary>Midnight, 00:00: the end of one day and the start of the next.</summary>
        public static BxTime LastOrFirstMinuteInDay
        {
            get { return new BxTime(0, 0); }
        }

        public bool IsNull()
        {
            return !myIsSet;
        }

        public int Hour
        {
            get { return myHour; }
        }

        public int Minute
        {
            get { return myMinute; }
        }

        /// <summary>SAP's HHMM integer; BxCoreUtility.NULL_Int for the null time.</summary>
        public int SBOInternalFormatInteger
        {
            // 14:05 gives 1405.
            get { return myIsSet ? myHour * 100 + myMinute : BxCoreUtility.NULL_Int; }
        }

        /// <summary>SAP's HHMM integer as text ("930"); "" for the null time.</summary>
        public string SBOInternalFormat
        {
            get { return myIsSet ? SBOInternalFormatInteger.ToString(CultureInfo.InvariantCulture) : ""; }
        }

        #region Comparison
        public bool Equals(BxTime other)
        {
            return myIsSet == other.myIsSet && myHour == other.myHour && myMinute == other.myMinute;
        }

        public override bool Equals(object obj)
        {
            return obj is BxTime && Equals((BxTime)obj);
        }

        public override int GetHashCode()
        {
            // The hash is the HHMM value, or -1 for the null time. CompareTo orders by it, so the
            // null time (-1) sorts before 00:00 (0).
            return myIsSet ? myHour * 100 + myMinute : -1;
        }

        /// <summary>The null time sorts first.</summary>
        public int CompareTo(object obj)
        {
            // null and DBNull sort before every BxTime, the null time included. Any other
            // non-BxTime throws InvalidCastException in the cast below.
            if (obj == null || obj is DBNull) return 1;
            return GetHashCode().CompareTo(((BxTime)obj).GetHashCode());
        }

        public static bool operator ==(BxTime a, BxTime b)
        {
            return a.Equals(b);
        }

        public static bool operator !=(BxTime a, BxTime b)
        {
            return !a.Equals(b);
        }
        #endregion

        /// <summary>HH:mm; "" for the null time.</summary>
        public override string ToString()
        {
            return myIsSet ? myHour.ToString("00", CultureInfo.InvariantCulture) + ":" + myMinute.ToString("00", CultureInfo.InvariantCulture) : "";
        }
    }
}
