/*
 * Exercises file exchange through the memory map that ModbusClient selects after checking a
 * DeviceStub on its client port, over both TCP and RTU. The constructor writes three oscillograms
 * of 700, 10 and 482 seeded random bytes into an OSC folder of a fresh temporary store, numbered 1
 * to 3 and stamped a minute apart. Each device gets that store through --files, and Dispose
 * deletes it. Tests compare what the map lists, downloads, uploads and reads back against those
 * files and against the device's own state.
 */
using System;
using System.IO;
using System.Linq;
using Modbus.MemoryMap;
using Modbus.MemoryMap.MemoryMapDevice;
using Modbus.ModbusClientNS;
using Xunit;

namespace Iris.Tests
{
    /// <summary>
    /// Oscillograms, files and port settings over user function 65, through the map that
    /// ModbusClient picks for the device.
    /// </summary>
    public sealed class FileExchangeTests : IDisposable
    {
        private readonly string store = Directory.CreateTempSubdirectory("iris-files").FullName;
        /// <summary>
        /// Fixed seeds make every oscillogram reproducible, so downloads can be compared byte for
        /// byte; the distinct sizes also let the listed sizeFile values tell the files apart.
        /// </summary>
        private readonly byte[][] oscillograms = { Bytes(700, 1), Bytes(10, 2), Bytes(482, 3) };
        private static readonly DateTime FirstTime = new DateTime(2026, 3, 1, 12, 0, 0, DateTimeKind.Utc);

        public FileExchangeTests()
        {
            Directory.CreateDirectory(Path.Combine(store, "OSC"));
            for (int i = 0; i < oscillograms.Length; i++)
            {
                string file = Path.Combine(store, "OSC", $"{i + 1}.osc");
                File.WriteAllBytes(file, oscillograms[i]);
                // Write times a minute apart let the test expect FirstTime plus i minutes on list
                // entry i, e.g. two minutes on entry 2.
                File.SetLastWriteTimeUtc(file, FirstTime.AddMinutes(i));
            }
        }

        public void Dispose()
        {
            // Recursive, because an upload adds a PRJ folder under the store.
            Directory.Delete(store, true);
        }

        private static byte[] Bytes(int count, int seed)
        {
            var bytes = new byte[count];
            new Random(seed).NextBytes(bytes);
            return bytes;
        }

        private DeviceStub Device(bool rtu, int id)
        {
            var args = new[] { "--id", id.ToString(), "--files", store };
            return rtu ? DeviceStub.Rtu(args) : DeviceStub.Tcp(args);
        }

        private static MMBaseDevice MapOf(DeviceStub stub)
        {
            var client = new ModbusClient();
            // CheckDevice must succeed before SetHandlePort; GetMemMap then returns the map chosen
            // for the id the device reported.
            Assert.True(client.CheckDevice(stub.ClientPort, 1, 115200));
            client.SetHandlePort(stub.ClientPort, 1, 115200);
            return client.GetMemMap();
        }

        private void ListsAndDownloadsOscillograms(bool rtu, int id)
        {
            using var stub = Device(rtu, id);
            var map = MapOf(stub);

            Assert.Equal((ushort)3, map.ReadCountOscill());
            var list = map.GetOscillsList(3, 0);
            Assert.Equal(new ushort[] { 1, 2, 3 }, list.Select(o => o.oscNum));
            Assert.Equal(oscillograms.Select(o => (uint)o.Length), list.Select(o => o.sizeFile));
            Assert.Equal(FirstTime.AddMinutes(2), list[2].dateTimeFile);
            Assert.Equal(0u, list[0].durationOsc);
            Assert.Contains("Ручной пуск", list[0].reasonStr);

            foreach (var osc in list)
            {
                // Each file is opened by path, downloaded whole with the returned info, then
                // closed by its id; CloseFile's answer is only checked for null.
                var inf = map.OpenFileInf(1, $"/OSC/{osc.oscNum}.osc");
                Assert.Equal(osc.sizeFile, inf.sizeFile);
                Assert.Equal(oscillograms[osc.oscNum - 1], map.GetFile(inf));
                Assert.NotNull(map.CloseFile(inf.id));
            }
            // A file number with nothing behind it gives null rather than throwing.
            Assert.Null(map.OpenFileInf(1, "/OSC/9.osc"));
        }

        [Fact]
        public void Oscillograms_OverTcp()
        {
            ListsAndDownloadsOscillograms(false, 0x1D);
        }

        [Fact]
        public void Oscillograms_OverRtu()
        {
            ListsAndDownloadsOscillograms(true, 0x1A);
        }

        [Fact]
        public void OscillogramList_HoldsTheRecordsAskedFor()
        {
            // The same two-record request must hold across several model ids, each read through
            // its own map.
            foreach (int id in new[] { 0x1A, 0x1C, 0x1D, 0x1E, 0x1F, 0x23 })
            {
                using var stub = Device(false, id);
                Assert.Equal(new ushort[] { 1, 2 }, MapOf(stub).GetOscillsList(2, 0).Select(o => o.oscNum));
            }
        }

        [Fact]
        public void ProjectFile_IsUploadedAndApplied()
        {
            foreach (bool rtu in new[] { false, true })
            {
                using var stub = Device(rtu, 0x1F);
                var map = MapOf(stub);
                // A different seed per transport keeps a project.bin left by the TCP pass from
                // satisfying the RTU check, since both passes share one store.
                byte[] project = Bytes(600, rtu ? 5 : 4);

                Assert.True(map.SetFileConfiguration(project));

                Assert.Equal(project, File.ReadAllBytes(Path.Combine(store, "PRJ", "project.bin")));
                Assert.Equal(project, stub.Stub.Device.AppliedProject);
            }
        }

        [Fact]
        public void PortSettingsAndDeviceInfo_ReadWhatTheDeviceHolds()
        {
            foreach (bool rtu in new[] { false, true })
            {
                using var stub = Device(rtu, 0x1D);
                var map = MapOf(stub);

                Assert.Equal(new byte[] { 0, 1 }, map.GetSettingsRs485());
                byte[] usb = { 1, 7, 3, 0, 1 };
                Assert.NotNull(map.SetSettingsRs485Usb(usb));
                // A write whose first byte is 1 changes the USB settings and leaves the RS-485
                // ones as they were.
                Assert.Equal(usb, map.GetSettingsUsb());
                Assert.Equal(new byte[] { 0, 1 }, map.GetSettingsRs485());

                Assert.Equal(new byte[] { 0, 2, 0, 0x1D, 2, 1, 1 }, map.GetDevInfo(new byte[] { 0, 2 }));
                // An unknown parameter gets the device's error status.
                Assert.Null(map.GetDevInfo(new byte[] { 9 }));
            }
        }

        [Fact]
        public void LongReply_OverRtuComesBackWhole()
        {
            using var stub = Device(true, 0x1D);
            var map = MapOf(stub);
            // A leading 0 and 249 seeded bytes make a 250-byte RS-485 setting, longer than one RTU
            // frame carries.
            byte[] rs485 = new byte[] { 0 }.Concat(Bytes(249, 6)).ToArray();

            Assert.NotNull(map.SetSettingsRs485Usb(rs485));
            // 250 bytes do not fit one frame: the device answers with status 0x80 and the rest is
            // fetched with subfunction 0xF1.
            Assert.Equal(rs485, map.GetSettingsRs485());

            // Through the service address 249 the rest is fetched from 249 too, though the map's
            // own address (7 here) gets no answer.
            var service = new MMIris120();
            service.modbusTransport.SetSerial(stub.Transport(), 7);
            // The first byte OpenFile returns serves as the file id for the block read.
            byte id = map.OpenFile(1, "/OSC/1.osc")[0];
            byte[] block = service.GetBlockFile(id, 0, 250, true);
            // Only the last 250 bytes of the block are compared, so anything ahead of the data is
            // ignored; they must equal the file's first 250 bytes.
            Assert.Equal(oscillograms[0].Take(250), block.Skip(block.Length - 250));
        }
    }
}
