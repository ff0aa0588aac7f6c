// STAND-IN for an M-Bus-to-TCP gateway with M-Bus meters behind it (devices that cannot be had
// here). It listens on 127.0.0.1, answers the master's telegrams as the meters given to it would,
// and builds every reply from their state, checksums computed. It is not a real gateway.
//
//   MeterGateway <port> <meter> [<meter> ...]
//   meter: primary address:secondary ID:manufacturer:medium:volume:temperature[:status]
//   e.g.   1:12345678:PAD:07:12345678:300   (volume in litres, 8 BCD digits; temperature in 0.1 °C)
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace MeterGateway
{
    public class Meter
    {
        public byte PrimaryAddress;
        public string SecondaryId;      // 8 decimal digits
        public string Manufacturer;     // 3 letters
        public byte Version = 1;
        public byte Medium;
        public byte Status;
        public long Volume;             // litres
        public short Temperature;       // 0.1 °C
        public bool Selected;
        byte access;

        /// <summary>"A:ID:MAN:MED:VOLUME:TEMPERATURE[:STATUS]", medium and status in hex.</summary>
        public static Meter Parse(string text)
        {
            string[] parts = text.Split(':');
            return new Meter
            {
                PrimaryAddress = byte.Parse(parts[0], CultureInfo.InvariantCulture),
                SecondaryId = parts[1].PadLeft(8, '0'),
                Manufacturer = parts[2].ToUpperInvariant(),
                Medium = Convert.ToByte(parts[3], 16),
                Volume = long.Parse(parts[4], CultureInfo.InvariantCulture),
                Temperature = short.Parse(parts[5], CultureInfo.InvariantCulture),
                Status = parts.Length > 6 ? Convert.ToByte(parts[6], 16) : (byte)0,
            };
        }

        public byte[] IdBytes()
        {
            // BCD, lowest byte first.
            return Enumerable.Range(0, 4).Select(i => Convert.ToByte(SecondaryId.Substring(6 - 2 * i, 2), 16)).ToArray();
        }

        public byte[] ManufacturerBytes()
        {
            int code = ((Manufacturer[0] - 64) << 10) | ((Manufacturer[1] - 64) << 5) | (Manufacturer[2] - 64);
            return new[] { (byte)code, (byte)(code >> 8) };
        }

        /// <summary>
        /// Select telegram match: F nibbles of the ID and FF bytes of manufacturer, version and
        /// medium are wildcards.
        /// </summary>
        public bool Matches(byte[] id, byte[] manufacturer, byte version, byte medium)
        {
            byte[] own = IdBytes();
            for (int i = 0; i < 4; i++)
            {
                if ((id[i] & 0xF0) != 0xF0 && (id[i] & 0xF0) != (own[i] & 0xF0)) return false;
                if ((id[i] & 0x0F) != 0x0F && (id[i] & 0x0F) != (own[i] & 0x0F)) return false;
            }
            byte[] man = ManufacturerBytes();
            if (!(manufacturer[0] == 0xFF && manufacturer[1] == 0xFF) && (manufacturer[0] != man[0] || manufacturer[1] != man[1])) return false;
            if (version != 0xFF && version != Version) return false;
            return medium == 0xFF || medium == Medium;
        }

        /// <summary>RSP_UD: CI 72, the fixed header, then volume, flow temperature, date and error flags.</summary>
        public byte[] Response()
        {
            var body = new List<byte> { 0x08, PrimaryAddress, 0x72 };
            body.AddRange(IdBytes());
            body.AddRange(ManufacturerBytes());
            body.AddRange(new[] { Version, Medium, access++, Status, (byte)0, (byte)0 });
            string digits = (Volume % 100000000).ToString("00000000", CultureInfo.InvariantCulture);
            body.AddRange(new byte[] { 0x0C, 0x13 });
            body.AddRange(Enumerable.Range(0, 4).Select(i => Convert.ToByte(digits.Substring(6 - 2 * i, 2), 16)));
            body.AddRange(new byte[] { 0x02, 0x5A, (byte)Temperature, (byte)(Temperature >> 8) });
            DateTime today = DateTime.Today;
            int year = today.Year % 100;
            body.AddRange(new byte[] { 0x02, 0x6C, (byte)(today.Day | ((year & 0x07) << 5)), (byte)(today.Month | ((year & 0x78) << 1)) });
            body.AddRange(new byte[] { 0x01, 0xFD, 0x17, Status });
            return Gateway.LongFrame(body);
        }
    }

    public class Gateway : IDisposable
    {
        readonly TcpListener listener;
        readonly object bus = new object();
        public readonly List<Meter> Meters;
        public int Port { get { return ((IPEndPoint)listener.LocalEndpoint).Port; } }

        public Gateway(int port, IEnumerable<Meter> meters)
        {
            Meters = meters.ToList();
            listener = new TcpListener(IPAddress.Loopback, port);
        }

        public void Start()
        {
            listener.Start();
            new Thread(AcceptLoop) { IsBackground = true }.Start();
        }

        public void Dispose()
        {
            listener.Stop();
        }

        void AcceptLoop()
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    new Thread(() => Serve(client)) { IsBackground = true }.Start();
                }
            }
            catch (SocketException) { }
            catch (ObjectDisposedException) { }
        }

        void Serve(TcpClient client)
        {
            using (client)
            {
                try
                {
                    NetworkStream stream = client.GetStream();
                    var pending = new List<byte>();
                    var buffer = new byte[512];
                    int read;
                    while ((read = stream.Read(buffer, 0, buffer.Length)) > 0)
                    {
                        pending.AddRange(buffer.Take(read));
                        byte[] telegram;
                        while ((telegram = NextTelegram(pending)) != null)
                        {
                            byte[] reply;
                            lock (bus) reply = Answer(telegram);
                            if (reply != null) stream.Write(reply, 0, reply.Length);
                        }
                    }
                }
                catch (System.IO.IOException) { }
                catch (ObjectDisposedException) { }
            }
        }

        /// <summary>Takes the next whole short or long frame off the front; other bytes are dropped.</summary>
        static byte[] NextTelegram(List<byte> pending)
        {
            while (pending.Count > 0 && pending[0] != 0x10 && pending[0] != 0x68) pending.RemoveAt(0);
            if (pending.Count == 0) return null;
            int length = pending[0] == 0x10 ? 5 : (pending.Count >= 2 ? pending[1] + 6 : int.MaxValue);
            if (pending.Count < length) return null;
            byte[] telegram = pending.Take(length).ToArray();
            pending.RemoveRange(0, length);
            return telegram;
        }

        static byte Sum(IEnumerable<byte> bytes)
        {
            return (byte)bytes.Sum(b => b);
        }

        public static byte[] LongFrame(List<byte> body)
        {
            var frame = new List<byte> { 0x68, (byte)body.Count, (byte)body.Count, 0x68 };
            frame.AddRange(body);
            frame.Add(Sum(body));
            frame.Add(0x16);
            return frame.ToArray();
        }

        static readonly byte[] Ack = { 0xE5 };

        /// <summary>The bus's answer to one telegram, or null when no meter answers.</summary>
        byte[] Answer(byte[] t)
        {
            if (t[0] == 0x10)
            {
                if (t[4] != 0x16 || t[3] != Sum(t.Skip(1).Take(2))) return null;
                byte control = t[1], address = t[2];
                if (control == 0x40)
                {
                    // SND_NKE: the addressed meter acknowledges; every selection ends.
                    bool answer = address != 0xFF && Addressed(address).Any();
                    Meters.ForEach(m => m.Selected = false);
                    return answer ? Ack : null;
                }
                if (control == 0x5B || control == 0x7B)
                {
                    List<byte[]> replies = Addressed(address).Select(m => m.Response()).ToList();
                    if (replies.Count == 0) return null;
                    // Several meters answering at once collide on the bus.
                    int length = replies.Min(r => r.Length);
                    return Enumerable.Range(0, length).Select(i => replies.Aggregate((byte)0xFF, (acc, r) => (byte)(acc & r[i]))).ToArray();
                }
                return null;
            }

            int l = t[1];
            if (t[2] != l || t[3] != 0x68 || t[t.Length - 1] != 0x16 || t[t.Length - 2] != Sum(t.Skip(4).Take(l))) return null;
            byte c = t[4], a = t[5], ci = t[6];
            if (c != 0x53 && c != 0x73) return null;
            if (ci == 0x52 && a == 0xFD && l == 0x0B)
            {
                // Selection by secondary address.
                bool any = false;
                foreach (Meter meter in Meters)
                {
                    meter.Selected = meter.Matches(t.Skip(7).Take(4).ToArray(), t.Skip(11).Take(2).ToArray(), t[13], t[14]);
                    any |= meter.Selected;
                }
                return any ? Ack : null;
            }
            if (ci == 0x51 && l == 0x06 && t[7] == 0x01 && t[8] == 0x7A)
                return Write(a, m => m.PrimaryAddress = t[9]);
            if (ci == 0x51 && l == 0x0D && t[7] == 0x07 && t[8] == 0x79)
            {
                string id = string.Concat(t.Skip(9).Take(4).Reverse().Select(b => b.ToString("X2")));
                return id.All(char.IsDigit) ? Write(a, m => m.SecondaryId = id) : null;
            }
            if (ci == 0x50 && l == 0x03)
                return a == 0xFF ? null : Write(a, m => { });
            return null;
        }

        byte[] Write(byte address, Action<Meter> change)
        {
            List<Meter> meters = Addressed(address).ToList();
            meters.ForEach(change);
            return meters.Count > 0 ? Ack : null;
        }

        IEnumerable<Meter> Addressed(byte address)
        {
            // Only 0xFD picks meters by selection. 0xFE, to which every real meter answers, here
            // reaches only meters whose primary address is 0xFE.
            return address == 0xFD ? Meters.Where(m => m.Selected) : Meters.Where(m => m.PrimaryAddress == address);
        }
    }

    public static class Program
    {
        public static int Main(string[] args)
        {
            if (args.Length < 2)
            {
                Console.Error.WriteLine("usage: MeterGateway <port> <address:id:manufacturer:medium:volume:temperature[:status]> ...");
                return 2;
            }
            var gateway = new Gateway(int.Parse(args[0], CultureInfo.InvariantCulture), args.Skip(1).Select(Meter.Parse));
            gateway.Start();
            Console.WriteLine("M-Bus gateway stand-in on 127.0.0.1:" + gateway.Port + " with " + gateway.Meters.Count + " meter(s). Ctrl+C ends it.");
            Thread.Sleep(Timeout.Infinite);
            return 0;
        }
    }
}
