using System;
using System.Collections.Generic;
using NorroVo;

namespace SMARTBILLAMR
{
    /// <summary>
    /// State shared by the forms: the licence's limits, copied in by the main form's constructor
    /// once the licence check succeeds. In demo mode only _NoofSlaves is set (to 50).
    /// </summary>
    public static class GlobalData
    {
        public static List<LicenseInfo> _LicenseInfo = new List<LicenseInfo>();
        public static int _NoofSlaves = 0;
        public static string _PeriodicORPermanent = "";
        public static int _WhatMode = 0;
        public static DateTime _LicenseDate;
        public static int _SMSdaily = 0;
        public static int _SMSTotal = 0;
        public static DateTime _SMSStart;
        public static DateTime _SMSExpiry;
        public static int _WAdaily = 0;
        public static int _WATotal = 0;
        public static DateTime _WAStart;
        public static DateTime _WAExpiry;
        public static string ProductCode = "";

        /// <summary>
        /// The product code of the licence; its Customisation is empty without a licence.
        /// </summary>
        public static ProductCodeInfo GetProductCode()
        {
            ProductCodeInfo info = new ProductCodeInfo();
            info.Customisation = ProductCode ?? "";
            return info;
        }
    }

    public class ProductCodeInfo
    {
        public string Customisation { get; set; }
    }

    /// <summary>
    /// What the licence is checked against. No product key ships with the program.
    /// </summary>
    public static class GlobalLicenseData
    {
        public static string ProductName = "MBus Reader";
        public static string ProductVersion = "1.0";
        public static string Productkey = "";
    }
}
