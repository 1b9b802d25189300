using System;
using System.Linq;
using Modbus.ModbusClientNS;
using Xunit;
using Xunit.Abstractions;

namespace Iris.Tests
{
    public class ModbusClientTests
    {
        private readonly ITestOutputHelper output;
        public ModbusClientTests(ITestOutputHelper output) { this.output = output; }

        [Fact]
        public void Probe()
        {
            foreach (var id in new[] { 0x1A, 0x1C, 0x1D, 0x1E, 0x1F, 0x21, 0x23 })
            {
                using var stub = DeviceStub.Tcp("--id", id.ToString());
                for (int a = 0; a < 0x10000; a++) if (a < 0x100 || a > 0x102) stub.Registers[a] = (ushort)a;
                stub.Registers[0x101] = 0x0001; stub.Registers[0x102] = 0x2345;
                var client = new ModbusClient();
                var port = stub.ClientPort.Split(':');
                DevData d = null;
                try { d = client.CheckDeviceAndGetDataEth(port[0], int.Parse(port[1])); }
                catch (Exception e) { output.WriteLine($"{id:X}: {e}"); continue; }
                output.WriteLine($"{id:X}: {d?.Name} {d?.SerialNum:X} [{string.Join(",", d?.FastSettings.Select(x => x.ToString("X")) ?? new string[0])}]");
            }
        }
    }
}
