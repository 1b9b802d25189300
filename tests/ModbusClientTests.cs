/*
 * Covers model identification, map selection, and reading and writing through the selected map.
 * Device builds a DeviceStub with an id, serial number 123456 and extra arguments, then fills
 * registers from 0x103 up with their own addresses. OpenMap runs ModbusClient's CheckDevice and
 * SetHandlePort, in that order, and returns the map GetMemMap gives. Tests set registers on the
 * stub and read through the map, or write through the map and inspect the registers. Further tests
 * cover maps with no answer, the Lutik map on a bare transport, and the UserClients list that
 * tracks a current client and closes ports.
 */
using System;
using System.Linq;
using Modbus.MemoryMap;
using Modbus.MemoryMap.MemoryMapDevice;
using Modbus.ModbusClientNS;
using ModbusL;
using Xunit;

namespace Iris.Tests
{
    public class ModbusClientTests
    {
        /// <summary>
        /// Pairs each device id with the exact Name that identification must report for it.
        /// </summary>
        private static readonly (int Id, string Name)[] Models =
        {
            (0x1A, "ИРИС-МИ"), (0x1C, "ИРИС-О"), (0x1D, "ИРИС-120"), (0x1E, "ИРИС-О2"),
            (0x1F, "ИРИС-96"), (0x21, "ИРИС-DIN"), (0x23, "ИРИС-СОПТ"),
        };

        /// <summary>
        /// A model's stand-in whose other registers hold their own address, so fast settings read
        /// from the device are not zero.
        /// </summary>
        private static DeviceStub Device(bool rtu, int id, params string[] more)
        {
            var args = new[] { "--id", id.ToString(), "--sn", "123456" }.Concat(more).ToArray();
            var stub = rtu ? DeviceStub.Rtu(args) : DeviceStub.Tcp(args);
            // Registers below 0x103 and those from 0xB100 to 0xB102 keep whatever the stub put
            // there; every other register reads its address.
            for (int a = 0x103; a < 0x10000; a++)
                if (a < 0xB100 || a > 0xB102)
                    stub.Registers[a] = (ushort)a;
            return stub;
        }

        /// <summary>
        /// The map that ModbusClient picks for the stand-in, with its port open.
        /// </summary>
        private static MMBaseDevice OpenMap(DeviceStub stub)
        {
            var client = new ModbusClient();
            Assert.True(client.CheckDevice(stub.ClientPort, 1, 115200));
            client.SetHandlePort(stub.ClientPort, 1, 115200);
            return client.GetMemMap();
        }

        private static void SetFloat(DeviceStub stub, int addr, float value)
        {
            // The float goes low word first: the low 16 bits at addr, the high 16 bits at addr +
            // 1.
            int bits = BitConverter.SingleToInt32Bits(value);
            stub.Registers[addr] = (ushort)bits;
            stub.Registers[addr + 1] = (ushort)(bits >> 16);
        }

        private static void AssertIdentified(DevData data, (int Id, string Name) model)
        {
            Assert.NotNull(data);
            Assert.Equal(model.Name, data.Name);
            Assert.Equal((uint)model.Id, data.Id);
            Assert.Equal(123456, data.SerialNum);
            Assert.NotEmpty(data.FastSettings);
            // At least one fast setting must be non-zero, which the address fill ensures once
            // reads reach the device.
            Assert.Contains(data.FastSettings, v => v != 0);
        }

        [Fact]
        public void IdentifiesEveryModelOverTcp()
        {
            foreach (var model in Models)
            {
                using var stub = Device(false, model.Id);
                // For TCP, ClientPort is host:port text, split here for CheckDeviceAndGetDataEth.
                var port = stub.ClientPort.Split(':');
                AssertIdentified(new ModbusClient().CheckDeviceAndGetDataEth(port[0], int.Parse(port[1])), model);
            }
        }

        [Fact]
        public void IdentifiesEveryModelOverRtu()
        {
            foreach (var model in Models)
            {
                using var stub = Device(true, model.Id);
                AssertIdentified(new ModbusClient().CheckDeviceAndGetData(stub.ClientPort, 1, 115200), model);
            }
        }

        [Fact]
        public void NoDeviceOrIdZero_GivesNull()
        {
            // A device reporting id 0 still answers but counts as no device, so identification
            // gives null.
            using (var stub = Device(false, 0))
            {
                var port = stub.ClientPort.Split(':');
                Assert.Null(new ModbusClient().CheckDeviceAndGetDataEth(port[0], int.Parse(port[1])));
            }
            // Binding to port 0 and stopping leaves a port that nothing listens on, so the connect
            // fails and gives null.
            var listener = new System.Net.Sockets.TcpListener(System.Net.IPAddress.Loopback, 0);
            listener.Start();
            int freePort = ((System.Net.IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Assert.Null(new ModbusClient().CheckDeviceAndGetDataEth("127.0.0.1", freePort));

            using var pty = new DeviceStub();
            pty.StartSocat(); // nothing answers on the other end
            Assert.Null(new ModbusClient().CheckDeviceAndGetData(pty.ClientPort, 1, 115200));
        }

        [Fact]
        public void MapsWithoutAnAnswer_GiveNullZeroOrFalse()
        {
            // No transport: every request gets no answer.
            foreach (var map in new MMBaseDevice[] { new MMIris(), new MMIrisBase(), new MMIris120(), new MMIrisSopt() })
            {
                Assert.Equal(new object[] { null, null, null, null }, new object[] { map.GetBOS(), map.GetDiods(), map.GetBIS(), map.GetAdcChanelData(0) });
                Assert.False(map.SetFileConfiguration(new byte[10]));
            }
            // Without a transport, id and serial number reads give 0 rather than null.
            Assert.Equal((0, 0, 0, 0), (new MMIris().GetId(), new MMIris().GetSerialNum(), new MMIrisBase().GetId(), new MMIrisBase().GetSerialNum()));
            Assert.Null(new MMIrisBase().GetPO(out _));
            Assert.Null(new MMIrisBase().GetPOOsc());
            foreach (var map in new MMBaseDevice[] { new MMIrisO2(), new MMIrisNinja() })
                Assert.Equal((null, -1), (map.GetSettings(), map.GetDurationOsc()));
            var lutik = new MMLutik();
            Assert.Equal(new object[] { null, null, null, null, null }, new object[] { lutik.GetDO(), lutik.GetBOS(), lutik.GetDiods(), lutik.GetBIS(), lutik.GetAdcChanelData(0) });
            Assert.False(lutik.SetFileConfiguration(new byte[10]));
            Assert.Equal(0, lutik.GetId());

            // A connected port that nothing answers.
            using var pty = new DeviceStub();
            pty.StartSocat();
            var o2 = new MMIrisO2();
            // Bound to a port that never answers, GetId still gives 0 rather than throwing.
            o2.modbusTransport.SetSerial(pty.Transport(), 1);
            Assert.Equal(0, o2.GetId());
        }

        [Fact]
        public void CheckDeviceAndSetHandlePort_LeaveTheModelsMap()
        {
            // Each pair is an id and the register base passed with --base; 0xB000 moves the whole
            // bank for the 0x1A model.
            foreach (var (id, shift) in new[] { (0x1D, 0), (0x1A, 0xB000) })
            {
                using var stub = Device(false, id, "--base", shift.ToString());
                var client = new ModbusClient();
                Assert.True(client.CheckDevice(stub.ClientPort, 1, 115200));
                client.SetHandlePort(stub.ClientPort, 1, 115200);

                MMBaseDevice map = client.GetMemMap();
                Assert.Equal((uint)id, map.IdDevice);
                Assert.Equal((DeviceId)id, client.DeviceID);
                // The shift sits on the transport, which adds it to every address, so 0x200 reads
                // 0xB200 for the second model.
                Assert.Equal(shift, map.modbusTransport.MmBaseAddr);
                // Requests through the map land in the shifted register bank.
                Assert.Equal((ushort)(shift + 0x200), map.ReadRegister(0x200));
            }
            // An id that no map has leaves no map selected.
            Assert.False(new ModbusClient().SelectMemMap(DeviceId.LUTIK));
        }

        [Fact]
        public void MapOfIris120_ReadsAndWritesTheDevice()
        {
            using var stub = Device(false, 0x1D);
            var map = OpenMap(stub);

            // Measured values.
            SetFloat(stub, 1792 + 2 * 3, 220.5f);
            Assert.Equal(220.5f, map.GetAOSSecondary()[3]);

            // Firmware version: 5, 5 and 6 bits, then the revision word.
            stub.Registers[261] = (1 << 11) | (17 << 6) | 3;
            stub.Registers[262] = 4;
            Assert.Equal("1.17.3.4", map.GetVersionPO());

            // Settings: one- and two-register ones read back; a cos-phi lower bound above its
            // upper bound is refused.
            Assert.True(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_md, 3));
            Assert.Equal(3, map.GetUst((int)Iris120IdUst.IRIS120_ID_SET_md));
            // 0x123456 needs more than 16 bits, so this exercises a two-register setting.
            Assert.True(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_btname0, 0x123456));
            Assert.Equal(0x123456, map.GetUst((int)Iris120IdUst.IRIS120_ID_SET_btname0));
            Assert.True(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_OSC_cosFi, 40));
            Assert.True(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_OSC_cosFi_v, 50));
            // With 40 and 50 stored, 60 would raise the lower bound above 50 and 30 would drop the
            // upper bound below 40, so both writes are refused.
            Assert.False(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_OSC_cosFi, 60));
            Assert.False(map.SetUst((int)Iris120IdUst.IRIS120_ID_SET_OSC_cosFi_v, 30));

            // Device time and production date.
            var now = new DateTime(2026, 12, 13, 10, 20, 30, 400);
            Assert.True(map.SynchTime(now, TimeZoneInfo.Utc));
            byte[] time = map.ReadTime();
            // Nine words: milliseconds, seconds, minutes, hours, day of week counted from 1, day,
            // month, year, and a last word that reads 0.
            Assert.Equal(new[] { 400, 30, 20, 10, (int)now.DayOfWeek + 1, 13, 12, 2026, 0 },
                Enumerable.Range(0, 9).Select(i => (int)Modbus.Utility.Convert.GetWord(time, i * 2)));
            map.SetDateTimeProductionDevice(new DateTime(2024, 9, 1, 8, 15, 0));
            Assert.Equal(new DateTime(2024, 9, 1, 8, 15, 0), map.GetDateTimeProductionDevice());

            // Discrete inputs and outputs, trigger flags.
            stub.Registers[304] = 0b101;
            Assert.Equal(new[] { true, false, true }, map.GetDI().Take(3));
            map.SetDo(1, true);
            Assert.True(map.GetDO()[1]);
            map.SetPoFlag(3, true);
            Assert.True(map.GetFlagPO()[3]);
            // Flags 16 and up sit in the next register, which is the only one written.
            map.SetPoFlag(18, true);
            map.SetOscPoFlag(17, true);
            bool[] flags = map.GetFlagPO();
            // Flag 3 survives the write of flag 18, so setting 18 left the first register
            // untouched.
            Assert.Equal(new[] { true, true }, new[] { flags[3], flags[18] });
            Assert.True(map.GetFlagOscPO()[17]);

            // Maximeter 0: secondary, primary, then seconds since 1970.
            int maxAddr = map.ADDR_MAXIM;
            SetFloat(stub, maxAddr, 1.5f);
            SetFloat(stub, maxAddr + 2, 3000f);
            stub.Registers[maxAddr + 4] = 0xE100; stub.Registers[maxAddr + 5] = 0x5E0B; // 1577836800
            // Words 6 and 7 are cleared so the address fill cannot leave values in the rest of the
            // record.
            for (int i = 6; i < 8; i++) stub.Registers[maxAddr + i] = 0;
            var maximetr = map.GetMaximetr(0);
            Assert.Equal(1.5f, maximetr.secondaryVal);
            Assert.Equal(3000f, maximetr.primaryVal);
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 0, DateTimeKind.Utc), maximetr.dateTime);

            // Calibration coefficient; the temperature offset lands where the channel's settings
            // read it, after its range tables.
            Assert.True(map.SetKoef(2, 0.75f));
            Assert.Equal(0.75f, map.GetKoef(2));
            // Range 4's coefficient is read before the offset write and compared bit for bit after
            // it, so the write cannot spill into the range tables.
            float rangeK = map.GetAdcChanelSetting(5).Ranges[4].KoefK;
            Assert.True(map.SetKoefT(0, 1.25f));
            var chanel5 = map.GetAdcChanelSetting(5);
            // Offset index 0 passed to SetKoefT shows up on channel 5's settings.
            Assert.Equal(1.25f, chanel5.OffsetAdcT);
            Assert.Equal(BitConverter.SingleToInt32Bits(rangeK), BitConverter.SingleToInt32Bits(chanel5.Ranges[4].KoefK));

            // A name of more bytes than the twelve it has is cut, not refused.
            Assert.True(map.SetBluetothName("Подстанция-12"));

            // Ethernet module: version, slot and serial number.
            stub.Registers[0x910] = (1 << 11) | (2 << 6) | 3;
            stub.Registers[0x912] = 4;
            stub.Registers[0x91E] = 777;
            var eth = map.GetEthDiag();
            Assert.Equal(new[] { 1, 2, 3 }, eth.Version.Take(3));
            Assert.Equal(4, (int)eth.Slot);
            Assert.Equal(777, (int)eth.SerialNum);

            // With the device gone a read gives the map's null or 0 answer.
            stub.Dispose();
            Assert.Null(map.GetDI());
            Assert.Equal(-1, map.GetUst((int)Iris120IdUst.IRIS120_ID_SET_md));
        }

        [Fact]
        public void MapOfIrisSopt_SetsSeveralTriggerFlags()
        {
            using var stub = Device(false, 0x23);
            var map = OpenMap(stub);
            bool[] edit = { true, true, true, true, false, false };
            bool[] val = { true, false, true, false, false, false };
            // Flags 0 to 3 take val; flags 4 and 5 keep their set bits because edit is false
            // there.
            bool[] expected = { true, false, true, false, true, true };

            // Flags 4 and 5 and a bit outside the six are set; the one mask register is changed
            // in place and the next register is left alone.
            stub.Registers[900] = stub.Registers[896] = 0x8030;
            map.SetPoFlags(edit, val);
            map.SetOscPoFlags(edit, val);
            Assert.Equal(expected, map.GetFlagPO());
            Assert.Equal(expected, map.GetFlagOscPO());
            // 896 and 900 both go from 0x8030 to 0x8035, adding bits 0 and 2 while keeping bits 4,
            // 5 and 15; 897 to 899 and 901 keep their address fill.
            Assert.Equal(new ushort[] { 0x8035, 897, 898, 899, 0x8035, 901 }, stub.Registers.Skip(896).Take(6));
        }

        [Fact]
        public void MapOfIrisSopt_FastSettingsAndTemperatureOffset()
        {
            using var stub = Device(false, 0x23);
            var map = (MMIrisSopt)OpenMap(stub);

            // The block from 0x0315 starts with the password; every register holds its address.
            var transport = map.modbusTransport.SerialPortActive;
            // GetFastSettings takes the transport by ref with address 1 and returns an array
            // indexed by setting id.
            int[] fast = map.GetFastSettings(ref transport, 1);
            Assert.Equal(new[] { 0x315, 0x316, 0x317, 0x318 },
                IrisSoptUst.s_pSETTINGS_0x0315_.Select(id => fast[(int)id]));

            float rangeK = map.GetAdcChanelSetting(5).Ranges[4].KoefK;
            Assert.True(map.SetKoefT(5, 1.25f));
            // Both temperature values of channel 5 are written and read back as a pair, and range
            // 4's coefficient must be unchanged bit for bit.
            Assert.True(map.SetKoefTransformT(5, 0.5f));
            var chanel5 = map.GetAdcChanelSetting(5);
            Assert.Equal((1.25f, 0.5f), (chanel5.OffsetAdcT, chanel5.KuT));
            Assert.Equal(BitConverter.SingleToInt32Bits(rangeK), BitConverter.SingleToInt32Bits(chanel5.Ranges[4].KoefK));
        }

        [Fact]
        public void MapOfIrisO2_SwitchesAnOutputOnAndOff()
        {
            using var stub = Device(false, 0x1E);
            var map = OpenMap(stub);
            map.SetDo(2, true);
            // Output 2 is bit 2 of register 0x131: on stores 4, off stores 0.
            Assert.Equal(4, stub.Registers[0x131]);
            map.SetDo(2, false);
            Assert.Equal(0, stub.Registers[0x131]);
        }

        [Fact]
        public void Lutik_ReadsAndWritesTheDevice()
        {
            using var stub = Device(false, 0);
            var lutik = new MMLutik();
            // Bound directly, since ModbusClient selects no map for the LUTIK id.
            lutik.modbusTransport.SetSerial(stub.Transport(), 1);

            stub.Registers[0x100] = 7;
            Assert.Equal(7, lutik.GetId());
            ushort[] time = { 250, 30, 20, 10, 0, 13, 12, 2026 };
            // Time words start at 0x108: milliseconds, seconds, minutes, hours, an unused 0, day,
            // month, year.
            time.CopyTo(stub.Registers, 0x108);
            Assert.Equal(new DateTime(2026, 12, 13, 10, 20, 30, 250), lutik.GetDateTime());
            // 0b1010 reads as inputs 1 and 3 on.
            stub.Registers[0x130] = 0b1010;
            Assert.Equal(new[] { false, true, false, true }, lutik.GetDI().Take(4));
            Assert.True(lutik.SetKoef(1, 2.5f));
            // Channel 1's offset sits at 0x14E0 + 128; each register is split high byte first
            // before GetFloat reads the four bytes.
            Assert.Equal(2.5f, Modbus.Utility.Convert.GetFloat(
                stub.Registers.Skip(0x14E0 + 128).Take(2).SelectMany(r => new[] { (byte)(r >> 8), (byte)r }).ToArray(), 0));
            Assert.Equal(2.5f, lutik.GetAdcChanelSetting(1).OffsetAdc);
        }

        [Fact]
        public void UserClients_KeepsCurrentAndReleasesPorts()
        {
            using var first = Device(false, 0x1D);
            using var second = Device(false, 0x1F);
            var clients = new UserClients();
            foreach (var (stub, sn) in new[] { (first, 11), (second, 22) })
            {
                var user = new UserClient { SerialNum = sn, NameComPort = stub.ClientPort };
                user.modbusClient.CheckDevice(stub.ClientPort, 1, 115200);
                user.modbusClient.SetHandlePort(stub.ClientPort, 1, 115200);
                // Each added client becomes the current one.
                clients.AddClients(user);
                Assert.Same(user, clients.GetCurrentClient());
            }

            var deleted = clients.modbusClients[0];
            // Deleting by serial number closes that client's port and makes the remaining client
            // current.
            clients.DeleteClient(11);
            Assert.False(deleted.modbusClient.GetMemMap().modbusTransport.SerialIsOpen());
            Assert.Equal(22, clients.GetCurrentClient().SerialNum);

            var last = clients.GetCurrentClient();
            // RemoveAll empties the list, leaves no current client and closes the last port.
            clients.RemoveAll();
            Assert.Empty(clients.modbusClients);
            Assert.Null(clients.GetCurrentClient());
            Assert.False(last.modbusClient.GetMemMap().modbusTransport.SerialIsOpen());
        }
    }
}
