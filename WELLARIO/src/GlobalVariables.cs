namespace WELLARIO
{
    public static class GlobalVariables
    {
        /// <summary>
        /// Caption of the program's message boxes.
        /// </summary>
        public static string _ProductName = "MBus Reader";
    }
}
