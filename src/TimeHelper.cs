/*
 * Declares kernel32 GetTimeZoneInformation with the Win32 TIME_ZONE_INFORMATION and SYSTEMTIME
 * layouts, plus a static _origin date.
 */
using System;
using System.Runtime.InteropServices;

internal class TimeHelper
{
    private static DateTime _origin;

    [DllImport("kernel32.dll")]
    private static extern uint GetTimeZoneInformation(out TIME_ZONE_INFORMATION lpTimeZoneInformation);

    /// <summary>
    /// Eight ushort fields in native order; a C# struct is laid out sequentially by default.
    /// </summary>
    private struct SYSTEMTIME
    {
        public ushort wYear;
        public ushort wMonth;
        public ushort wDayOfWeek;
        public ushort wDay;
        public ushort wHour;
        public ushort wMinute;
        public ushort wSecond;
        public ushort wMilliseconds;
    }

    /// <summary>
    /// Sequential Unicode layout matches the native struct; each name is a fixed 32-character WCHAR
    /// array, marshaled by ByValTStr with SizeConst 32.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, CharSet = CharSet.Unicode)]
    private struct TIME_ZONE_INFORMATION
    {
        /// <summary>
        /// Bias is in minutes, UTC being local time plus Bias; StandardBias and DaylightBias add to
        /// it in their periods.
        /// </summary>
        [MarshalAs(UnmanagedType.I4)]
        public int Bias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string StandardName;
        public SYSTEMTIME StandardDate;
        [MarshalAs(UnmanagedType.I4)]
        public int StandardBias;
        [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
        public string DaylightName;
        public SYSTEMTIME DaylightDate;
        [MarshalAs(UnmanagedType.I4)]
        public int DaylightBias;
    }
}
