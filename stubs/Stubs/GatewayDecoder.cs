// STAND-IN for the GatewayDecoder licence-data library, which cannot be had here. It holds the
// fields that NorroVo.License copies, and DecompressString always refuses (the licence data is
// invalid). It is not the real library.
using System;

namespace GatewayDecoder
{
    public class GatewayLicense
    {
        public string ProductCode { get; set; }
        public decimal NoOfSlave { get; set; }

        public bool SMS_Active { get; set; }
        public DateTime SMS_Start { get; set; }
        public DateTime SMS_End { get; set; }
        public decimal SMS_DailyCount { get; set; }
        public decimal SMS_TotalCount { get; set; }

        public bool WA_Active { get; set; }
        public DateTime WA_Start { get; set; }
        public DateTime WA_End { get; set; }
        public decimal WA_DailyCount { get; set; }
        public decimal WA_TotalCount { get; set; }

        public bool Email_Active { get; set; }
        public DateTime Email_Start { get; set; }
        public DateTime Email_End { get; set; }
        public decimal Email_DailyCount { get; set; }
        public decimal Email_TotalCount { get; set; }
    }

    public static class StringCompressor
    {
        public static GatewayLicense DecompressString(string compressed)
        {
            throw new InvalidOperationException("License invalid");
        }
    }
}
