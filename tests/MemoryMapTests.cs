/*
 * Checks that each model's memory map reads every setting into the slot its id names and from the
 * register its address table gives. Most tests fill all registers of a TCP DeviceStub with their
 * own address so any value read identifies its source, then bind a map straight to that transport
 * under address 1. A reflection helper walks a table's public static s_pSETTINGS block arrays and
 * compares each id's slot with its address; models read in other ways get their own loops. The
 * last tests cover a run across a skipped register, an unset production date and parsing of one
 * oscillogram record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Modbus.MemoryMap;
using Modbus.MemoryMap.MemoryMapDevice;
using Xunit;

namespace Iris.Tests
{
    public class MemoryMapTests
    {
        /// <summary>
        /// A stand-in whose every register holds its own address, so a value read tells where it
        /// came from: a one-register setting at a reads a, a two-register one a | ((a + 1) &lt;&lt; 16).
        /// </summary>
        private static DeviceStub AddressedDevice()
        {
            var stub = DeviceStub.Tcp();
            // Covers the whole 16-bit space, 0 to 0xFFFF, so register 0x300 reads 0x300.
            for (int a = 0; a < 0x10000; a++)
                stub.Registers[a] = (ushort)a;
            return stub;
        }

        private static T Map<T>(DeviceStub stub) where T : MMBaseDevice, new()
        {
            var map = new T();
            // Binds the map directly under device address 1, with no model check by ModbusClient.
            map.modbusTransport.SetSerial(stub.Transport(), 1);
            return map;
        }

        /// <summary>
        /// Every id of every block array of the table that the model read lands in its own slot.
        /// </summary>
        private static void AssertInOwnSlots<TId>(Type table, int[] settings, Func<TId, ushort> addrOf)
            where TId : Enum
        {
            int checkedIds = 0;
            // Only public static fields typed as an array of the id enum and named from
            // s_pSETTINGS count as blocks.
            var blocks = table.GetFields(BindingFlags.Public | BindingFlags.Static)
                .Where(f => f.FieldType == typeof(TId[]) && f.Name.StartsWith("s_pSETTINGS")).ToList();
            // Distinct first makes an id repeated within one block count once, so only ids read by
            // two or more blocks end up in shared.
            var shared = blocks.SelectMany(f => ((TId[])f.GetValue(null)).Distinct()).GroupBy(i => i)
                .Where(g => g.Count() > 1).Select(g => g.Key).ToHashSet();
            foreach (var field in blocks)
            {
                foreach (TId id in (TId[])field.GetValue(null))
                {
                    // The slot is the id's enum value as an int, its index into the settings
                    // array.
                    int addr = addrOf(id), slot = Convert.ToInt32(id);
                    // No entry, a block this model does not read, or an id that two blocks read.
                    if (addr == 0 || id.ToString().EndsWith("dummy") || settings[slot] == 0 || shared.Contains(id))
                        continue;
                    // Accepts a one-register read, a, or a two-register read of a and a + 1: at
                    // 0x30F that is 0x30F or 0x0310030F.
                    Assert.True(settings[slot] == addr || settings[slot] == (addr | ((addr + 1) << 16)), $"{field.Name} {id} at 0x{addr:X} read 0x{settings[slot]:X}");
                    checkedIds++;
                }
            }
            // Requiring more than 20 checked ids keeps the test from passing when nearly every
            // entry was skipped.
            Assert.True(checkedIds > 20, $"{table.Name}: only {checkedIds} settings read");
        }

        [Fact]
        public void IvaUst_BlocksStartAtTheirRegister()
        {
            // Each block name carries its first register, and the block's first id must map to it.
            Assert.Equal(0x300, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_0x0300_0x030E[0]));
            Assert.Equal(0x311, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_0x0311_0x0328[0]));
            Assert.Equal(0x33C, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_0x033C_0x0344[0]));
            Assert.Equal(0x3D0, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_0x03D0_0x03D4[0]));
            Assert.Equal(0x400, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_NewPo[0]));
            // A suffixed block continues its sibling past the register that holds no setting.
            Assert.Equal(0x328, IvaUst.GetAddrSetting(IvaUst.s_pSETTINGS_0x0311_0x03282.Last()));
            // The dummy has no address and maps to 0, which AssertInOwnSlots treats as no entry.
            Assert.Equal(0, IvaUst.GetAddrSetting(IvaIdUst.IVA_ID_SET_dummy));
        }

        [Fact]
        public void Iris_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            // This map reads through GetSettingsNew, where the other models use GetSettings.
            int[] settings = Map<MMIris>(stub).GetSettingsNew();
            AssertInOwnSlots<IvaIdUst>(typeof(IvaUst), settings, IvaUst.GetAddrSetting);
            // U1n is two registers wide: 0x30F in the low half, 0x310 in the high half.
            Assert.Equal(0x30F | (0x310 << 16), settings[(int)IvaIdUst.IVA_ID_SET_U1n]);
        }

        [Fact]
        public void IrisBase_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            int[] settings = Map<MMIrisBase>(stub).GetSettings();
            AssertInOwnSlots<IrisBaseIdUst>(typeof(IrisBaseUst), settings, IrisBaseUst.GetAddrSetting);
        }

        [Fact]
        public void Iris120_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            int[] settings = Map<MMIris120>(stub).GetSettings();
            AssertInOwnSlots<Iris120IdUst>(typeof(Iris120Ust), settings, Iris120Ust.GetAddrSetting);
        }

        [Fact]
        public void IrisSopt_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            int[] settings = Map<MMIrisSopt>(stub).GetSettings();
            AssertInOwnSlots<IrisSoptIdUst>(typeof(IrisSoptUst), settings, IrisSoptUst.GetAddrSetting);
        }

        [Fact]
        public void IrisO2_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            int[] settings = Map<MMIrisO2>(stub).GetSettings();
            // The O2 reads each block from its first register on; its ids need only be distinct.
            foreach (var block in IrisO2Ust.ListBuffersUsts)
            {
                // Only each block's first id is checked, against a one- or two-register read at
                // its address.
                int addr = IrisO2Ust.GetAddrSetting(block[0]);
                Assert.Contains(settings[(int)block[0]], new[] { addr, addr | ((addr + 1) << 16) });
            }
            // Enum.GetValues lists a value once per name, so two names sharing a number would make
            // the counts differ.
            Assert.Equal(Enum.GetValues<IrisO2IdUst>().Length, Enum.GetValues<IrisO2IdUst>().Distinct().Count());
        }

        [Fact]
        public void IrisNinja_SettingsLandInTheirSlots()
        {
            using var stub = AddressedDevice();
            int[] settings = Map<MMIrisNinja>(stub).GetSettings();
            foreach (var buffer in IrisNinjaUst.ListBuffersUsts)
                foreach (var id in buffer.settings.Where(i => i != IrisNinjaIdUst.NINJA_ID_SET_dummy))
                {
                    int addr = IrisNinjaUst.GetAddrSetting(id);
                    Assert.Contains(settings[(int)id], new[] { addr, addr | ((addr + 1) << 16) });
                }
        }

        [Fact]
        public void IrisNinja_RunOverASkippedRegisterKeepsItsWidth()
        {
            using var stub = AddressedDevice();
            // 771 holds no setting: the dummy stands for it inside one run of registers.
            var ids = new[] { IrisNinjaIdUst.NINJA_ID_SET_SYS_COLOR, IrisNinjaIdUst.NINJA_ID_SET_SYS_OSC,
                IrisNinjaIdUst.NINJA_ID_SET_dummy, IrisNinjaIdUst.NINJA_ID_SET_SYS_time_2, IrisNinjaIdUst.NINJA_ID_SET_SYS_time_lpress };
            // The dummy's slot reads 0 while the ids after it still read 772 and 773, so the
            // skipped register shifts nothing.
            Assert.Equal(new[] { 769, 770, 0, 772, 773 }, Map<MMIrisNinja>(stub).GetUstsAnyAddr(ids));
        }

        [Fact]
        public void Iris_UnsetProductionDateReadsAsFirstOfJanuary()
        {
            using var stub = AddressedDevice();
            // Zeroing both registers leaves the production date unset; the map then gives its
            // fallback date instead of failing.
            stub.Registers[259] = stub.Registers[260] = 0;
            Assert.Equal(new DateTime(2000, 1, 1), Map<MMIris>(stub).GetDateTimeProductionDevice());
        }

        [Fact]
        public void OscillInfomations_ParsesRecord()
        {
            // 21 bytes: an 8-byte time, a 4-byte duration, a 4-byte size, a reason byte, a
            // two-byte number, and bytes 19 and 20 left at zero.
            var record = new byte[21];
            BitConverter.GetBytes(1577836801500ul).CopyTo(record, 0); // time, ms
            BitConverter.GetBytes(12345u).CopyTo(record, 8);          // duration, 0.1 ms
            BitConverter.GetBytes(4096u).CopyTo(record, 12);          // size
            record[16] = (byte)ReasonPuskOsc.REASON_max_u;
            // 0x01 then 0x02 gives number 0x0102, that is 258.
            record[17] = 0x01; record[18] = 0x02;                     // number, high byte first

            var osc = new OscillInfomations(record, 0, TypeDeviceIris.TDI_1);

            // The time counts milliseconds since the Unix epoch, so the trailing 1500 becomes 1 s
            // and 500 ms.
            Assert.Equal(new DateTime(2020, 1, 1, 0, 0, 1, 500, DateTimeKind.Utc), osc.dateTimeFile);
            Assert.Equal(12345u, osc.durationOsc);
            Assert.Equal(4096u, osc.sizeFile);
            Assert.Equal(0x0102, osc.oscNum);
            Assert.Equal("Причина пуска: Umax ", osc.reasonStr);

            // A reason byte with no known text gives Unknown instead of throwing.
            record[16] = 200;
            Assert.Equal("Unknown", new OscillInfomations(record, 0, TypeDeviceIris.TDI_1).reasonStr);
            // A duration of 6 s or more is no valid header.
            BitConverter.GetBytes(60000u).CopyTo(record, 8);
            Assert.Throws<Exception>(() => new OscillInfomations(record, 0, TypeDeviceIris.TDI_1));
        }
    }
}
