// Example of the Modbus library: identifies an IRIS device through ModbusClient and prints what
// it reports.
//
//   IrisExample HOST:PORT
//   IrisExample SERIAL-DEVICE MODBUS-ADDRESS BAUD-RATE
using System;
using System.Linq;
using Modbus.ModbusClientNS;

namespace IrisExample
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            // Accepts exactly one argument (network form) or three (serial form). Exit code 2
            // means bad usage, 1 means no device answered, and 0 means success.
            if (args.Length != 1 && args.Length != 3)
            {
                Console.Error.WriteLine("usage: IrisExample HOST:PORT | IrisExample SERIAL-DEVICE MODBUS-ADDRESS BAUD-RATE");
                return 2;
            }
            string port = args[0];
            // The network form gives no address or baud rate, so they default to 1 and 115200.
            // They are still passed to CheckDevice and SetHandlePort below. int.Parse throws on
            // non-numeric input.
            int addr = args.Length == 3 ? int.Parse(args[1]) : 1;
            int baud = args.Length == 3 ? int.Parse(args[2]) : 115200;

            var client = new ModbusClient();
            // Any colon selects Ethernet, so "dev:502" gives host "dev" and port 502.
            DevData device = port.Contains(':')
                ? client.CheckDeviceAndGetDataEth(port.Split(':')[0], int.Parse(port.Split(':')[1]))
                : client.CheckDeviceAndGetData(port, addr, baud);
            // Goes on only if identification returned data and CheckDevice also succeeds.
            if (device == null || !client.CheckDevice(port, addr, baud))
            {
                Console.Error.WriteLine($"No IRIS device answers on {port}");
                return 1;
            }
            client.SetHandlePort(port, addr, baud);
            var map = client.GetMemMap();

            Console.WriteLine($"Model:          {device.Name} (id 0x{device.Id:X})");
            Console.WriteLine($"Serial number:  {device.SerialNum}");
            Console.WriteLine($"Fast settings:  {string.Join(", ", device.FastSettings)}");
            // Each read goes through Read, so a request this model's map lacks prints a dash
            // instead of ending the program.
            Console.WriteLine($"Firmware:       {Read(() => map.GetVersionPO())}");
            // The date formatting sits inside the lambda, so it too runs under Read's catch.
            Console.WriteLine($"Device time:    {Read(() => map.GetDateTime().ToString("yyyy-MM-dd HH:mm:ss"))}");
            // Prints at most the first four secondary values. A null result becomes an empty
            // array, so nothing follows the label.
            Console.WriteLine($"Measured:       {Read(() => string.Join(", ", map.GetAOSSecondary()?.Take(4) ?? new float[0]))}");
            map.modbusTransport.ResetSerial();
            return 0;
        }

        /// <summary>
        /// What the map reads, or a dash where this model's map has no such request.
        /// </summary>
        private static string Read(Func<string> read)
        {
            try
            {
                return read();
            }
            catch (NotImplementedException)
            {
                // Only NotImplementedException is caught here. Any other exception from the map
                // propagates out of Main.
                return "-";
            }
        }
    }
}
