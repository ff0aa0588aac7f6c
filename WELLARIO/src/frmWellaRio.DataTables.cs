/*
 * Helper routines for the frmWellaRio form: a static logger that appends timestamped lines to one
 * text file per day, conversions of hex text (24-bit sign extension, byte reordering through
 * BitConverter, reversal of two-character pairs), lookups that turn 8-character bit strings into
 * text labels, and decoders for decimal-digit binary numbers and a packed three-letter code. None
 * of these methods calls another. The VIFE reader adds exactly one label to the form's VIFE1
 * collection per call, and the DIFE reader picks one of the DIFE1 to DIFE10 fields. Both readers
 * return the leading character of their bit string as "1" or "0".
 */
using System;
using System.Data;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using DevComponents.DotNetBar;
using System.IO;
using System.Net.Sockets;
using System.Collections;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        #region FunctionCall

        /// <summary>
        /// Write Error Logger in Text File.It will Add System Date with Error Message.
        /// </summary>
        /// <param name="_string">the _string.</param>
        /// <param name="_ModuleName">the _ModuleName.</param>
        /// <param name="_ProcedureName">the _ProcedureName.</param>
        /// <param name="_Path">the _Path.</param>
        /// <returns></returns>
        public static void StringLogger(string _string, string _ModuleName, string _ProcedureName, string _Path)
        {
            // The name follows the dd-MM-yyyy pattern, so each calendar day gets its own file and
            // every later entry of that day goes into the same file.
            string fileName = DateTime.Now.ToString("dd-MM-yyyy") + ".txt";
            try
            {

                // Creating the folder first lets the FileStream below open a file in a folder that
                // did not exist before the call; CreateDirectory also builds any missing parent
                // folders.
                if (!System.IO.Directory.Exists(_Path)) //here we check for folder exist or not
                {
                    System.IO.Directory.CreateDirectory(_Path);   //it will create the  directory
                }
                // Each full path is built by joining _Path, a backslash and the file name, and the
                // same string is rebuilt for every file call below.
                if (System.IO.File.Exists(_Path + @"\" + fileName))
                {
                    // Opening the file in Append mode and closing it again fails straight away if
                    // the file cannot be opened for writing, which sends control to the catch
                    // block before any text is appended.
                    System.IO.FileStream fsn = new System.IO.FileStream(_Path + @"\" + fileName, System.IO.FileMode.Append, System.IO.FileAccess.Write);
                    fsn.Close();
                    // Each entry is one line of the form "time: module: procedure: message".
                    // DateTime.Now.ToString() uses the current culture, so the timestamp layout
                    // follows the machine's regional settings.
                    System.IO.File.AppendAllText(_Path + @"\" + fileName, DateTime.Now.ToString() + ": " + _ModuleName + ": " + _ProcedureName + ": " + _string + System.Environment.NewLine);
                }
                else
                {
                    // FileMode.Create makes a new empty file, or truncates one that appeared in
                    // the meantime, so the writer below starts from an empty file.
                    System.IO.FileStream fsN = new System.IO.FileStream(_Path + @"\" + fileName, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fsN.Close();

                    // This StreamWriter constructor overwrites rather than appends. Because the
                    // file was just created empty, the result matches the append branch: one entry
                    // line in the file.
                    System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(_Path + @"\" + fileName);
                    objStreamWriter.Write(DateTime.Now.ToString() + ": " + _ModuleName + ": " + _ProcedureName + ": " + _string + System.Environment.NewLine);
                    objStreamWriter.Close();
                }
            }
            catch (Exception exp)
            {
                // Any failure above, including a bad _Path or a locked day file, lands here. The
                // fallback writes exp.Message, not the _string that was passed in, to
                // ErrLogger.txt in the same folder, so the original message text appears in
                // neither file. If this write also fails, the exception leaves StringLogger and
                // reaches the caller.
                if (System.IO.File.Exists(_Path + @"\" + "ErrLogger.txt"))
                {
                    System.IO.FileStream fsn = new System.IO.FileStream(_Path + @"\" + "ErrLogger.txt", System.IO.FileMode.Append, System.IO.FileAccess.Write);
                    fsn.Close();
                    System.IO.File.AppendAllText(_Path + @"\" + "ErrLogger.txt", DateTime.Now.ToString() + ": " + _ModuleName + ": " + _ProcedureName + ": " + exp.Message + System.Environment.NewLine);
                }
                else
                {
                    // Same create-then-write pattern as the day file: an empty ErrLogger.txt is
                    // created and the writer puts the first entry into it.
                    System.IO.FileStream fsN = new System.IO.FileStream(_Path + @"\" + "ErrLogger.txt", System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    fsN.Close();

                    System.IO.StreamWriter objStreamWriter = new System.IO.StreamWriter(_Path + @"\" + "ErrLogger.txt");
                    objStreamWriter.Write(DateTime.Now.ToString() + ": " + _ModuleName + ": " + _ProcedureName + ": " + exp.Message + System.Environment.NewLine);
                    objStreamWriter.Close();
                }
            }
        }

        /// <summary>
        /// 1. This function can provide the signed fromhex conversion.
        /// </summary>
        /// <param name="value">the value.</param>
        /// <returns></returns>
        private static int FromHex(string value)
        {
            // Convert.ToInt32 with base 16 accepts upper- or lower-case digits and an optional
            // "0x" prefix. More than eight hex digits throw OverflowException and invalid
            // characters throw FormatException. Eight digits that start with 8 to F already give a
            // negative int.
            int ret = Convert.ToInt32(value, 16);
            // Values up to 0x7FFFFF are returned as they are. Larger values treat bit 23 as a sign
            // bit and OR in ~0xFFFFFF (0xFF000000). Examples: "FFFFFF" is 16777215 and becomes -1;
            // "800000" becomes -8388608; "7FFFFF" stays 8388607. A negative ret from an
            // eight-digit input passes through unchanged.
            return ret <= 0x7FFFFF ?
                   ret :
                   ret | ~0xFFFFFF;
        }

        /// <summary>
        /// 1. This function converts the string to little endian System.
        /// </summary>
        /// <param name="num">the num.</param>
        /// <returns></returns>
        private string LittleEndianbyte(string num)
        {
            // The parsed value must fit in a byte, so anything above 0xFF throws
            // OverflowException, and "FF" is the largest value accepted.
            byte Value1 = Convert.ToByte(num, 16);
            // BitConverter has no byte overload, so Value1 is widened to a larger integer type and
            // the array holds more than one byte. On a little-endian machine the input byte comes
            // first and zero bytes follow, so "1A" gives "1A00".
            byte[] arr = BitConverter.GetBytes(Value1);
            string result = "";

            foreach (byte t in arr)
            {
                // "X2" writes each byte as exactly two upper-case hex digits, so the result is
                // always twice as many characters as the array has bytes.
                result += t.ToString("X2");
            }
            return result;
        }

        /// <summary>
        /// 1. This function converts the string to little endian System.
        /// </summary>
        /// <param name="num">the num.</param>
        /// <returns></returns>
        private string LittleEndian(string num)
        {
            // The hex text is parsed as a 32-bit int, so up to eight hex digits are accepted; a
            // shorter input is zero-filled at the high end.
            int value = Convert.ToInt32(num, 16);
            // GetBytes returns all four bytes in the machine's byte order. On a little-endian
            // machine "12345678" yields 78 56 34 12, giving "78563412". Because the four-byte
            // width is kept, "1234" gives "34120000".
            byte[] bytes = BitConverter.GetBytes(value);
            string result = "";

            foreach (byte t in bytes)
            {
                result += t.ToString("X2");
            }

            return result;

        }

        /// <summary>
        /// 1. This function converts the string to a 64bit little endian value.
        /// </summary>
        /// <param name="num">the num.</param>
        /// <returns></returns>
        private string LittleEndian16bitInteger(string num)
        {
            // Parsing as a 64-bit long allows up to sixteen hex digits. GetBytes returns all eight
            // bytes, so the output is always sixteen characters; on a little-endian machine "1234"
            // gives "3412000000000000".
            long value = Convert.ToInt64(num, 16);
            byte[] bytes = BitConverter.GetBytes(value);
            string result = "";

            foreach (byte t in bytes)
            {
                result += t.ToString("X2");
            }

            return result;

        }

        /// <summary>
        /// 1. This function seprates two digits from Hex value.
        /// </summary>
        /// <param name="Hex">the Hex.</param>
        /// <returns></returns>
        private string HextoBCD(string Hex)
        {
            string result = "";
            // The array size is the input length divided by two, rounded up: both a six-character
            // and a five-character input give three pieces.
            string[] values = new string[Hex.Length / 2 + ((Hex.Length % 2 == 0) ? 0 : 1)];
            for (int i = 0; i < values.Length; i++)
            {
                // Pieces are cut two characters at a time from the left, and only the last piece
                // of an odd-length input has a single character. For "12345" the pieces are "12",
                // "34" and "5".
                values[i] = Hex.Substring(i * 2, ((i * 2 + 2) > Hex.Length) ? 1 : 2);
            }
            // The pieces are joined in reverse order without swapping the characters inside each
            // piece. So "123456" becomes "563412" and "12345" becomes "53412"; an empty input
            // gives an empty string.
            for (int i = 0; i < values.Length; i++) { result += values[values.Length - (i + 1)]; }
            return result;
        }

        /// <summary>
        /// 1. This function read VIFE Table and generates exact reading for the Value.
        /// </summary>
        /// <param name="VIFE">the VIFE.</param>
        /// <param name="VIFENo">the VIFENo.</param>
        /// <param name="VIF">the VIF.</param>
        /// <returns></returns>
        private string ReadVIFETable(string VIFE, int VIFENo, string VIF)
        {
            // 1111 1011
            if (VIF == "11111011")
            {
                // This is the table for VIF 11111011 (0xFB). VIFE is expected to be an 8-character
                // string of '0' and '1'. Every comparison uses Substring(1), the seven bits after
                // the leading bit, so the leading bit never affects the label. The else-if chain
                // is tested from top to bottom, the first match adds its label to VIFE1, and codes
                // that are not listed get "Reserved". Example: "10001000" gives "0001000", which
                // adds "Energy-GJ".
                if (VIFE.Substring(1) == "0000000" | VIFE.Substring(1) == "0000001")
                    VIFE1.Add("Energy-Mwh");
                else if (VIFE.Substring(1) == "0000010" | VIFE.Substring(1) == "0000011")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0000100" | VIFE.Substring(1) == "0000101" | VIFE.Substring(1) == "0000110" | VIFE.Substring(1) == "0000111")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0001000" | VIFE.Substring(1) == "0001001")
                    VIFE1.Add("Energy-GJ");
                else if (VIFE.Substring(1) == "0001010" | VIFE.Substring(1) == "0001011")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0001100" | VIFE.Substring(1) == "0001101" | VIFE.Substring(1) == "0001110" | VIFE.Substring(1) == "0001111")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0010000" | VIFE.Substring(1) == "0010001")
                    VIFE1.Add("Volume-m³");
                else if (VIFE.Substring(1) == "0010010" | VIFE.Substring(1) == "0010011")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0010100" | VIFE.Substring(1) == "0010101" | VIFE.Substring(1) == "0010110" | VIFE.Substring(1) == "0010101")
                    VIFE1.Add("Reserved");
                else if (VIFE.Substring(1) == "0011000" | VIFE.Substring(1) == "0011001")
                    VIFE1.Add("Mass-t");
                else if (VIFE.Substring(1) == "0100001")
                    VIFE1.Add("Volume-feet^3");
                else if (VIFE.Substring(1) == "0100010")
                    VIFE1.Add("Volume-AmericanGallon");
                else if (VIFE.Substring(1) == "0100011")
                    VIFE1.Add("Volume-AmericanGallon ");
                else if (VIFE.Substring(1) == "0100100")
                    VIFE1.Add("Volumeflow-AmericanGallon/m");
                else if (VIFE.Substring(1) == "0100101")
                    VIFE1.Add("Volumeflow-AmericanGallon/m");
                else if (VIFE.Substring(1) == "0100110")
                    VIFE1.Add("Volumeflow-AmericanGallon/h");
                else if (VIFE.Substring(1) == "0101000" | VIFE.Substring(1) == "0101001")
                    VIFE1.Add("Power-MW");
                else if (VIFE.Substring(1) == "0110000" | VIFE.Substring(1) == "0110001")
                    VIFE1.Add("Power-GJ/h");
                else if (VIFE.Substring(1) == "1011000" | VIFE.Substring(1) == "1011001" | VIFE.Substring(1) == "1011010" | VIFE.Substring(1) == "1011011")
                    VIFE1.Add("FlowTemperature-F");
                else if (VIFE.Substring(1) == "1011100" | VIFE.Substring(1) == "1011101" | VIFE.Substring(1) == "1011110" | VIFE.Substring(1) == "1011111")
                    VIFE1.Add("ReturnTemperature-F");
                else if (VIFE.Substring(1) == "1100000" | VIFE.Substring(1) == "1100001" | VIFE.Substring(1) == "1100010" | VIFE.Substring(1) == "1100011")
                    VIFE1.Add("Temperaturediffence-F");
                else if (VIFE.Substring(1) == "1100100" | VIFE.Substring(1) == "1100101" | VIFE.Substring(1) == "1100110" | VIFE.Substring(1) == "1100111")
                    VIFE1.Add("ExternalTemperature-F");
                else if (VIFE.Substring(1) == "1110000" | VIFE.Substring(1) == "1110001" | VIFE.Substring(1) == "1110010" | VIFE.Substring(1) == "1110011")
                    VIFE1.Add("Cold/WarmTemplimt-F");
                else if (VIFE.Substring(1) == "1110100" | VIFE.Substring(1) == "1110101" | VIFE.Substring(1) == "1110110" | VIFE.Substring(1) == "1110111")
                    VIFE1.Add("Cold/WarmTemplimt-C");
                else if (VIFE.Substring(1) == "1111000" | VIFE.Substring(1) == "1111001" | VIFE.Substring(1) == "1111010" | VIFE.Substring(1) == "1111011" | VIFE.Substring(1) == "1111100" |
                         VIFE.Substring(1) == "1111101" | VIFE.Substring(1) == "1111110" | VIFE.Substring(1) == "1111111")
                    VIFE1.Add("Cum.CountMaxPower-W");
                else
                    VIFE1.Add("Reserved");
            }

            //// 1111 1101
            else if (VIF == "11111101")
            {
                // For VIF 11111101 (0xFD) the seven low bits select from a second label table.
                // Codes that differ only in their last bits are grouped by an outer condition and
                // resolved by an inner chain, so each call still adds one label. Example:
                // "00101101" gives "0101101", which adds "Duration_Since_LastReadout-Minute".
                if (VIFE.Substring(1) == "0000000" | VIFE.Substring(1) == "0000001" | VIFE.Substring(1) == "0000010" | VIFE.Substring(1) == "0000011")
                    VIFE1.Add("CreditCurrency-Untis");
                else if (VIFE.Substring(1) == "0000100" | VIFE.Substring(1) == "0000101" | VIFE.Substring(1) == "0000110" | VIFE.Substring(1) == "0000111")
                    VIFE1.Add("DebitCurrency-Units");
                else if (VIFE.Substring(1) == "0001000")
                    VIFE1.Add("Access_No");
                else if (VIFE.Substring(1) == "0001001")
                    VIFE1.Add("Medium");
                else if (VIFE.Substring(1) == "0001010")
                    VIFE1.Add("Manufacturer");
                else if (VIFE.Substring(1) == "0001011")
                    VIFE1.Add("ParameterID");
                else if (VIFE.Substring(1) == "0001100")
                    VIFE1.Add("Model/Version");
                else if (VIFE.Substring(1) == "0001101")
                    VIFE1.Add("Hardware_Version");
                else if (VIFE.Substring(1) == "0001110")
                    VIFE1.Add("Firmware_Version");
                else if (VIFE.Substring(1) == "0001111")
                    VIFE1.Add("Software_Version");
                else if (VIFE.Substring(1) == "0010000")
                    VIFE1.Add("Customer_Location");
                else if (VIFE.Substring(1) == "0010001")
                    VIFE1.Add("Customer_Name");
                else if (VIFE.Substring(1) == "0010010")
                    VIFE1.Add("Access_Code_User");
                else if (VIFE.Substring(1) == "0010011")
                    VIFE1.Add("Access_Code_Operator");
                else if (VIFE.Substring(1) == "0010100")
                    VIFE1.Add("Access_Code_System_Operator");
                else if (VIFE.Substring(1) == "0010101")
                    VIFE1.Add("Access_Code_Developer");
                else if (VIFE.Substring(1) == "0010110")
                    VIFE1.Add("Password");
                else if (VIFE.Substring(1) == "0010111")
                    VIFE1.Add("Error_Flag");
                else if (VIFE.Substring(1) == "0011000")
                    VIFE1.Add("Error_Mask");
                else if (VIFE.Substring(1) == "0011010")
                    VIFE1.Add("Digital_Output");
                else if (VIFE.Substring(1) == "0011011")
                    VIFE1.Add("Digital_Input");
                else if (VIFE.Substring(1) == "0011100")
                    VIFE1.Add("Baudrate");
                else if (VIFE.Substring(1) == "0011101")
                    VIFE1.Add("Response_Delaytime");
                else if (VIFE.Substring(1) == "0011110")
                    VIFE1.Add("Retry");
                else if (VIFE.Substring(1) == "0100000")
                    VIFE1.Add("First_Storage");
                else if (VIFE.Substring(1) == "0100001")
                    VIFE1.Add("Last_Storage");
                else if (VIFE.Substring(1) == "0100010")
                    VIFE1.Add("SizeofStorage");
                else if (VIFE.Substring(1) == "0100100" | VIFE.Substring(1) == "0100101" | VIFE.Substring(1) == "0100110" | VIFE.Substring(1) == "0100111")
                {
                    // The last two bits pick the time unit: 00 second, 01 minute, 10 hour, 11 day.
                    if (VIFE.Substring(1) == "0100100")
                        VIFE1.Add("SizeofStorage_Second");
                    else if (VIFE.Substring(1) == "0100101")
                        VIFE1.Add("SizeofStorage_Minute");
                    else if (VIFE.Substring(1) == "0100110")
                        VIFE1.Add("SizeofStorage_Hour");
                    else if (VIFE.Substring(1) == "0100111")
                        VIFE1.Add("SizeofStorage_day");
                }
                else if (VIFE.Substring(1) == "0101000")
                    VIFE1.Add("StorageInterval_Month");
                else if (VIFE.Substring(1) == "0101001")
                    VIFE1.Add("StorageInterval_Year");
                else if (VIFE.Substring(1) == "0101100" | VIFE.Substring(1) == "0101101" | VIFE.Substring(1) == "0101110" | VIFE.Substring(1) == "0101111")
                {
                    // Same two-bit unit pattern as the storage sizes above, here for the time
                    // since the last readout.
                    if (VIFE.Substring(1) == "0101100")
                        VIFE1.Add("Duration_Since_LastReadout-Second");
                    else if (VIFE.Substring(1) == "0101101")
                        VIFE1.Add("Duration_Since_LastReadout-Minute");
                    else if (VIFE.Substring(1) == "0101110")
                        VIFE1.Add("Duration_Since_LastReadout-Hour");
                    else if (VIFE.Substring(1) == "0101111")
                        VIFE1.Add("Duration_Since_LastReadout-day");
                }
                else if (VIFE.Substring(1) == "0110000")
                    VIFE1.Add("Starting_Date-Time_of_Tariff");
                else if (VIFE.Substring(1) == "0110000" | VIFE.Substring(1) == "0110001" | VIFE.Substring(1) == "0110010" | VIFE.Substring(1) == "0110011")
                {
                    if (VIFE.Substring(1) == "0110000")
                        VIFE1.Add("Duration_of_Tariff_Second");
                    else if (VIFE.Substring(1) == "0110001")
                        VIFE1.Add("Duration_of_Tariff-Minute");
                    else if (VIFE.Substring(1) == "0110010")
                        VIFE1.Add("Duration_of_Tariff-Hour");
                    else if (VIFE.Substring(1) == "0110011")
                        VIFE1.Add("Duration_of_Tariff-day");
                }
                else if (VIFE.Substring(1) == "0110100" | VIFE.Substring(1) == "0110101" | VIFE.Substring(1) == "0110110" | VIFE.Substring(1) == "0110111")
                {
                    // Same two-bit second, minute, hour, day pattern, here for the tariff period;
                    // months and years follow as separate codes below.
                    if (VIFE.Substring(1) == "0110100")
                        VIFE1.Add("Period_of_Tariff-Second");
                    else if (VIFE.Substring(1) == "0110101")
                        VIFE1.Add("Period_of_Tariff-Minute");
                    else if (VIFE.Substring(1) == "0110110")
                        VIFE1.Add("Period_of_Tariff-Hour");
                    else if (VIFE.Substring(1) == "0110111")
                        VIFE1.Add("Period_of_Tariff-day");
                }
                else if (VIFE.Substring(1) == "0111000")
                    VIFE1.Add("Period_of_Tariff-Months");
                else if (VIFE.Substring(1) == "0111001")
                    VIFE1.Add("Period_of_Tariff-Years");
                else if (VIFE.Substring(1) == "0111010")
                    VIFE1.Add("Dimensionless_NoVIF");
                else if (VIFE.Substring(1) == "1000000" | VIFE.Substring(1) == "1000001" | VIFE.Substring(1) == "1000010" | VIFE.Substring(1) == "1000011" | VIFE.Substring(1) == "1000100" |
                         VIFE.Substring(1) == "1000101" | VIFE.Substring(1) == "1000110" | VIFE.Substring(1) == "1000111" | VIFE.Substring(1) == "1001000" | VIFE.Substring(1) == "1001001" |
                         VIFE.Substring(1) == "1001010" | VIFE.Substring(1) == "1001011" | VIFE.Substring(1) == "1001100" | VIFE.Substring(1) == "1001101" | VIFE.Substring(1) == "1001110" | VIFE.Substring(1) == "1001111")
                    VIFE1.Add("Volts-9");
                else if (VIFE.Substring(1) == "1010000" | VIFE.Substring(1) == "1010001" | VIFE.Substring(1) == "1010010" | VIFE.Substring(1) == "1010011" | VIFE.Substring(1) == "1010100" |
                         VIFE.Substring(1) == "1010101" | VIFE.Substring(1) == "1010110" | VIFE.Substring(1) == "1010111" | VIFE.Substring(1) == "1011000" | VIFE.Substring(1) == "1011001" |
                         VIFE.Substring(1) == "1011010" | VIFE.Substring(1) == "1011011" | VIFE.Substring(1) == "1011100" | VIFE.Substring(1) == "1011101" | VIFE.Substring(1) == "1011110" | VIFE.Substring(1) == "1011111")
                    VIFE1.Add("Amps-12");
                else if (VIFE.Substring(1) == "1100000")
                    VIFE1.Add("Reset_Counter");
                else if (VIFE.Substring(1) == "1100001")
                    VIFE1.Add("Cummlation_Counter");
                else if (VIFE.Substring(1) == "1100010")
                    VIFE1.Add("Control_Signal");
                else if (VIFE.Substring(1) == "1100011")
                    VIFE1.Add("Day_of_Week");
                else if (VIFE.Substring(1) == "1100100")
                    VIFE1.Add("Week_No");
                else if (VIFE.Substring(1) == "1100101")
                    VIFE1.Add("Time_Point_of_Day_Change");
                else if (VIFE.Substring(1) == "1100110")
                    VIFE1.Add("State_of_Parameter_Activation");
                else if (VIFE.Substring(1) == "1100111")
                    VIFE1.Add("Special_Supply_of_Information");
                else if (VIFE.Substring(1) == "1101000" | VIFE.Substring(1) == "1101001" | VIFE.Substring(1) == "1101010" | VIFE.Substring(1) == "1101011")
                {
                    // Here the last two bits pick hour, day, month or year, a different unit set
                    // from the second-to-day groups above.
                    if (VIFE.Substring(1) == "1101000")
                        VIFE1.Add("Duration_Since_Last_Cumulation-Hour");
                    else if (VIFE.Substring(1) == "1101001")
                        VIFE1.Add("Duration_Since_Last_Cumulation-Day");
                    else if (VIFE.Substring(1) == "1101010")
                        VIFE1.Add("Duration_Since_Last_Cumulation-Month");
                    else if (VIFE.Substring(1) == "1101011")
                        VIFE1.Add("Duration_Since_Last_Cumulation-Year");
                }
                else if (VIFE.Substring(1) == "1101100" | VIFE.Substring(1) == "1101101" | VIFE.Substring(1) == "1101110" | VIFE.Substring(1) == "1101111")
                {
                    // Same hour, day, month, year pattern, here for battery operation time.
                    if (VIFE.Substring(1) == "1101100")
                        VIFE1.Add("Operation_Time_Batery-Hour");
                    else if (VIFE.Substring(1) == "1101101")
                        VIFE1.Add("Operation_Time_Batery-Day");
                    else if (VIFE.Substring(1) == "1101110")
                        VIFE1.Add("Operation_Time_Batery-Month");
                    else if (VIFE.Substring(1) == "1101111")
                        VIFE1.Add("Operation_Time_Batery-Year");
                }
                else if (VIFE.Substring(1) == "1110000")
                    VIFE1.Add("Date_and_Time_of_Battery_Change");
                else
                    VIFE1.Add("Reserved");
            }

            else
            {
                // Any other VIF, null included, uses this general table. VIFE needs at least three
                // characters here because Substring(1, 2) reads bits 1 and 2. When those two bits
                // are "00", the code is resolved entirely inside this block and unlisted values
                // become "Reserved". Every comparison after the block therefore only sees codes
                // that start with 01 or 1.
                if (VIFE.Substring(1, 2) == "00")
                {
                    // The 00 group holds error codes. Example: "00000101" gives "0000101", which
                    // adds "Function_Not_Implemented".
                    if (VIFE.Substring(1) == "0000000")
                        VIFE1.Add("None");
                    else if (VIFE.Substring(1) == "0000001")
                        VIFE1.Add("Too_Many_DIFE");
                    else if (VIFE.Substring(1) == "0000010")
                        VIFE1.Add("Storage_No_Not_Implemented");
                    else if (VIFE.Substring(1) == "0000011")
                        VIFE1.Add("Unit_No_Not_Implemented");
                    else if (VIFE.Substring(1) == "0000100")
                        VIFE1.Add("Tariff_Not_Implemented");
                    else if (VIFE.Substring(1) == "0000101")
                        VIFE1.Add("Function_Not_Implemented");
                    else if (VIFE.Substring(1) == "0000110")
                        VIFE1.Add("Data_Class_Not_Implemented");
                    else if (VIFE.Substring(1) == "0000111")
                        VIFE1.Add("Data_Size_Not_Implemented");
                    else if (VIFE.Substring(1) == "0001011")
                        VIFE1.Add("Too_Many_VIFE");
                    else if (VIFE.Substring(1) == "0001100")
                        VIFE1.Add("Illegal_VIF_Group");
                    else if (VIFE.Substring(1) == "0001101")
                        VIFE1.Add("Illegal_VIF_Exponent");
                    else if (VIFE.Substring(1) == "0001110")
                        VIFE1.Add("VIF-DIF_Mismatch");
                    else if (VIFE.Substring(1) == "0001111")
                        VIFE1.Add("Unimplemented_Action");
                    else if (VIFE.Substring(1) == "0010101")
                        VIFE1.Add("NoDataAvailable");
                    else if (VIFE.Substring(1) == "0010110")
                        VIFE1.Add("DataOverFlow");
                    else if (VIFE.Substring(1) == "0010111")
                        VIFE1.Add("DataUnderFlow");
                    else if (VIFE.Substring(1) == "0011000")
                        VIFE1.Add("DataError");
                    else if (VIFE.Substring(1) == "0011100")
                        VIFE1.Add("Premature_End_of_Record");
                    else
                    {
                        // Gaps in the error list, for example 0001000, fall through to this label.
                        VIFE1.Add("Reserved");
                    }
                }
                else if (VIFE.Substring(1) == "0100000")
                    VIFE1.Add("PerSecond");
                else if (VIFE.Substring(1) == "0100001")
                    VIFE1.Add("PerMinute");
                else if (VIFE.Substring(1) == "0100010")
                    VIFE1.Add("PerHour");
                else if (VIFE.Substring(1) == "0100011")
                    VIFE1.Add("PerDay");
                else if (VIFE.Substring(1) == "0100100")
                    VIFE1.Add("PerWeek");
                else if (VIFE.Substring(1) == "0100101")
                    VIFE1.Add("PerMonth");
                else if (VIFE.Substring(1) == "0100110")
                    VIFE1.Add("PerYear");
                else if (VIFE.Substring(1) == "0100111")
                    VIFE1.Add("PerRevolutionorMeasurement");
                else if (VIFE.Substring(1) == "0101000" | VIFE.Substring(1) == "0101001")
                {
                    // The last bit picks the label: 0 adds the not-incremented pulse-input label
                    // and 1 adds the incremented one.
                    if (VIFE.Substring(1) == "0101000")
                        VIFE1.Add("Pulse_Input_Not_Incremented");
                    else
                        VIFE1.Add("Pulse_Input_Incremented");
                }
                else if (VIFE.Substring(1) == "0101010" | VIFE.Substring(1) == "0101011")
                {
                    // Same last-bit split as the pulse input pair, here for pulse output.
                    if (VIFE.Substring(1) == "0101010")
                        VIFE1.Add("Pulse_Output_Not_Incremented");
                    else
                        VIFE1.Add("Pulse_Output_Incremented");
                }
                else if (VIFE.Substring(1) == "0101100")
                    VIFE1.Add("PerLitre");
                else if (VIFE.Substring(1) == "0101101")
                    VIFE1.Add("Perm³");
                else if (VIFE.Substring(1) == "0101110")
                    VIFE1.Add("PerKg");
                else if (VIFE.Substring(1) == "0101111")
                    VIFE1.Add("PerKelvin");
                else if (VIFE.Substring(1) == "0110000")
                    VIFE1.Add("PerKWh");
                else if (VIFE.Substring(1) == "0110001")
                    VIFE1.Add("PerGJ");
                else if (VIFE.Substring(1) == "0110010")
                    VIFE1.Add("PerkW");
                else if (VIFE.Substring(1) == "0110011")
                    VIFE1.Add("PerKelvinLitre");
                else if (VIFE.Substring(1) == "0110100")
                    VIFE1.Add("PerVolt");
                else if (VIFE.Substring(1) == "0110101")
                    VIFE1.Add("PerAmps");
                else if (VIFE.Substring(1) == "0110110")
                    VIFE1.Add("multipliedbysek");
                else if (VIFE.Substring(1) == "0110111")
                    VIFE1.Add("multipliedbysek-V");
                else if (VIFE.Substring(1) == "0111000")
                    VIFE1.Add("multipliedbysek-A");
                else if (VIFE.Substring(1) == "0111001")
                    VIFE1.Add("StartDate");
                else if (VIFE.Substring(1) == "0111010")
                    VIFE1.Add("VIF_Contain_Uncorrected_Unit_Instead_of_Corrected_Unit");
                else if (VIFE.Substring(1) == "0111011")
                    VIFE1.Add("Accumulation_only_if_Positive_Contributions");
                else if (VIFE.Substring(1) == "0111100")
                    VIFE1.Add("Accumuation_of_ABS_Value_only_if_Negative_Contribution");
                else if (VIFE.Substring(1) == "1000000")
                    VIFE1.Add("Lower_Limit_Value");
                else if (VIFE.Substring(1) == "1001000")
                    VIFE1.Add("Upper_Limit_Value");
                else if (VIFE.Substring(1) == "1000001")
                    VIFE1.Add("ExceedsLowerLimit");
                else if (VIFE.Substring(1) == "1001001")
                    VIFE1.Add("ExceedsUpperLimit");
                else if (VIFE.Substring(1) == "1000010")
                    VIFE1.Add("Lower_Limit_ExceedFirstDateBegin");
                else if (VIFE.Substring(1) == "1001010")
                    VIFE1.Add("Upper_Limit_ExceedFirstDateBegin");
                else if (VIFE.Substring(1) == "1000110")
                    VIFE1.Add("Lower_Limit_ExceedLastDateBegin");
                else if (VIFE.Substring(1) == "1001110")
                    VIFE1.Add("Upper_Limit_ExceedLastDateBegin");
                else if (VIFE.Substring(1) == "1000011")
                    VIFE1.Add("Lower_Limit_ExceedFirstDateEnd");
                else if (VIFE.Substring(1) == "1001011")
                    VIFE1.Add("Upper_Limit_ExceedFirstDateEnd");
                else if (VIFE.Substring(1) == "1000111")
                    VIFE1.Add("Lower_Limit_ExceedLastDateEnd");
                else if (VIFE.Substring(1) == "1001111")
                    VIFE1.Add("Upper_Limit_ExceedLastDateEnd");
                else if (VIFE.Substring(1) == "1010000")
                    VIFE1.Add("lowerlimit_exceedfirstsecond");
                else if (VIFE.Substring(1) == "1010001")
                    VIFE1.Add("lowerlimit_exceedfirstminute");
                else if (VIFE.Substring(1) == "1010010")
                    VIFE1.Add("lowerlimit_exceedfirsthour");
                else if (VIFE.Substring(1) == "1010011")
                    VIFE1.Add("lowerlimit_exceedfirstday");
                else if (VIFE.Substring(1) == "1010100")
                    VIFE1.Add("lowerlimit_exceedlastsecond");
                else if (VIFE.Substring(1) == "1010101")
                    VIFE1.Add("lowerlimit_exceedlastminute");
                else if (VIFE.Substring(1) == "1010110")
                    VIFE1.Add("lowerlimit_exceedlasthour");
                else if (VIFE.Substring(1) == "1010111")
                    VIFE1.Add("lowerlimit_exceedlastday");
                else if (VIFE.Substring(1) == "1011000")
                    VIFE1.Add("upperlimit_exceedfirstsecond");
                else if (VIFE.Substring(1) == "1011001")
                    VIFE1.Add("upperlimit_exceedfirstminute");
                else if (VIFE.Substring(1) == "1011010")
                    VIFE1.Add("upperlimit_exceedfirsthour");
                else if (VIFE.Substring(1) == "1011011")
                    VIFE1.Add("upperlimit_exceedfirstday");
                else if (VIFE.Substring(1) == "1011100")
                    VIFE1.Add("upperlimit_exceedlastsecond");
                else if (VIFE.Substring(1) == "1011101")
                    VIFE1.Add("upperlimit_exceedlastminute");
                else if (VIFE.Substring(1) == "1011110")
                    VIFE1.Add("upperlimit_exceedlasthour");
                else if (VIFE.Substring(1) == "1011111")
                    VIFE1.Add("upperlimit_exceedlastday");
                else if (VIFE.Substring(1) == "1100000")
                    VIFE1.Add("firstsecond");
                else if (VIFE.Substring(1) == "1100001")
                    VIFE1.Add("firstminutes");
                else if (VIFE.Substring(1) == "1100010")
                    VIFE1.Add("firsthour");
                else if (VIFE.Substring(1) == "1100011")
                    VIFE1.Add("firstday");
                else if (VIFE.Substring(1) == "1100100")
                    VIFE1.Add("lastsecond");
                else if (VIFE.Substring(1) == "1100101")
                    VIFE1.Add("lastminute");
                else if (VIFE.Substring(1) == "1100110")
                    VIFE1.Add("lasthour");
                else if (VIFE.Substring(1) == "1100111")
                    VIFE1.Add("lastday");
                else if (VIFE.Substring(1) == "1101010")
                    VIFE1.Add("firstbegindate");
                else if (VIFE.Substring(1) == "1101011")
                    VIFE1.Add("firstenddate");
                else if (VIFE.Substring(1) == "1101110")
                    VIFE1.Add("lastbegindate");
                else if (VIFE.Substring(1) == "1101111")
                    VIFE1.Add("end*of*last");
                else if (VIFE.Substring(1) == "1110000")
                    VIFE1.Add("MultiplicationFactor");
                else if (VIFE.Substring(1) == "1111000")
                    VIFE1.Add("Addictive_Correction_Constant");
                else if (VIFE.Substring(1) == "1111101")
                    VIFE1.Add("MultiplicationFactor");
                else if (VIFE.Substring(1) == "1111110")
                    VIFE1.Add("Future_value");
                else if (VIFE.Substring(1) == "1111111")
                    VIFE1.Add("ManufactureSpecificData");
                else
                    VIFE1.Add("Reserved");
            }

            // After the label is added, the result depends only on the leading character of VIFE.
            // Example: "00101101" returns "0" and "10001000" returns "1".
            string extention = "";
            // Convert.ToInt32 on the one-character text throws FormatException for a non-digit. A
            // digit other than 0 or 1, such as '2', goes through the else and gives "0".
            int VIFE1stBit = Convert.ToInt32(VIFE.Substring(0, 1));
            if (VIFE1stBit == 1)
            {
                extention = "1";
            }
            else
                extention = "0";
            return extention;
        }

        /// <summary>
        /// 1. This function read DIFE Table and store the calculated value in the arraylist.
        /// </summary>
        /// <param name="DIFE">the DIFE.</param>
        /// <param name="DIFENo">the DIFENo.</param>
        /// <returns></returns>
        private string ReadDIFETable(string DIFE, int DIFENo)
        {
            string extention = "0";
            ArrayList temp = new ArrayList();
            // DIFENo values 0 to 9 select the fields DIFE1 to DIFE10. Any other number leaves temp
            // as the new empty ArrayList created above.
            if (DIFENo == 0)
                temp = DIFE1;
            else if (DIFENo == 1)
                temp = DIFE2;
            else if (DIFENo == 2)
                temp = DIFE3;
            else if (DIFENo == 3)
                temp = DIFE4;
            else if (DIFENo == 4)
                temp = DIFE5;
            else if (DIFENo == 5)
                temp = DIFE6;
            else if (DIFENo == 6)
                temp = DIFE7;
            else if (DIFENo == 7)
                temp = DIFE8;
            else if (DIFENo == 8)
                temp = DIFE9;
            else if (DIFENo == 9)
                temp = DIFE10;

            // Only the leading character of DIFE decides the result. DIFE must not be empty, or
            // Substring(0, 1) throws.
            extention = DIFE.Substring(0, 1);
            // As in the VIFE reader, a non-digit leading character throws FormatException and any
            // digit other than 1 returns "0". Examples: "10000100" returns "1" and "00000100"
            // returns "0".
            int Dife = Convert.ToInt32(extention);
            if (Dife == 1)
            {
                return extention = "1";
            }
            else
                return extention = "0";
        }

        /// <summary>
        /// 1. This function returns -1 for every storage number.
        /// </summary>
        /// <param name="_stNo">the _stNo.</param>
        /// <param name="_dif">the _dif.</param>
        /// <returns></returns>
        private long Decodestoragenumber(int _stNo, string _dif)
        {
            // Neither argument is read, and every call returns -1.
            return -1;
        }

        /// <summary>
        /// 1. This Function returns the Decimal Value for binary Value. It Converts binary to Decimal.
        /// </summary>
        /// <param name="Binary">the Binary.</param>
        /// <returns></returns>
        private int BinaryToDecimal(int Binary)
        {
            // The decimal digits of Binary are read as bits, least significant first; base1 holds
            // the weight of the current digit.
            int dig, base1 = 0;
            int _Decimal = 0;
            base1 = 1;
            // Zero or negative input skips the loop, so the result is 0.
            while (Binary > 0)
            {
                // Each pass takes the last decimal digit, multiplies it by the current power of
                // two and adds the product. Example: 1011 gives 1·1 + 1·2 + 0·4 + 1·8 = 11. Digits
                // above 1 are weighted too, so 12 gives 2·1 + 1·2 = 4.
                dig = Binary % 10;
                _Decimal += dig * base1;
                Binary = Binary / 10;
                // An int has at most ten decimal digits, so the largest all-ones input,
                // 1111111111, gives 1023, and base1 never goes past 1024.
                base1 = base1 * 2;
            }
            return _Decimal;
        }

        /// <summary>
        /// 1. This function decodes the manufacturer ID.
        /// </summary>
        /// <param name="buffer">the buffer.</param>
        /// <param name="_startByte">the _startByte.</param>
        /// <returns></returns>
        private string decodeManufacturerId(byte[] buffer, int _startByte)
        {
            string result = "";
            // The two bytes at _startByte are combined little-endian, with the first byte as the
            // low byte. The increments change only the local copy of _startByte, not the caller's
            // index. buffer needs at least _startByte + 2 bytes, or an IndexOutOfRangeException is
            // thrown.
            int i = (buffer[_startByte++] & 0xFF) + ((buffer[_startByte++] & 0xFF) << 8);

            // Each letter is a 5-bit field where 1 maps to 'A' (1 + 64 = 65) and 26 maps to 'Z'. A
            // field of 0 gives '@', and 27 to 31 give '[' to '_'. After the two shifts, the third
            // mask keeps bits 10 to 14, so bit 15 is dropped.
            char first = (char)((i & 0x1f) + 64);
            i = i >> 5;
            char second = (char)((i & 0x1f) + 64);
            i = i >> 5;
            char third = (char)((i & 0x1f) + 64);

            // The lowest field becomes the last letter. Example: bytes 0x41, 0x0C make i = 0x0C41
            // = 3137, whose fields from low to high are 1, 2 and 3, so the result is "CBA".
            result = "" + third + second + first;

            return result;
        }
        #endregion
    }
}
