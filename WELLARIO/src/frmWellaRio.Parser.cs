/*
 * Decodes M-Bus long-frame replies given as hex text, builds the hex telegrams sent to meters, and
 * handles the form's log and button events. ReadPort_DataReceived appends received bytes to rxBuff
 * as spaced hex, and most telegram builders clear rxBuff, append computeCheckSum and the stop
 * byte, log the frame and return the bytes from HexStringToByteArray. ParseMBUSData finds and
 * checks the frame, fills the header fields and calls ReadDataRecord for each record, which turns
 * the DIF, DIFEs, VIF and VIFEs into text through CalculateFunctionField, CalculateDataField and
 * ReadVIFTable. These steps share class fields: storageNo, Tariff, DeviceUnit and _MFExponent are
 * overwritten for each record, while VIFE1 and the DIFE lists grow across one frame until the next
 * ParseMBUSData clears them. The search and read handlers parse the delays, open the link, lock
 * the controls with DisableComponents and then start the search or read.
 */
using System;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using System.Threading;
using System.IO.Ports;
using System.Net.Sockets;
using System.Linq;
using System.Collections;
using DevComponents.DotNetBar;

namespace WELLARIO
{
    public partial class frmWellaRio : Form
    {
        #region Supporting Functions

        /// <summary>
        /// Maps the medium byte of the fixed header to its display name. The byte arrives as two
        /// uppercase hex digits, as ParseMBUSData passes it with ToString("X2"). The values 10 to
        /// 15 and anything above 19 give "Reserved": "1A" gives "Reserved", and so would a
        /// lowercase "0a".
        /// </summary>
        private string MediumTable(string Medium)
        {
            string medium = "";

            if (Medium == "00")
                medium = "Other";
            else if (Medium == "01")
                medium = "Oil";
            else if (Medium == "02")
                medium = "Electricity";
            else if (Medium == "03")
                medium = "Gas";
            else if (Medium == "04")
                medium = "Heat Outlet";
            else if (Medium == "05")
                medium = "Steam";
            else if (Medium == "06")
                medium = "Hot Water";
            else if (Medium == "07")
                medium = "Water";
            else if (Medium == "08")
                medium = "Heat Cost Allocator";
            else if (Medium == "09")
                medium = "Compressed Air";
            else if (Medium == "0A")
                medium = "Cooling Load Meter Outlet";
            else if (Medium == "0B")
                medium = "Cooling Load Meter Inlet";
            else if (Medium == "0C")
                medium = "Heat Inlet";
            else if (Medium == "0D")
                medium = "Heat / Cooling Load Meter";
            else if (Medium == "0E")
                medium = "Bus / System";
            else if (Medium == "0F")
                medium = "Unknown Medium";
            else if (Medium == "10" | Medium == "11" | Medium == "12" | Medium == "13" | Medium == "14" | Medium == "15")
                medium = "Reserved";
            else if (Medium == "16")
                medium = "Cold Water";
            else if (Medium == "17")
                medium = "Dual Water";
            else if (Medium == "18")
                medium = "Pressure";
            else if (Medium == "19")
                medium = "AD Convertor";
            else
                medium = "Reserved";

            return medium;
        }

        /// <summary>
        /// Takes the seven low bits of a primary VIF as a binary string, since ReadDataRecord cuts
        /// off the extension bit, and returns "Description unit", which the caller splits at the
        /// first space. It also sets the shared _MFExponent, the decimal factor ReadDataRecord
        /// multiplies the raw value by. A code with no branch returns "", which the caller treats
        /// as an undecodable record.
        /// </summary>
        private string ReadVIFTable(string VIF)
        {
            string unit = "";
            string binary = "";

            // Reset here so that the time, date and identifier branches below, which set no scale,
            // hand back a factor of 1.
            _MFExponent = 1;
            if (VIF == "0000000" | VIF == "0000001" | VIF == "0000010" | VIF == "0000011" | VIF == "0000100" | VIF == "0000101" | VIF == "0000110" | VIF == "0000111")
            {// E 0000 nnn Energy 10(nnn3) Wh 0.001Wh to 10000Wh 
                unit = "Energy Wh";
                // The last three characters are the nnn bits. They are parsed as a decimal Int32
                // ("101" becomes 101), and BinaryToDecimal's result dec is the exponent, so the
                // factor is 10^(dec − 3): dec 0 gives 0.001 and dec 6 gives 1000.
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "0001000" | VIF == "0001001" | VIF == "0001010" | VIF == "0001011" | VIF == "0001100" | VIF == "0001101" | VIF == "0001110" | VIF == "0001111")
            {//E 0001 nnn Energy 10(nnn) J 0.001kJ to 10000kJ 
                unit = "Energy J";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                // No offset here, so dec 0 gives a factor of 1 and dec 3 gives 1000 J per count.
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec));
            }
            else if (VIF == "0010000" | VIF == "0010001" | VIF == "0010010" | VIF == "0010011" | VIF == "0010100" | VIF == "0010101" | VIF == "0010110" | VIF == "0010111")
            {//V 0010 nnn Volume 10(nnn6) m3 0.001l to 10000l 
                unit = "Volume m³";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                // Offset 6 puts the value in m³: dec 3 gives 0.001, one litre per count.
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 6));
            }
            else if (VIF == "0011000" | VIF == "0011001" | VIF == "0011010" | VIF == "0011011" | VIF == "0011100" | VIF == "0011101" | VIF == "0011110" | VIF == "0011111")
            {//M 0011 nnn Mass 10(nnn3) kg 0.001kg to 10000kg 
                unit = "Mass kg";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "0100000" | VIF == "0100001" | VIF == "0100010" | VIF == "0100011")
            {//0100 00nn On Time nn = 00 seconds nn = 01 minutes nn = 10 hours nn = 11 days 
                // Time units carry no scale. The last two bits only pick the unit name, and
                // _MFExponent stays 1.
                if (VIF == "0100000")
                { unit = "OnTime Second"; }
                else if (VIF == "0100001")
                { unit = "OnTime Minute"; }
                else if (VIF == "0100010")
                { unit = "OnTime Hour"; }
                else if (VIF == "0100011")
                { unit = "OnTime Day"; }
            }
            else if (VIF == "0100100" | VIF == "0100101" | VIF == "0100110" | VIF == "0100111")
            {//0100 01nn Operating Time coded like OnTime 
                if (VIF == "0100100")
                { unit = "OperatingTime Second"; }
                else if (VIF == "0100101")
                { unit = "OperatingTime Minute"; }
                else if (VIF == "0100110")
                { unit = "OperatingTime Hour"; }
                else if (VIF == "0100111")
                { unit = "OperatingTime Day"; }
            }
            else if (VIF == "0101000" | VIF == "0101001" | VIF == "0101010" | VIF == "0101011" | VIF == "0101100" | VIF == "0101101" | VIF == "0101110" | VIF == "0101111")
            {//0101 nnnn P Power 10nnnn – 3 W 0.001W to 10000W 
                unit = "Power W";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                // Same scaling as energy in Wh, 10^(dec − 3), so dec 3 gives 1 W per count.
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "0110000" | VIF == "0110001" | VIF == "0110010" | VIF == "0110011" | VIF == "0110100" | VIF == "0110101" | VIF == "0110110" | VIF == "0110111")
            {//0110 nnnn Power 10nnnn J/h 0.001kJ/h to 10000kJ/h 
                unit = "Power J/h";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec));
            }
            else if (VIF == "0111000" | VIF == "0111001" | VIF == "0111010" | VIF == "0111011" | VIF == "0111100" | VIF == "0111101" | VIF == "0111110" | VIF == "0111111")
            {//0111 nnnn Volume Flow 10nnnn-6 m3/h 0.001l/h to 10000l/h 
                unit = "VolumeFlow m^3/h";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 6));
            }
            else if (VIF == "1000000" | VIF == "1000001" | VIF == "1000010" | VIF == "1000011" | VIF == "1000100" | VIF == "1000101" | VIF == "1000110" | VIF == "1000111")
            {//1000 nnnn Volume Flow ext. 10nnnn-7 m3/min 0.0001l/min to 1000l/min 
                unit = "VolumeFlow m^3/m";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                // Offset 7: dec 4 gives 0.001 m³/min, one litre per minute per count.
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 7));
            }
            else if (VIF == "1001000" | VIF == "1001001" | VIF == "1001010" | VIF == "1001011" | VIF == "1001100" | VIF == "1001101" | VIF == "1001110" | VIF == "1001111")
            {//1001 nnnn Volume Flow ext. 10nnnn-9 m3/s 0.001ml/s to 10000ml/s 
                unit = "Volume Flow m^3/s";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                // Offset 9: dec 3 gives 10^-6 m³/s, one millilitre per second per count.
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 9));
            }
            else if (VIF == "1010000" | VIF == "1010001" | VIF == "1010010" | VIF == "1010011" | VIF == "1010100" | VIF == "1010101" | VIF == "1010110" | VIF == "1010111")
            {//1010 nnnn Mass Flow 10nnnn-3 kg/h 0.001kg/h to 10000kg/h 
                unit = "MassFlow kg/h";
                binary = VIF.Substring(VIF.Length - 3);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1011000" | VIF == "1011001" | VIF == "1011010" | VIF == "1011011")
            {//1011 00nn Flow Temperature 10nn-3 °C 0.001°C to 1°C 
                unit = "FlowTemperature °C";
                // Temperature, temperature difference and pressure codes have only two scale bits,
                // so two characters are taken. The factor is still 10^(dec − 3).
                binary = VIF.Substring(VIF.Length - 2);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1011100" | VIF == "1011101" | VIF == "1011110" | VIF == "1011111")
            {//1011 01nn Return Temperature 10nn-3 °C 0.001°C to 1°C 
                unit = "ReturnTemperature °C";
                binary = VIF.Substring(VIF.Length - 2);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1100000" | VIF == "1100001" | VIF == "1100010" | VIF == "1100011")
            {//1100 00nn Temperature Difference 10nn-3 K (°C) 1mK to 1000mK 
                unit = "Temperaturedifference K";
                binary = VIF.Substring(VIF.Length - 2);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1100100" | VIF == "1100101" | VIF == "1100110" | VIF == "1100111")
            {//1100 01nn External Temperature 10nn-3 °C 0.001°C to 1°C 
                unit = "ExternalTemperature °C";
                binary = VIF.Substring(VIF.Length - 2);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1101000" | VIF == "1101001" | VIF == "1101010" | VIF == "1101011")
            {//1101 00nn Pressure 10nn-3 bar 1mbar to 1000mbar 
                // If dec is 0 the factor is 0.001, one millibar per count.
                unit = "Pressure bar";
                binary = VIF.Substring(VIF.Length - 2);
                Int32 dec = BinaryToDecimal(Convert.ToInt32(binary));
                _MFExponent = Convert.ToDecimal(Math.Pow(10, dec - 3));
            }
            else if (VIF == "1101100" | VIF == "1101101")
            {//1101 1000 Time Point d Time & Date type G 
                // Date (type G) and date-and-time (type F) codes. ReadDataRecord checks the same
                // seven-bit codes and formats their two- or four-byte integer values as dates.
                if (VIF == "1101100")
                { unit = "TimePoint Date"; }
                if (VIF == "1101101")
                { unit = "TimePoint Date&Time"; }
            }
            else if (VIF == "1101110")
            {//1101 1101 Units for H.C.A. unitless dimensionless 
                unit = "UnitsforHCA D";
            }
            else if (VIF == "1101111")
            {//1101 1111 Reserved 
                unit = "Reserved NA";
            }
            else if (VIF == "1110000" | VIF == "1110001" | VIF == "1110010" | VIF == "1110011")
            {//1110 00nn Averaging Duration Coded like OnTime = same as unit for Maximum 
                if (VIF == "1110000")
                { unit = "Ave.Duration Second"; }
                else if (VIF == "1110001")
                { unit = "Ave.Duration Minute"; }
                else if (VIF == "1110010")
                { unit = "Ave.Duration Hour"; }
                else if (VIF == "1110011")
                { unit = "Ave.Duration Da"; }
            }
            else if (VIF == "1110100" | VIF == "1110101" | VIF == "1110110" | VIF == "1110111")
            {//1110 01nn Actuality Duration Coded like OnTime = same as unit for Maximum  
                if (VIF == "1110100")
                { unit = "Actual.Duration Second"; }
                else if (VIF == "1110101")
                { unit = "Actual.Duration Minute"; }
                else if (VIF == "1110110")
                { unit = "Actual.Duration Hour"; }
                else if (VIF == "1110111")
                { unit = "Actual.Duration Day"; }
            }
            else if (VIF == "1111000")
            {//1111 1000 Fabrication No
                // The trailing " - " leaves "-" as the unit after ReadDataRecord trims and splits
                // the text, so the description is "FabricationNo".
                unit = "FabricationNo - ";
            }
            else if (VIF == "1111001")
            {//1111 1001 (Enhanced) Identification 
                unit = "Identification no";
            }
            else if (VIF == "1111010")
            {//1111 1010 Bus Address 
                unit = "BusAddress - ";
            }
            else if (VIF == "1111101")
            {// 1111 1101 VIF in following string (first bit of the VIFE is 1) 
                // ReadDataRecord handles the bytes FD and FB before calling this method. This
                // branch is therefore reached only for a VIF of 7D, which has the same seven bits
                // without the extension bit.
                unit = "ExtensionVIF.Code  - ";
            }

            // Codes with no branch, such as 1111100 or 1111111, return "" together with a factor
            // of 1.
            return unit;
        }

        /// <summary>
        /// Reads the extension bit, bit 7 of a DIF or DIFE, given as one character. "0" means the
        /// next byte is the VIF; any other text, "" included, means another DIFE follows.
        /// </summary>
        private string FindVIForDIFE(string BinaryValue)
        {
            string extValue = "";
            if (BinaryValue == "0")
            {
                extValue = "VIF";
            }
            else
            {
                extValue = "DIFE";
            }
            return extValue;
        }

        /// <summary>
        /// Decodes the function field from DIF bits 5 and 4, which ReadDataRecord passes as
        /// characters 2 and 3 of the eight-character DIF. The result fills the record's Type
        /// column, and any input other than the four two-bit strings returns "".
        /// </summary>
        private string CalculateFunctionField(string BinaryValue)
        {
            string extValue = "";
            if (BinaryValue == "00") //Instantaneous value.
                extValue = "Instant";
            else if (BinaryValue == "10") //Minimum value.
                extValue = "Minimum";
            else if (BinaryValue == "01") //Maximum value.
                extValue = "Maximum";
            else if (BinaryValue == "11") //Value during error state.
                extValue = "Error";

            return extValue;

        }

        /// <summary>
        /// Maps DIF bits 3 to 0 to "digits/coding", where digits is the count of hex digits, twice
        /// the byte length: "4/Integer" means two data bytes and "8/Real" four. ReadDataRecord
        /// splits at the slash and compares the coding text literally, so "Variable Lenght" and
        /// "Special Function" must be spelled the same way in both places.
        /// </summary>
        private string CalculateDataField(string BinaryValue)
        {
            string extValue = "";
            if (BinaryValue == "0000")
            {
                extValue = "0/NoData";
            }
            else if (BinaryValue == "0001")
            {
                extValue = "2/Integer";
            }
            else if (BinaryValue == "0010")
            {
                extValue = "4/Integer";
            }
            else if (BinaryValue == "0011")
            {
                extValue = "6/Integer";
            }
            else if (BinaryValue == "0100")
            {
                extValue = "8/Integer";
            }
            else if (BinaryValue == "0101")
            {
                extValue = "8/Real";
            }
            else if (BinaryValue == "0110")
            {
                extValue = "12/Integer";
            }
            else if (BinaryValue == "0111")
            {
                extValue = "16/Integer";
            }
            else if (BinaryValue == "1000")
            {
                // Like 0000, this gives no data bytes, so the record shows the value "-".
                extValue = "0/NoData";
            }
            else if (BinaryValue == "1001")
            {
                extValue = "2/BCD";
            }
            else if (BinaryValue == "1010")
            {
                extValue = "4/BCD";
            }
            else if (BinaryValue == "1011")
            {
                extValue = "6/BCD";
            }
            else if (BinaryValue == "1100")
            {
                extValue = "8/BCD";
            }
            else if (BinaryValue == "1101")
            {
                // ReadDataRecord replaces this 8 with twice the LVAR byte that follows the VIF and
                // VIFEs.
                extValue = "8/Variable Lenght";
            }
            else if (BinaryValue == "1110")
            {
                extValue = "12/BCD";
            }
            else if (BinaryValue == "1111")
            {
                extValue = "16/Special Function";
            }

            return extValue;
        }

        /// <summary>
        /// Decodes an M-Bus reply given as hex text, with or without spaces between the bytes. The
        /// long frame starts at the first "68 L L 68"; bytes before it (an E5) or after it (the
        /// rest of a receive buffer) are ignored. For CI 72 the fixed header fills _priAddr,
        /// _secAddr, _man, _ver, _medium and _ErrorCode, and every data record is appended to
        /// tempstring as "Value v^Unit u^Description d^Type t^Module m^St-No s^Tariff t^", in the
        /// column order of the readings grid. _LenNotMatched is 0 only for a whole, consistent frame
        /// (both L equal, checksum right, 16 at the end). _ErrorOccured is set when a record cannot
        /// be decoded; the records after it are skipped.
        /// </summary>
        private void ParseMBUSData(string _rxbuff)
        {
            // Every output is reset first, so an early return for bad input leaves the header
            // fields empty, tempstring empty and _LenNotMatched at 1.
            _priAddr = ""; _secAddr = ""; _man = ""; _ver = ""; _medium = ""; _ErrorCode = "";
            tempstring = "";
            _LenNotMatched = 1;
            _ErrorOccured = false;
            storageNo = 0; Tariff = 0; DeviceUnit = 0; _MFExponent = 1;
            VIFE1.Clear();
            // There is one list per DIFE position. ReadDataRecord adds every DIFE of every record
            // to the list for its position, so over one frame DIFE1 holds all first DIFEs, DIFE2
            // all second ones, and so on up to ten.
            ArrayList[] _DIFEs = { DIFE1, DIFE2, DIFE3, DIFE4, DIFE5, DIFE6, DIFE7, DIFE8, DIFE9, DIFE10 };
            foreach (ArrayList _list in _DIFEs) _list.Clear();

            // Removing all whitespace accepts both the spaced text from ByteArrayToHexString ("68
            // 0A 0A 68 ") and unspaced text. A null buffer is taken as "".
            string _hex = string.Concat((_rxbuff ?? "").Where(c => !char.IsWhiteSpace(c))).ToUpper();
            // An odd number of digits or a non-hex character would make HexStringToByteArray
            // throw, so such input is dropped here.
            if (_hex.Length % 2 != 0 || !_hex.All(Uri.IsHexDigit))
                return;
            byte[] _bytes = HexStringToByteArray(_hex);

            int _start = -1;
            // Scans for the first two 68 bytes that lie three positions apart. The two L bytes
            // between them are compared only after the start has been chosen.
            for (int i = 0; i + 3 < _bytes.Length; i++)
                if (_bytes[i] == 0x68 && _bytes[i + 3] == 0x68) { _start = i; break; }
            // "68 L L 68" plus C, A and CI are the least that makes a frame.
            if (_start < 0 || _start + 6 >= _bytes.Length)
                return;

            // L counts the bytes from C up to the checksum. In 68 03 03 68 C A CI CS 16, L is 3,
            // so _end = _start + 7 is the checksum position and the stop byte is at _start + 8.
            int _len = _bytes[_start + 1];
            // The checksum sits at 4 + L and the stop byte 16 right after it.
            int _end = _start + 4 + _len;
            // _LenNotMatched becomes 0 only when both L bytes agree, 16 follows the checksum
            // position, and the low byte of the sum of C through the last data byte equals the
            // checksum. Otherwise it stays 1, but decoding goes on.
            if (_bytes[_start + 1] == _bytes[_start + 2] && _end + 1 < _bytes.Length && _bytes[_end + 1] == 0x16)
            {
                int _sum = 0;
                for (int i = _start + 4; i < _end; i++) _sum += _bytes[i];
                if ((_sum & 0xFF) == _bytes[_end]) _LenNotMatched = 0;
            }
            // For a cut-off frame, _end lies past the received bytes. Clamping lets the records
            // that did arrive still be read, with _LenNotMatched left at 1.
            _end = Math.Min(_end, _bytes.Length);

            // The A field is shown in decimal, so byte 0A gives "10". It is set for any frame
            // found, while the header fields below need CI 72 and a full fixed header.
            _priAddr = _bytes[_start + 5].ToString();
            // Only the variable data response (CI 72) carries the fixed header and data records.
            if (_bytes[_start + 6] != 0x72 || _start + 18 >= _end)
                return;

            // The fixed header is the 12 bytes from _start + 7 to _start + 18, which is why _start
            // + 18 must lie before _end. The ID is at +7 (its eight hex digits go through HextoBCD
            // in the order received), the manufacturer at +11 and +12, the version at +13, the
            // medium at +14 and the status at +16; +15, +17 and +18 are not read.
            _secAddr = HextoBCD(_hex.Substring((_start + 7) * 2, 8));
            _man = decodeManufacturerId(_bytes, _start + 11);
            _ver = _bytes[_start + 13].ToString("X2");
            // The medium shows as hex plus name, so byte 07 gives "07/Water".
            _medium = _bytes[_start + 14].ToString("X2") + "/" + MediumTable(_bytes[_start + 14].ToString("X2"));
            _ErrorCode = _bytes[_start + 16].ToString("X2");
            DeveloperLog("Header: Pr.Addr " + _priAddr + ", ID " + _secAddr + ", Man " + _man + ", Ver " + _ver + ", Medium " + _medium + ", Status " + _ErrorCode);

            // Records start right after the fixed header and end at the checksum position.
            int _pos = _start + 19;
            while (_pos < _end)
            {
                int _recordStart = _pos;
                // ReadDataRecord moves _pos itself. A null result ends the loop, "" is a filler
                // byte to pass over, and anything else is one record appended to tempstring.
                string _record = ReadDataRecord(_bytes, ref _pos, _end, _DIFEs);
                // The skipped-record log gives the offset from the frame start and the hex from
                // the failed record up to _end, the checksum position. A stop at manufacturer data
                // is not logged.
                if (_record == null)
                {
                    // The end of the data (manufacturer data or an undecodable record).
                    if (_ErrorOccured)
                        DeveloperLog("Record skipped (not decoded) from byte " + (_recordStart - _start) + ": " + _hex.Substring(_recordStart * 2, (_end - _recordStart) * 2));
                    break;
                }
                if (_record.Length == 0) continue;
                tempstring += _record;
                DeveloperLog("Record: " + _record);
            }
        }

        /// <summary>
        /// Reads the data record at _pos and moves _pos past it. Returns the record text, "" for a
        /// filler byte, or null when the records end: at manufacturer data (DIF 0F/1F), or when
        /// the record cannot be decoded, which also sets _ErrorOccured.
        /// </summary>
        private string ReadDataRecord(byte[] _bytes, ref int _pos, int _end, ArrayList[] _DIFEs)
        {
            // The DIF as eight binary characters, most significant bit first: character 0 is the
            // extension bit, 1 the lowest storage bit, 2–3 the function field and 4–7 the data
            // field. For 4C this gives "01001100": storage 1, Instant, "8/BCD".
            string _dif = HextoBinary(_bytes[_pos].ToString("X2"), 8);
            // 2F is a filler byte. It is consumed and returns "", which ParseMBUSData passes over.
            if (_bytes[_pos] == 0x2F) { _pos++; return ""; }
            // 0F and 1F end the records without setting _ErrorOccured, so the bytes after them are
            // not logged as skipped.
            if (_bytes[_pos] == 0x0F || _bytes[_pos] == 0x1F) return null;

            string _type = CalculateFunctionField(_dif.Substring(2, 2));
            string[] _dataField = CalculateDataField(_dif.Substring(4)).Split('/');
            // The storage number starts with DIF bit 6 as its lowest bit. Tariff and DeviceUnit
            // are shared fields and are zeroed for each record.
            storageNo = _dif[1] == '1' ? 1 : 0;
            Tariff = 0;
            DeviceUnit = 0;

            // DIFEs: storage number bits 0-3, tariff bits 4-5, device unit (module) bit 6.
            string _next = FindVIForDIFE(_dif.Substring(0, 1));
            int _difeNo = 0;
            // Each DIFE adds four storage bits above those gathered so far, two tariff bits and
            // one device-unit bit. For DIF 4C followed by DIFE 21: storage is 1 + (1 << 1) = 3,
            // tariff is 2 << 0 = 2 and device unit is 0.
            while (_next == "DIFE")
            {
                _pos++;
                // Only ten DIFEs fit the ten lists. An eleventh DIFE, or a DIFE that would sit at
                // the checksum position, fails the record.
                if (_pos >= _end || _difeNo >= 10) return RecordError();
                string _dife = HextoBinary(_bytes[_pos].ToString("X2"), 8);
                _DIFEs[_difeNo].Add(_dife);
                storageNo += (_bytes[_pos] & 0x0F) << (1 + 4 * _difeNo);
                Tariff += ((_bytes[_pos] >> 4) & 0x03) << (2 * _difeNo);
                DeviceUnit += ((_bytes[_pos] >> 6) & 0x01) << _difeNo;
                // Whether another DIFE follows is decided by the string ReadDIFETable returns for
                // this DIFE, passed through FindVIForDIFE.
                _next = FindVIForDIFE(ReadDIFETable(_dife, _difeNo));
                _difeNo++;
            }

            _pos++;
            // A VIF that would lie at or past the checksum position fails the record.
            if (_pos >= _end) return RecordError();
            string _vif = HextoBinary(_bytes[_pos].ToString("X2"), 8);
            string _description;
            string _unit;
            string _more;
            _MFExponent = 1;
            // FD and FB select extension tables, so the primary table is not used. The quantity
            // name comes from the first VIFE, and the unit column gets "-".
            if (_bytes[_pos] == 0xFD || _bytes[_pos] == 0xFB)
            {
                // The first VIFE names the quantity from the FD or FB extension table.
                _pos++;
                if (_pos >= _end) return RecordError();
                // The name is read from VIFE1 at its count before the call, so this relies on
                // ReadVIFETable adding the VIFE's name there. The string it returns is then tested
                // as the next extension bit.
                int _count = VIFE1.Count;
                _more = ReadVIFETable(HextoBinary(_bytes[_pos].ToString("X2"), 8), 0, _vif);
                _description = (string)VIFE1[_count];
                _unit = "-";
            }
            else
            {
                // Without its extension bit the VIF is looked up in the primary table. The text
                // splits at its first space: "Energy Wh" gives the description "Energy" and the
                // unit "Wh", and text with no space gets the unit "-".
                string _vifUnit = ReadVIFTable(_vif.Substring(1)).Trim();
                if (_vifUnit == "") return RecordError();
                int _space = _vifUnit.IndexOf(' ');
                _description = _space < 0 ? _vifUnit : _vifUnit.Substring(0, _space);
                _unit = _space < 0 ? "-" : _vifUnit.Substring(_space + 1).Trim();
                // The VIF's own extension bit decides whether VIFEs follow.
                _more = _vif.Substring(0, 1);
            }
            // Further VIFEs come from the combinable extension table and are added to the name.
            for (int _vifeNo = 1; _more == "1"; _vifeNo++)
            {
                _pos++;
                // Further VIFEs are read with positions 1 to 10, and each name is appended after
                // an underscore, so "Energy" followed by a name X becomes "Energy_X". An eleventh
                // VIFE, or one at the checksum position, fails the record.
                if (_pos >= _end || _vifeNo > 10) return RecordError();
                int _count = VIFE1.Count;
                _more = ReadVIFETable(HextoBinary(_bytes[_pos].ToString("X2"), 8), _vifeNo, "");
                _description += "_" + (string)VIFE1[_count];
            }

            _pos++;
            string _value;
            // The data length in bytes is half the digit count, so "12/BCD" reads six bytes.
            int _digits = Convert.ToInt32(_dataField[0]);
            string _coding = _dataField[1];
            if (_coding == "Variable Lenght")
            {
                // Only text (LVAR 00 to BF: that many characters, last one first) is decoded.
                if (_pos >= _end || _bytes[_pos] > 0xBF) return RecordError();
                // An LVAR of n gives n bytes of text. Values above BF fail the record before this
                // line.
                _digits = 2 * _bytes[_pos];
                _pos++;
            }
            // Special-function data fails the record, and so does data that would run past _end.
            // The data must end at or before the checksum position.
            if (_coding == "Special Function" || _pos + _digits / 2 > _end) return RecordError();
            byte[] _data = new byte[_digits / 2];
            Array.Copy(_bytes, _pos, _data, 0, _data.Length);
            // _pos now points at the next record's DIF.
            _pos += _data.Length;

            // Zero-length data (data field 0 or 8, or an LVAR of 0) shows "-".
            if (_digits == 0)
                _value = "-";
            else if (_coding == "Variable Lenght")
                _value = new string(Encoding.ASCII.GetString(_data).Reverse().ToArray());
            else if (_vif.Substring(1) == "1101100" && _coding == "Integer" && _data.Length == 2)
                // Date, type G: day, month and year in 16 bits.
                _value = string.Format("{0:00}-{1:00}-{2:0000}", _data[0] & 0x1F, _data[1] & 0x0F, 2000 + (((_data[0] & 0xE0) >> 5) | ((_data[1] & 0xF0) >> 1)));
            else if (_vif.Substring(1) == "1101101" && _coding == "Integer" && _data.Length == 4)
                // Date and time, type F: minute, hour, day, month and year in 32 bits.
                _value = string.Format("{0:00}-{1:00}-{2:0000}_{3:00}:{4:00}", _data[2] & 0x1F, _data[3] & 0x0F,
                    2000 + (((_data[2] & 0xE0) >> 5) | ((_data[3] & 0xF0) >> 1)), _data[1] & 0x1F, _data[0] & 0x3F);
            else if (_coding == "BCD")
            {
                // BitConverter.ToString lists the bytes in the order received, so 34 12 becomes
                // "34-12". The dashes are dropped before HextoBCD produces the digit string.
                string _bcd = HextoBCD(BitConverter.ToString(_data).Replace("-", ""));
                // An F in the highest digit marks a negative value.
                bool _negative = _bcd[0] == 'F';
                // For example, "F123" becomes "123" and is negated after scaling.
                if (_negative) _bcd = _bcd.Substring(1);
                // The digits A to E, or an F anywhere but first, are not BCD and fail the record.
                if (!_bcd.All(char.IsDigit)) return RecordError();
                // A decimal holds all twelve digits of the longest BCD field. With a factor of
                // 0.001, "001234" becomes 1.234.
                decimal _number = decimal.Parse(_bcd, System.Globalization.CultureInfo.InvariantCulture) * _MFExponent;
                _value = FormatNumber(_negative ? -_number : _number);
            }
            else if (_coding == "Real")
            {
                // BitConverter reads the four bytes in the machine's byte order.
                float _real = BitConverter.ToSingle(_data, 0);
                // NaN and infinity have no decimal form, so they fail the record.
                if (float.IsNaN(_real) || float.IsInfinity(_real)) return RecordError();
                _value = FormatNumber((decimal)_real * _MFExponent);
            }
            else
            {
                // Signed integer, lowest byte first.
                long _number = 0;
                // Builds the value from the last byte down, so the first byte received is the
                // lowest: 34 12 gives 0x1234 = 4660.
                for (int i = _data.Length - 1; i >= 0; i--) _number = (_number << 8) | _data[i];
                // Applies the two's-complement sign for fields shorter than eight bytes: FE FF
                // gives 65534, its top bit is set, and subtracting 65536 gives −2. An eight-byte
                // field fills the long, so the shifts alone give its sign.
                if (_data.Length < 8 && (_data[_data.Length - 1] & 0x80) != 0) _number -= 1L << (8 * _data.Length);
                // A long times the decimal factor gives a decimal, so 4660 with a factor of 0.01
                // formats as "46.6".
                _value = FormatNumber(_number * _MFExponent);
            }

            // Each text field goes through Token, so a unit such as "m^3/h" cannot break the split
            // at ^. Module, St-No and Tariff are integers and need no cleaning.
            return "Value " + Token(_value) + "^Unit " + Token(_unit) + "^Description " + Token(_description) + "^Type " + Token(_type) +
                   "^Module " + DeviceUnit + "^St-No " + storageNo + "^Tariff " + Tariff + "^";
        }

        /// <summary>
        /// The shared way to fail a record. It sets _ErrorOccured so that ParseMBUSData logs the
        /// skipped bytes, and returns the null that ends the record loop.
        /// </summary>
        private string RecordError()
        {
            _ErrorOccured = true;
            return null;
        }

        /// <summary>
        /// The grid keeps the text after the first space and the files use , ^ and ~ as
        /// separators, so none of them may stand in a field.
        /// </summary>
        private static string Token(string _text)
        {
            // For example, "m^3/h" becomes "m_3/h". An empty text becomes "-", so every field
            // keeps a token after its label.
            string _token = new string(_text.Select(c => c == ' ' || c == ',' || c == '^' || c == '~' ? '_' : c).ToArray());
            return _token == "" ? "-" : _token;
        }

        private static string FormatNumber(decimal _number)
        {
            // The invariant culture keeps "." as the decimal separator whatever the machine's
            // settings, which matters because "," is a file separator. The pattern drops trailing
            // zeros: 12.500 gives "12.5" and 1200.000 gives "1200".
            return _number.ToString("0.############################", System.Globalization.CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Writes a decoded or skipped record to the developer log when AppSettings.txt turns it
        /// on.
        /// </summary>
        private void DeveloperLog(string _text)
        {
            // Entries go to a DeveloperLog path under the application's base directory, with this
            // form and ParseMBUSData named as their source.
            if (_EnableDeveloperLog)
                StringLogger(_text, "frmWellaRio", "ParseMBUSData", AppDomain.CurrentDomain.BaseDirectory + "\\DeveloperLog");
        }

        private string HextoBinary(string s, int lastHowmuchCharacter)
        {
            // Each hex character becomes four bits, so "2F" gives "00101111". Only the last
            // lastHowmuchCharacter bits are kept, so asking for more than four per character makes
            // Substring throw.
            string tmp = string.Join(string.Empty,
               s.Select(
                    c => Convert.ToString(Convert.ToInt32(c.ToString(), 16), 2).PadLeft(4, '0')
               )
            );

            tmp = tmp.Substring(tmp.Length - lastHowmuchCharacter);
            return tmp;
        }

        private string ByteArrayToHexString(Byte[] data)
        {
            // Each byte takes three characters, two uppercase hex digits and a space, so {68, 0A}
            // gives "68 0A ". The spaces are why ParseMBUSData strips whitespace before decoding.
            StringBuilder sb = new StringBuilder(data.Length * 3);
            foreach (byte b in data)
                sb.Append(Convert.ToString(b, 16).PadLeft(2, '0').PadRight(3, ' '));
            return sb.ToString().ToUpper();
        }

        /// <summary>
        /// Reverses the order of two-character pairs, which turns an ID written high byte first
        /// into the lowest-byte-first order the telegrams use: "12345678" gives "78563412". With an
        /// odd length the lone last character moves to the front, so "12345" gives "53412".
        /// </summary>
        public static string Reverse(string s)
        {
            string reverse = "";
            // s.Length / 2 may have reminder, that's why we need adding 1 in such case
            string[] chars = new string[s.Length / 2 + (s.Length % 2 == 0 ? 0 : 1)];
            // Filling the array with pairs (omitting reminder in the case of odd length)
            for (int i = 0; i < chars.Length; ++i)
            {
                chars[i] = s.Substring(i * 2, i * 2 + 2 > s.Length ? 1 : 2);
            }

            // Joinning the array in the reverse order
            for (int i = 0; i < chars.Length; ++i)
            {
                reverse += chars[chars.Length - (i + 1)];
            }
            return reverse;
        }

        /// <summary>
        /// Returns the form to idle: it re-enables the controls, hides pbX2, logs "Port Closed..",
        /// zeroes pbX3, clears both poll flags and stops TimerPoll.
        /// </summary>
        private void StopCommands()
        {
            EnableComponents();
            pbX2.Visible = false;
            _LogText = "Port Closed.. " + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Red);
            // btn3 and btn4 come back only when the slave list has rows, the same condition
            // btn3_Click requires.
            if (dgvSlaveList.Rows.Count > 0)
            {
                btn3.Enabled = true;
                btn4.Enabled = true;
            }
            else
            {
                btn3.Enabled = false;
                btn4.Enabled = false;
            }
            pbX3.Value = 0;
            PollClicked = false;
            PollCompleted = false;
            txtPollSec.Enabled = true;
            TimerPoll.Enabled = false;
        }

        #endregion

        #region MBUS Telegrams

        /// <summary>
        /// Builds the short frame 10, C, A, checksum, 16 for the primary address in _slavename,
        /// which must be two hex digits. _2Byte 1 picks C 40 and 2 picks C 7B; any other value adds
        /// no C byte.
        /// </summary>
        private Byte[] SerialPrimaryAddressTelegram(string _slavename, Int16 _2Byte)
        {
            string serialCommand = "";

            if (_2Byte == 1)
                serialCommand = "1040";
            else if (_2Byte == 2)
                serialCommand = "107B";

            serialCommand += _slavename;

            // Substring(2) leaves out the start byte 10, so the checksum covers C and A: "107B01"
            // sums 7B + 01 to 7C, which gives "107B017C16".
            serialCommand += computeCheckSum(serialCommand.Substring(2));
            serialCommand += "16";

            // rxBuff is cleared before the send, so the next reply starts in an empty buffer. The
            // other builders do the same.
            rxBuff = "";

            Byte[] bytes = HexStringToByteArray(serialCommand);
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);
            return bytes;
        }

        /// <summary>
        /// _slavename must be a whole long frame without its checksum and stop byte. Substring(8)
        /// skips the four bytes 68 L L 68, so the sum covers C through the last data byte. The log
        /// shows _Lgtext rather than the frame.
        /// </summary>
        private Byte[] SerialSecondaryAddressTelegram(string _slavename, string _Lgtext)
        {
            string serialCommand = "";

            serialCommand += _slavename;

            serialCommand += computeCheckSum(serialCommand.Substring(8));
            serialCommand += "16";

            rxBuff = "";

            Byte[] bytes = HexStringToByteArray(serialCommand);
            _LogText = "Tx-Buffer : " + _Lgtext + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);
            return bytes;
        }

        /// <summary>
        /// Builds a long frame with L 0B. The fixed prefix holds C (73 when radioButton1 is
        /// checked, 53 otherwise), A FD and CI 52, followed by the reversed eight-digit ID and four
        /// more bytes, which makes 11 bytes from C onward. txtMFID must therefore hold exactly
        /// eight hex digits to keep L matching the frame.
        /// </summary>
        private Byte[] SerialSecondaryIdTelegram(string _slavename)
        {
            string serialCommand = "";
            if (radioButton1.Checked)
            {
                serialCommand = "680B0B6873FD52";
            }
            else
            {
                serialCommand = "680B0B6853FD52";
            }
            // For example, the ID "12345678" is sent as 78 56 34 12.
            serialCommand += Reverse(_slavename);
            //Enter MFID over here.
            if (!chkMFID.Checked)
                serialCommand += "FFFFFFFF";
            else
                serialCommand += txtMFID.Text;

            // Substring(8) skips 68 0B 0B 68, so the checksum covers C up to the last of the four
            // bytes from txtMFID or the F digits.
            serialCommand += computeCheckSum(serialCommand.Substring(8));
            serialCommand += "16";

            rxBuff = "";

            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);

            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }
        /// <summary>
        /// Builds a long frame with L 06. The prefix holds five of the six counted bytes, 73 to 7A,
        /// and _prAddress, two hex digits, is the sixth. With "05" the bytes from 73 to 05 sum to
        /// 577, which gives the checksum 41.
        /// </summary>
        private Byte[] WritePrAddrTelegram(string _prAddress)
        {
            //Write Primary Address FD 51
            string serialCommand = "6806066873FD51017A";//6806066873FD51017A010BC016
            serialCommand += _prAddress;
            serialCommand += computeCheckSum(serialCommand.Substring(8));
            serialCommand += "16";
            rxBuff = "";
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);

            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }

        /// <summary>
        /// L 0D counts 13 bytes: C 73, A from _praddr, 51, 07, 79, four ID bytes, three FF bytes
        /// and the medium byte. _praddr and _medium must therefore be two hex digits each, and
        /// _SecID eight.
        /// </summary>
        private Byte[] WriteSecondaryIDTelegram(string _SecID, string _medium, string _praddr)
        {
            string serialCommand = "680D0D6873" + _praddr +"510779";
            // The secondary ID is put on the wire with its lowest byte first, as in
            // SerialSecondaryIdTelegram.
            serialCommand += Reverse(_SecID);
            serialCommand += "FFFFFF";
            serialCommand += _medium;
            serialCommand += computeCheckSum(serialCommand.Substring(8));
            serialCommand += "16";//680D0D6873 01 51 077943030A02FFFFFF0706F5
            rxBuff = "";
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);

            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }

        /// <summary>
        /// Each call flips _AppPrAddrreset between 73 and 53 and sends the new value as C. If it
        /// holds 73, this call sends 53 and the next sends 73. L 03 counts C, A and 50.
        /// </summary>
        private Byte[] WriteAppPrAddrresetTelegram(string _prAddress)
        {
            string serialCommand = "68030368";
            if (_AppPrAddrreset == "73")
                _AppPrAddrreset = "53";
            else
                _AppPrAddrreset = "73";
            serialCommand = serialCommand + _AppPrAddrreset + _prAddress + "50";//68030368 73 01 50 EB 16
            serialCommand += computeCheckSum(serialCommand.Substring(8));
            serialCommand += "16";
            rxBuff = "";
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);

            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }
        /// <summary>
        /// Sends the C byte _ZeroPrAddr held (any value but 5B sends 7B) to address 00, and stores
        /// the other byte for the next call. Because A is 00, each checksum equals its C byte.
        /// </summary>
        private Byte[] ReadZeroPrAddrTelegram()
        {
            string serialCommand = "";
            if (_ZeroPrAddr == "5B")
            {
                _ZeroPrAddr = "7B";
                serialCommand = "105B005B16";
            }
            else
            {
                _ZeroPrAddr = "5B";
                serialCommand = "107B007B16";
            }

            rxBuff = "";
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);
            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }
        /// <summary>
        /// A fixed short frame to address FD with C 7B. Its checksum 78 is the low byte of 7B + FD
        /// = 178.
        /// </summary>
        private Byte[] SerialReadSelectedTelegram()
        {
            string serialCommand = "107BFD7816";

            rxBuff = "";
            _LogText = "Tx-Buffer : " + serialCommand + " [" + DateTime.Now.ToString() + "]" + Environment.NewLine;
            AppendText(txtLog, _LogText, Color.Blue);
            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }

        /// <summary>
        /// Sends _slavename unchanged. No checksum or stop byte is added and nothing is logged, so
        /// the caller must pass a complete frame.
        /// </summary>
        private Byte[] SerialSecondaryAddressTelegramFixed(string _slavename, string _Lgtext)
        {
            string serialCommand = "";

            serialCommand += _slavename;

            rxBuff = "";
            Byte[] bytes = HexStringToByteArray(serialCommand);
            return bytes;
        }

        #endregion

        #region Others

        /// <summary>
        /// Spaces are removed first. An odd number of digits makes the last Substring throw, and a
        /// non-hex pair makes Convert.ToByte throw.
        /// </summary>
        private Byte[] HexStringToByteArray(string s)
        {
            s = s.Replace(" ", "");
            Byte[] buffer = new Byte[s.Length / 2];
            for (int i = 0; i < s.Length; i += 2)
                buffer[i / 2] = Convert.ToByte(s.Substring(i, 2), 16);
            return buffer;
        }

        /// <summary>
        /// Adds the byte values of the hex pairs and returns the low byte as two uppercase digits:
        /// "7B01" gives "7C" and "0101" gives "02". With an odd length the last digit is ignored.
        /// </summary>
        public static string computeCheckSum(string values)
        {
            int checksum = 0;
            string temp_values;
            for (int i = 0; i < values.Length - 1; i += 2)
            {
                temp_values = values[i].ToString() + values[i + 1].ToString();
                int num = int.Parse(temp_values, System.Globalization.NumberStyles.HexNumber);
                checksum = checksum + int.Parse(temp_values, System.Globalization.NumberStyles.HexNumber);
            }
            temp_values = (checksum % 256).ToString("X");
            if (!(temp_values.Length == 2))
                temp_values = "0" + temp_values;
            return temp_values;
        }

        private void AppendText(RichTextBox box, string text, Color color)
        {
            // The caret moves to the end and the colour is set there, so only the appended text
            // takes the colour. Restoring ForeColor keeps later text in the default colour.
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;
            box.AppendText(text);
            box.SelectionColor = box.ForeColor;
        }

        private void OverwriteText(RichTextBox box, string text, Color color)
        {
            box.SelectionStart = box.TextLength;
            box.SelectionLength = 0;

            box.SelectionColor = color;
            box.Text = text;
            box.SelectionColor = box.ForeColor;
        }

        /// <summary>
        /// SerialPort raises this event on a secondary thread, not the UI thread. The handler
        /// appends whatever is buffered to rxBuff as spaced hex, so one reply can arrive over
        /// several events.
        /// </summary>
        private void ReadPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            SerialPort senderPort = (SerialPort)sender;
            // BytesToRead throws on a closed port, so the handler returns first.
            if (!senderPort.IsOpen) return;
            int bytes = senderPort.BytesToRead;
            byte[] buffer = new byte[bytes];
            senderPort.Read(buffer, 0, bytes);
            rxBuff += ByteArrayToHexString(buffer);

        }

        /// <summary>
        /// On a right-button release this builds a fresh menu with Cut, Copy and Clear All for
        /// txtLog. The previous menu is disposed, so menus do not pile up across clicks.
        /// </summary>
        private void txtLog_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if ((e.Button == System.Windows.Forms.MouseButtons.Right))
            {
                //Right Click Menu
                ContextMenu cm = new ContextMenu();

                MenuItem mnuCutItem = new MenuItem("Cut");
                mnuCutItem.Click += new System.EventHandler(CutAction);
                cm.MenuItems.Add(mnuCutItem);

                mnuCutItem = new MenuItem("Copy");
                mnuCutItem.Click += new System.EventHandler(CopyAction);
                cm.MenuItems.Add(mnuCutItem);

                mnuCutItem = new MenuItem("Clear All");
                mnuCutItem.Click += new System.EventHandler(ClearAction);
                cm.MenuItems.Add(mnuCutItem);
                txtLog.ContextMenu?.Dispose();
                txtLog.ContextMenu = cm;
            }
        }

        private void CutAction(object sender, System.EventArgs e)
        {
            txtLog.Cut();
        }
        private void CopyAction(object sender, System.EventArgs e)
        {
            // Clipboard.SetText throws for an empty string, hence the check.
            if (txtLog.SelectedText != "")
            {
                Clipboard.SetText(txtLog.SelectedText);
            }
        }
        private void ClearAction(object sender, System.EventArgs e)
        {
            txtLog.Text = "";
        }

        #endregion

        #region Controls Events


        /// <summary>
        /// Closes whichever link radioButton1 selects, the serial port or the TCP client with its
        /// stream, and updates the status labels. A link that is already closed is left alone.
        /// </summary>
        private void btn6_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            if (radioButton1.Checked)
            {
                if (ReadPort.IsOpen)
                {
                    ReadPort.Close();
                    lblPortStatus.Text = " Serial Port Closed...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; " + cmbComport.Text + " ; Baud Rate : " + cmbBaudRate.Text + " ; Parity : " + cmbParity.Text + " , " + lblPortStatus.Text;
                }
            }
            else
            {
                if (MBUSTcpClient.Connected)
                {
                    MBUSTcpClient.GetStream().Close();
                    MBUSTcpClient.Close();
                    lblPortStatus.Text = "TCP Port Closed...";
                    lblPortDetails1.Text = "Protocol : " + cmbProtocol.Text + " ; TCP IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + " , " + lblPortStatus.Text;
                }
            }
            // The two-second Sleep runs on the UI thread, so the form does not respond until
            // EnableComponents runs.
            System.Threading.Thread.Sleep(2000);
            EnableComponents();
            this.Cursor = Cursors.Default;
        }

        private void frmWellaRio_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 starts a secondary ID search (index 0) and F1 a primary address search (index 1)
            // through btnSearch_Click. Both need cmbSearch1 enabled, and DisableComponents turns
            // it off while an operation runs, so neither key can start a second search.
            if (e.KeyCode == Keys.F2 && cmbSearch1.Enabled)
            {
                superTabControl1.SelectedTab = superTabItem2;
                cmbSearch1.SelectedIndex = 0;
                btnSearch_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F1 && cmbSearch1.Enabled)
            {
                superTabControl1.SelectedTab = superTabItem2;
                cmbSearch1.SelectedIndex = 1;
                btnSearch_Click(sender, e);
            }
            else if (e.KeyCode == Keys.F8)
                superTabControl1.SelectedTab = superTabItem6;
        }

        private void txtLog_TextChanged(object sender, EventArgs e)
        {
            // While chkAutoScroll is checked, every change moves the caret to the end and scrolls
            // to it.
            if (chkAutoScroll.Checked)
            {
                txtLog.SelectionStart = txtLog.Text.Length;
                //scroll it automatically
                txtLog.ScrollToCaret();
            }
        }

        /// <summary>
        /// The delays are parsed first, then the link is opened by setSerialPort or by
        /// setTCPPort(0, 0), depending on radioButton1.
        /// </summary>
        private void btnSearch_Click(object sender, EventArgs e)
        {
            try
            {
                // A non-numeric delay text throws here, before the port is opened, and the catch
                // below shows it as a warning.
                _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
                _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);

                // LoadSlaveListGrid is skipped when chkAppenddata is checked; LoadSlaveListGrid1
                // runs on every search.
                if (chkAppenddata.Checked == false)
                    LoadSlaveListGrid();
                LoadSlaveListGrid1();
                // _PortError is checked after the port setup. Any value other than 0 skips the
                // search, and this handler shows no message for it.
                if (_PortError == 0)
                {
                       
                    DisableComponents();

                    // Index 1 runs the primary address search and shows tableLayoutPanel1; index 0
                    // runs the secondary ID search and shows tableLayoutPanel2.
                    if (cmbSearch1.SelectedIndex == 1)
                    {
                        tableLayoutPanel1.Visible = true;
                        tableLayoutPanel2.Visible = false;
                        if (radioButton1.Checked)
                            _LogText = cmbComport.Text + " is Ready to Poll." + Environment.NewLine;
                        else
                            _LogText = "TCP Polling Started for IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.DarkGreen);
                        _LogText = "Primary Address Search Started.." + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.DarkGreen);
                        SendPrimarySearchMBUSCommand();
                    }
                    else if (cmbSearch1.SelectedIndex == 0)
                    {
                        tableLayoutPanel1.Visible = false;
                        tableLayoutPanel2.Visible = true;
                        if (radioButton1.Checked)
                            _LogText = cmbComport.Text + " is Ready to Poll." + Environment.NewLine;
                        else
                            _LogText = "TCP Polling Started for IP : " + ipAddressInput1.Value.ToString() + " ; Port No : " + txtPortNo.Text + Environment.NewLine;
                       
                        AppendText(txtLog, _LogText, Color.DarkGreen);
                        _LogText = "Secondary ID Search Started.." + Environment.NewLine;
                        AppendText(txtLog, _LogText, Color.DarkGreen);
                        SendSecondarySearchMBUSCommand();
                    }
                 
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "Warning", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// SerialSecondaryIdTelegram appends txtMFID's text instead of the F digits only while this
        /// box is checked, so checking it also focuses txtMFID for entry.
        /// </summary>
        private void chkMFID_CheckedChanged(object sender, EventArgs e)
        {
            if (chkMFID.Checked)
            {
                groupBox2.Enabled = true;
                txtMFID.Focus();
            }
            else
                groupBox2.Enabled = false;
        }
        
        /// <summary>
        /// Reads the checked slaves. The list must have rows and FindCheckCount must leave
        /// _checkCount above 0; otherwise a warning ends the click.
        /// </summary>
        private void btn3_Click(object sender, EventArgs e)
        {
            if (dgvSlaveList.Rows.Count <= 0)
            {
                MessageBox.Show("No Slave's to Read!..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            FindCheckCount();
            if (_checkCount <= 0)
            {
                MessageBox.Show("No Slave's Selected for Reading, Check and Select Slaves !..." + Environment.NewLine + "Operation Terminated !.. ", "MBUS", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // A non-numeric delay throws here, before the port is opened or a control locked.
            _WaitDelay = Convert.ToInt32(txtWaitDelay.Text);
            _WaitDelay1 = Convert.ToInt32(txtWaitDelay1.Text);
            PollCompleted = false;
            // While PollClicked is set the port setup is skipped, but _PortError is still checked
            // below.
            if (!PollClicked)
            {
                if (radioButton1.Checked)
                    setSerialPort();
                else
                    setTCPPort(0, 0);
            }
            if (_PortError == 0)
            {
                // LoadSlaveListGrid1 runs only when chkAppenddata is unchecked.
                if (!chkAppenddata.Checked)
                    LoadSlaveListGrid1();
                DisableComponents();
                btn3.Enabled = false;
                btn4.Enabled = false;
                SendReadMBUSCommand();
            }
        }
        /// <summary>
        /// Disables the buttons, ribbon items, slave menu items and search inputs, and hides
        /// superTabItem1. btn6, whose handler closes the link, is the one button left enabled;
        /// btn6_Click and StopCommands call EnableComponents to undo this.
        /// </summary>
        private void DisableComponents()
        {
            // DataComponents
            btn1.Enabled = false;
            btn3.Enabled = false;
            btn4.Enabled = false;
            btn5.Enabled = false;
            btn7.Enabled = false;
            btn8.Enabled = false;
            btn6.Enabled = true;

            buttonItem1.Enabled = false;
            buttonItem2.Enabled = false;
            buttonItem3.Enabled = false;
            buttonItem4.Enabled = false;
            buttonItem5.Enabled = false;
            buttonItem6.Enabled = false;
            buttonItem7.Enabled = false;
            buttonItem8.Enabled = false;
            buttonItem9.Enabled = false;
            buttonItem10.Enabled = false;

            insertSlaveToolStripMenuItem.Enabled = false;
            appendSlaveToolStripMenuItem.Enabled = false;
            deleteSlaveToolStripMenuItem.Enabled = false;
            readSlaveToolStripMenuItem.Enabled = false;
            clearSlavelistToolStripMenuItem.Enabled = false;
            setPrAddrViaSecondaryIDToolStripMenuItem.Enabled = false;
            setSecondaryIDViaPrimaryAddressToolStripMenuItem.Enabled = false;
            appResetToPrimaryAddrToolStripMenuItem.Enabled = false;
            appResetToAllAddrToolStripMenuItem.Enabled = false;
            readPrimaryAddr01SlaveToolStripMenuItem.Enabled = false;

            cmbSearch1.Enabled = false;
            btnimport1.Enabled = false;
            btnSend1.Enabled = false;
            buttonX2.Enabled = false;
            buttonX4.Enabled = false;
            chkMFID.Enabled = false;
            groupBox2.Enabled = false;
            superTabItem1.Visible = false;
            btnSend5.Enabled = false;
            btnSend6.Enabled = false;
            btnSend7.Enabled = false;
            btnSend4.Enabled = false;
            btnSend8.Enabled = false;
        }

        #endregion
    }
}
