/*
 * Reads and writes the Modbus holding registers of one device model: settings, digital outputs,
 * analog-channel data, oscillogram lists and Ethernet diagnostics. Every request goes through the
 * inherited modbusTransport, and most methods return null, -1 or false when the transport returns
 * no data. IrisNinjaUst supplies the settings table (address and byte size per id) and the
 * settings groups, which the bulk methods read or write one group per request. Two-byte settings
 * take one register and four-byte settings take two, so offsets into a reply advance by one or two
 * registers per entry. The constructor's id and base addresses must be set before the AOS reads
 * use them.
 */
using IrisTransport;
using Modbus.ModbusClient.MemoryMapDevice;
using Modbus.ModbusClientNS;
using System;
using System.Collections.Generic;

namespace Modbus.MemoryMap.MemoryMapDevice
{
	using Modbus = global::Modbus;
	public class MMIrisNinja : MMIris
	{
		private const int MAX_BP_AOS_COUNT = 3;

		/// <summary>
		/// Returns the id that the constructor stores in idDevice_.
		/// </summary>
		public override uint IdDevice
		{
			get
			{
				return idDevice_;
			}
		}

		public override int COUNT_DI => 16;

		public override int COUNT_DO => 3;

		public override int ADDR_MAXIM => 352;

		public override int COUNT_ADC => 8;

		public override int StartAddrAosData => 4352;

		public override int LengthOneData => 96;

		public override int StartAddrAosSettings => 5376;

		public override int LengthOneSetting => 64;

		public override int StartAddrAosDcSettings => 5888;

		public MMIrisNinja()
		{
			// Both AOS base addresses are 1536; GetAOSSecondary reads from
			// BASE_ADDR_AOS_SECONDARY.
			idDevice_ = (uint)MemoryMapId.MB_ID_NINJA;
			BASE_ADDR_AOS_ADC = 1536;
			BASE_ADDR_AOS_SECONDARY = 1536;
		}

		/// <summary>
		/// Reads each id with its own request through GetUstObj and turns the boxed result into an
		/// int with GetHashCode. This costs one round trip per id but does not need the ids to be
		/// contiguous.
		/// </summary>
		public override int[] GetUstsConsReadEachAddr(object objIdUst)
		{
			IrisNinjaIdUst[] usts = (IrisNinjaIdUst[])objIdUst;
			int[] result = new int[usts.Length];
			for (int i = 0; i < usts.Length; i++)
			{
				result[i] = GetUstObj((int)usts[i]).GetHashCode();
			}
			return result;
		}

		public override bool DeleteAllOscill()
		{
			// Writes command value 6 to register 1. The reply is not checked, so the method
			// returns true even when the request fails.
			ushort[] value = new ushort[1]
			{
				6
			};
			modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value, 10000, 1);
			return true;
		}

		/// <summary>
		/// Builds a 225-slot array indexed by setting id. Each settings group is read with one
		/// GetUstsCons request, and each value is stored at its id's index. Dummy entries are not
		/// stored, so their slots stay 0. Any failed group read makes the whole result null.
		/// </summary>
		public override int[] GetSettings()
		{
			int[] result = new int[225];
			for (int i = 0; i < IrisNinjaUst.ListBuffersUsts.Count; i++)
			{
				int[] usts_Regs = GetUstsCons(IrisNinjaUst.ListBuffersUsts[i].settings);
				if (usts_Regs == null)
				{
					return null;
				}
				for (int j = 0; j < usts_Regs.Length; j++)
				{
					if (IrisNinjaUst.ListBuffersUsts[i].settings[j] != IrisNinjaIdUst.NINJA_ID_SET_dummy)
					{
						result[(int)IrisNinjaUst.ListBuffersUsts[i].settings[j]] = usts_Regs[j];
					}
				}
			}
			return result;
		}

		/// <summary>
		/// Writes only the groups whose acl is at most the given level. A failed group does not
		/// stop the loop; it only makes the overall result false. data is indexed by setting id, as
		/// in the array from GetSettings.
		/// </summary>
		public override bool SetSettings(int[] data, bool isAccessSettings = true, MMBaseDevice.ACCESS_LEVEL acl = MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE)
		{
			bool result = true;
			for (int i = 0; i < IrisNinjaUst.ListBuffersUsts.Count; i++)
			{
				if (IrisNinjaUst.ListBuffersUsts[i].acl <= (int)acl && !SetListSettings(IrisNinjaUst.ListBuffersUsts[i].settings, data))
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the whole list in one request that starts at the first id's address, so the ids
		/// must lie back to back in register order. The register count is the entry count plus one
		/// extra register per four-byte entry. Example: [2-byte, 4-byte, dummy] gives length 4; the
		/// word comes from register 0, the dword from registers 1–2, and the dummy skips register
		/// 3.
		/// </summary>
		public override int[] GetUstsCons(object objIdUst)
		{
			IrisNinjaIdUst[] usts = (IrisNinjaIdUst[])objIdUst;
			int[] result = new int[usts.Length];
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(usts[0]);
			SettingsNew[] settings = IrisNinjaUst.GetSettings();
			int length = usts.Length;
			for (int i = 0; i < usts.Length; i++)
			{
				if (usts[i] != IrisNinjaIdUst.NINJA_ID_SET_dummy && settings[(int)usts[i]] != null && settings[(int)usts[i]].byteSize == 4)
				{
					length++;
				}
			}
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrSetting, length);
			if (receivedData == null)
			{
				return null;
			}
			// toListIndex counts registers, so byte offsets into the reply are toListIndex * 2.
			int toListIndex = 0;
			for (int j = 0; j < usts.Length; j++)
			{
				if (usts[j] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)usts[j]] == null)
				{
					toListIndex++;
					continue;
				}
				if (settings[(int)usts[j]].byteSize == 4)
				{
					result[j] = Modbus.Utility.Convert.GetDWord(receivedData, toListIndex * 2);
					toListIndex += 2;
					continue;
				}
				result[j] = Modbus.Utility.Convert.GetWord(receivedData[toListIndex * 2], receivedData[toListIndex * 2 + 1]);
				toListIndex++;
			}
			return result;
		}

		/// <summary>
		/// Splits the ids into runs of back-to-back addresses and sends one read per run. Example:
		/// A at 100 (2 bytes), B at 101 (4 bytes), C at 110 (2 bytes). A and B form a run because
		/// 101 = 100 + 2/2. At C, 110 differs from 101 + 4/2 = 103, so 3 registers are read from
		/// 100 and a new run starts at C.
		/// </summary>
		public override int[] GetUstsAnyAddr(object objIdUst)
		{
			IrisNinjaIdUst[] usts = (IrisNinjaIdUst[])objIdUst;
			int[] result = new int[usts.Length];
			SettingsNew[] settings = IrisNinjaUst.GetSettings();
			int runLength = 0;
			int runStart = 0;
			ushort prevAddr = IrisNinjaUst.GetAddrSetting(usts[0]);
			uint prevByteSize = 0u;
			for (int i = 0; i < usts.Length; i++)
			{
				if (usts[i] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)usts[i]] == null)
				{
					// A dummy or unknown entry moves the expected address on by the width of the
					// setting before it, and the run's register count grows by the same width.
					prevAddr += (ushort)(prevByteSize / 2);
					runLength += (int)(prevByteSize / 2);
					continue;
				}
				ushort addrSetting = IrisNinjaUst.GetAddrSetting(usts[i]);
				uint byteSize = settings[(int)usts[i]].byteSize;
				// A gap in addresses ends the current run: its registers are read and parsed into
				// result before the new run starts at index i.
				if (addrSetting != prevAddr + prevByteSize / 2)
				{
					byte[] runData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, IrisNinjaUst.GetAddrSetting(usts[runStart]), runLength);
					if (runData == null)
					{
						return null;
					}
					int regIndex = 0;
					uint width = 0u;
					// Only indices runStart to i-1 belong to the run just read, so regIndex
					// restarts at 0 for this buffer.
					for (int j = runStart; j < i; j++)
					{
						if (usts[j] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)usts[j]] == null)
						{
							// Skipped entries move the buffer position by the width of the entry
							// before them, as they moved the expected address.
							regIndex += (int)(width / 2);
							continue;
						}
						width = settings[(int)usts[j]].byteSize;
						if (settings[(int)usts[j]].byteSize == 4)
						{
							result[j] = Modbus.Utility.Convert.GetDWord(runData, regIndex * 2);
							regIndex += 2;
						}
						else
						{
							result[j] = Modbus.Utility.Convert.GetWord(runData[regIndex * 2], runData[regIndex * 2 + 1]);
							regIndex++;
						}
					}
					runStart = i;
					runLength = 0;
				}
				// The current entry becomes the reference for the next contiguity check, and its
				// registers are added to the run.
				prevAddr = addrSetting;
				prevByteSize = byteSize;
				runLength += (int)byteSize / 2;
			}
			// The loop only flushes a run when a gap appears, so the last run is read and parsed
			// here.
			byte[] lastRunData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, IrisNinjaUst.GetAddrSetting(usts[runStart]), runLength);
			if (lastRunData == null)
			{
				return null;
			}
			int lastRegIndex = 0;
			uint lastWidth = 0u;
			for (int k = runStart; k < usts.Length; k++)
			{
				if (usts[k] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)usts[k]] == null)
				{
					lastRegIndex += (int)(lastWidth / 2);
					continue;
				}
				lastWidth = settings[(int)usts[k]].byteSize;
				if (settings[(int)usts[k]].byteSize == 4)
				{
					result[k] = Modbus.Utility.Convert.GetDWord(lastRunData, lastRegIndex * 2);
					lastRegIndex += 2;
				}
				else
				{
					result[k] = Modbus.Utility.Convert.GetWord(lastRunData[lastRegIndex * 2], lastRunData[lastRegIndex * 2 + 1]);
					lastRegIndex++;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads byteSize / 2 registers at the setting's address. A failed read returns boxed int
		/// -1, and sizes other than 2 or 4 return boxed uint 0, so callers receive differently
		/// typed boxed values.
		/// </summary>
		public override object GetUstObj(int idUst)
		{
			uint result = 0u;
			SettingsNew setting = IrisNinjaUst.GetSetting(idUst);
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, setting.AddrMb, (int)setting.byteSize / 2);
			if (receivedData == null)
			{
				return -1;
			}
			if (setting.byteSize == 4)
			{
				return Modbus.Utility.Convert.GetDWord(receivedData, 0);
			}
			if (setting.byteSize == 2)
			{
				return Modbus.Utility.Convert.GetWord(receivedData, 0);
			}
			return result;
		}

		/// <summary>
		/// Same read as the overload above, but sent through the given port to the given slave
		/// address; a two-byte value is returned as a boxed int.
		/// </summary>
		public object GetUstObj(ref ITransport serialPort, uint addrMb, int idUst)
		{
			uint result = 0u;
			SettingsNew setting = IrisNinjaUst.GetSetting(idUst);
			byte[] receivedData = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, setting.AddrMb, (int)setting.byteSize / 2);
			if (receivedData == null)
			{
				return -1;
			}
			if (setting.byteSize == 4)
			{
				return Modbus.Utility.Convert.GetDWord(receivedData, 0);
			}
			if (setting.byteSize == 2)
			{
				return (int)Modbus.Utility.Convert.GetWord(receivedData, 0);
			}
			return result;
		}

		public override bool SetUst(int idUstt, int val)
		{
			IrisNinjaIdUst idUst = (IrisNinjaIdUst)idUstt;
			// The value is split into words by GetDWord, and the register count sent comes from
			// the setting's byteSize / 2.
			ushort[] values = Modbus.Utility.Convert.GetDWord(val);
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(idUst);
			int size = (int)IrisNinjaUst.GetSetting(idUstt).byteSize / 2;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, size, values);
			// A reply whose first three bytes are 255, 255 and 128 counts as refused; any other
			// non-null reply counts as success.
			if (receivedData != null && receivedData.Length >= 3 && receivedData[0] == byte.MaxValue && receivedData[1] == byte.MaxValue && receivedData[2] == 128)
			{
				return false;
			}
			return receivedData != null;
		}

		public override bool SetBluetothName(string val)
		{
			byte[] data = new byte[12];
			// The name is encoded with the system default code page and cut to 12 bytes; the unused
			// bytes stay 0.
			byte[] nameBytes = System.Text.Encoding.Default.GetBytes(val);
			Array.Copy(nameBytes, data, Math.Min(data.Length, nameBytes.Length));
			// Each pair of name bytes goes to GetWord in swapped order, so the second byte of each
			// pair is passed first; twelve bytes fill six registers starting at the btname0
			// address.
			ushort[] values = new ushort[6]
			{
				Modbus.Utility.Convert.GetWord(data[1], data[0]),
				Modbus.Utility.Convert.GetWord(data[3], data[2]),
				Modbus.Utility.Convert.GetWord(data[5], data[4]),
				Modbus.Utility.Convert.GetWord(data[7], data[6]),
				Modbus.Utility.Convert.GetWord(data[9], data[8]),
				Modbus.Utility.Convert.GetWord(data[11], data[10])
			};
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(IrisNinjaIdUst.NINJA_ID_SET_btname0);
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, values.Length, values);
			if (receivedData != null && receivedData.Length >= 3 && receivedData[0] == byte.MaxValue && receivedData[1] == byte.MaxValue && receivedData[2] == 128)
			{
				return false;
			}
			return receivedData != null;
		}

		/// <summary>
		/// Builds one contiguous block of words for the group and writes it in one request at the
		/// first id's address. Dummy or unknown entries still take one word, written as 0, so later
		/// entries keep their register positions. Four-byte values are split into two words by
		/// GetWords. Any exception, such as an id outside data, makes the result false.
		/// </summary>
		private bool SetListSettings(IrisNinjaIdUst[] idUsts, int[] data)
		{
			bool result = true;
			try
			{
				List<ushort> values = new List<ushort>();
				int length = 0;
				for (int i = 0; i < idUsts.Length; i++)
				{
					if (idUsts[i] != IrisNinjaIdUst.NINJA_ID_SET_dummy && IrisNinjaUst.GetSetting(idUsts[i]) != null)
					{
						if (IrisNinjaUst.GetSetting(idUsts[i]).byteSize == 4)
						{
							ushort[] words = Modbus.Utility.Convert.GetWords(data[(int)idUsts[i]]);
							values.Add(words[0]);
							length++;
							values.Add(words[1]);
							length++;
						}
						else
						{
							values.Add((ushort)data[(int)idUsts[i]]);
							length++;
						}
					}
					else
					{
						values.Add(0);
						length++;
					}
				}
				ushort addrSetting = IrisNinjaUst.GetAddrSetting(idUsts[0]);
				if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, length, values.ToArray()) == null)
				{
					return false;
				}
			}
			catch (Exception)
			{
				result = false;
			}
			return result;
		}

		/// <summary>
		/// Reads 26 registers and decodes them as 13 floats of 4 bytes each.
		/// </summary>
		public override float[] GetAOSSecondary()
		{
			int addr = BASE_ADDR_AOS_SECONDARY;
			float[] result = new float[13];
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, 26);
			if (receivedData == null)
			{
				return null;
			}
			for (int i = 0; i < 13; i++)
			{
				result[i] = Modbus.Utility.Convert.GetFloat(receivedData, i * 4);
			}
			return result;
		}

		/// <summary>
		/// Reads ceil(4 / 16) = 1 register at 321 and takes four flags from the low four bits of
		/// the first byte after GetByteModbus.
		/// </summary>
		public override bool[] GetPOOsc()
		{
			bool[] result = new bool[4];
			int addr = 321;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(4 / 16.0));
			if (receivedData == null)
			{
				return null;
			}
			receivedData = Modbus.Utility.Convert.GetByteModbus(receivedData);
			for (int i = 0; i < 4; i++)
			{
				int byteIndex = i / 8;
				result[i] = ((receivedData[byteIndex] & (1 << i % 8)) > 0);
			}
			return result;
		}

		/// <summary>
		/// COUNT_DO is 3, so 12 flags come from ceil(12 / 16) = 1 register at 320. Flag i is bit i
		/// % 8 of byte i / 8, so flags 8–11 come from the second byte.
		/// </summary>
		public override bool[] GetPO()
		{
			int count = 4 * COUNT_DO;
			bool[] result = new bool[count];
			int addr = 320;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addr, (int)Math.Ceiling(count / 16.0));
			if (receivedData == null)
			{
				return null;
			}
			receivedData = Modbus.Utility.Convert.GetByteModbus(receivedData);
			for (int i = 0; i < count; i++)
			{
				int byteIndex = i / 8;
				result[i] = ((receivedData[byteIndex] & (1 << i % 8)) > 0);
			}
			return result;
		}

		/// <summary>
		/// Uses one request per id because the fast-settings ids are read individually.
		/// </summary>
		public override int[] GetFastSettings()
		{
			return GetUstsConsReadEachAddr(IrisNinjaUst.FastSettings);
		}

		/// <summary>
		/// Reads each fast setting through the given port and slave address, one request per id.
		/// </summary>
		public override int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
		{
			IrisNinjaIdUst[] fastSettings = IrisNinjaUst.FastSettings;
			int[] result = new int[fastSettings.Length];
			for (int i = 0; i < fastSettings.Length; i++)
			{
				result[i] = (int)GetUstObj(ref serialPort, addrMb, (int)fastSettings[i]);
			}
			return result;
		}

		/// <summary>
		/// Requests oscillogram records in batches of at most 10, starting at idxBaseOscil.
		/// Example: count 23 gives batches of 10, 10 and 3. Any reply shorter than one 21-byte
		/// record ends the call with null.
		/// </summary>
		public override List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, List<string> DiNameList = null)
		{
			List<OscillInfomations> list = new List<OscillInfomations>();
			ushort funcNum = (ushort)mbuf65_SubfunctionCode.MBUF65_SC_GET_OSCILLOGRAM_INFO;
			ushort numOscill = 0;
			while (count > numOscill)
			{
				ushort idx = (ushort)(idxBaseOscil + numOscill);
				// Takes the remaining count when fewer than 10 records are left, and 10 otherwise.
				ushort oscCount = (count - numOscill) / 10 == 0 ? ((ushort)(count - numOscill)) : ((ushort)10);
				byte[] idxBytes = Modbus.Utility.Convert.GetByte(idx);
				byte[] countBytes = Modbus.Utility.Convert.GetByte(oscCount);
				byte[] data = new byte[4]
				{
					idxBytes[0],
					idxBytes[1],
					countBytes[0],
					countBytes[1]
				};
				byte[] receivedData = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, funcNum, data.Length, data);
				if (receivedData == null || receivedData.Length < 21)
				{
					return null;
				}
				try
				{
					// Each record is 21 bytes. numOscill counts parsed records, so the loop repeats
					// until count records have arrived. A bad record makes the whole list null.
					for (int i = 0; i < receivedData.Length / 21; i++)
					{
						numOscill++;
						list.Add(new OscillInfomations(receivedData, i * 21, TypeDeviceIris.TDI_NINJA));
					}
				}
				catch (Exception)
				{
					return null;
				}
			}
			return list;
		}

		/// <summary>
		/// Reads one register at 546; -1 marks a failed read.
		/// </summary>
		public override int GetFirmWareSlot()
		{
			ushort startAddress = 546;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (receivedData == null)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(receivedData, 0);
		}

		/// <summary>
		/// Builds enough registers to hold bit numDo and sets or clears that bit. Example: numDo 17
		/// gives ceil(18 / 16) = 2 registers, and bit 1 of data[1] is set. The array starts zeroed,
		/// so all other bits are sent as 0.
		/// </summary>
		public override void SetDo(int numDo, bool val)
		{
			int addrMb = 305;
			double regCount = Math.Ceiling((numDo + 1) / 16.0);
			ushort[] data = new ushort[(int)((regCount == 0.0) ? 1.0 : regCount)];
			if (val)
			{
				data[numDo / 16] |= (ushort)(1 << numDo % 16);
			}
			else
			{
				data[numDo / 16] = (ushort)(data[numDo / 16] & ~(1 << numDo % 16));
			}
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addrMb, data.Length, data);
		}

		/// <summary>
		/// Writes a one-hot mask for numDo to register 306; when val is false it then also calls
		/// SetDo with true for the same output.
		/// </summary>
		public override void SetDoExt(int numDo, bool val)
		{
			int addrMb = 306;
			ushort[] data = new ushort[1]
			{
				(ushort)(1 << numDo)
			};
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)addrMb, data.Length, data);
			if (!val)
			{
				SetDo(numDo, true);
			}
		}

		/// <summary>
		/// Reads register 1334; a failed or empty read returns 0 rather than -1.
		/// </summary>
		public override int GetTypeRukzak()
		{
			ushort startAddress = 1334;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (receivedData == null || receivedData.Length == 0)
			{
				return 0;
			}
			return Modbus.Utility.Convert.GetWord(receivedData, 0);
		}

		/// <summary>
		/// Reads register 594 rather than 1334 and passes the value back through rukzType; false
		/// means the read failed and rukzType is left unchanged.
		/// </summary>
		public override bool GetTypeRukzakAuto(ref int rukzType)
		{
			ushort startAddress = 594;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (receivedData == null || receivedData.Length == 0)
			{
				return false;
			}
			rukzType = Modbus.Utility.Convert.GetWord(receivedData, 0);
			return true;
		}

		public override bool SetTypeRukzak(int value)
		{
			ushort startAddress = 1334;
			ushort[] data = new ushort[1]
			{
				(ushort)value
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, startAddress, 1, data) != null;
		}

		/// <summary>
		/// Registers 1328–1333 hold three pairs: the bind word at 1328 + 2*idx and the setting word
		/// at 1329 + 2*idx, matching the single-register getters and setters below.
		/// </summary>
		public override int[] GetAosBpSettings()
		{
			int[] result = new int[6];
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 1328, 6);
			if (receivedData == null)
			{
				return null;
			}
			for (int i = 0; i < receivedData.Length / 2; i++)
			{
				result[i] = Modbus.Utility.Convert.GetWord(receivedData, i * 2);
			}
			return result;
		}

		/// <summary>
		/// Example: idx 2 reads register 1332.
		/// </summary>
		public override int GetAosTypeBind(int idx)
		{
			ushort startAddress = (ushort)(1328 + idx * 2);
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (receivedData == null || receivedData.Length == 0)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(receivedData, 0);
		}

		/// <summary>
		/// Example: idx 2 reads register 1333.
		/// </summary>
		public override int GetAosTypeSetting(int idx)
		{
			ushort startAddress = (ushort)(1329 + idx * 2);
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (receivedData == null || receivedData.Length == 0)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(receivedData, 0);
		}

		/// <summary>
		/// Writes the bind word at 1328 + 2*idx with the write-multiple function and a single
		/// register.
		/// </summary>
		public override bool SetAosTypeBind(int idx, int value)
		{
			ushort startAddress = (ushort)(1328 + idx * 2);
			ushort[] data = new ushort[1]
			{
				(ushort)value
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, startAddress, 1, data) != null;
		}

		/// <summary>
		/// Writes the setting word at 1329 + 2*idx with the write-multiple function and a single
		/// register.
		/// </summary>
		public override bool SetAosTypeSetting(int idx, int value)
		{
			ushort startAddress = (ushort)(1329 + idx * 2);
			ushort[] data = new ushort[1]
			{
				(ushort)value
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, startAddress, 1, data) != null;
		}

		/// <summary>
		/// Reads three registers from 307 and returns each as an int.
		/// </summary>
		public override int[] GetAosValues()
		{
			int[] result = new int[3];
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 307, 3);
			if (receivedData == null)
			{
				return null;
			}
			for (int i = 0; i < receivedData.Length / 2; i++)
			{
				result[i] = Modbus.Utility.Convert.GetWord(receivedData, i * 2);
			}
			return result;
		}

		public override int GetDurationOsc()
		{
			ushort startAddress = 592;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 2);
			// -1 marks a failed read.
			if (receivedData == null)
			{
				return -1;
			}
			// The two registers are combined into one 32-bit value.
			return Modbus.Utility.Convert.GetDWord(receivedData, 0);
		}

		/// <summary>
		/// Writes command value 11 to register 1; success only means a reply arrived.
		/// </summary>
		public override bool ApplyUsts()
		{
			ushort[] value = new ushort[1]
			{
				11
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value) != null;
		}

		/// <summary>
		/// Writes command value 12 to register 1; success only means a reply arrived.
		/// </summary>
		public override bool ApplyEthernetSettings()
		{
			ushort[] value = new ushort[1]
			{
				12
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value) != null;
		}

		/// <summary>
		/// Reads register 544 and returns only its second reply byte.
		/// </summary>
		public override int GetResUpdateEsp32()
		{
			int addrMb = 544;
			byte[] receivedData = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)addrMb, 1);
			if (receivedData == null)
			{
				return -1;
			}
			return receivedData[1];
		}

		/// <summary>
		/// Channels 4–7 are read with the same indices as 0–3. Example: i 5 reads channel data 1.
		/// </summary>
		public override AdcChanelsData[] GetAdcChanelsData()
		{
			AdcChanelsData[] result = new AdcChanelsData[COUNT_ADC];
			for (int i = 0; i < COUNT_ADC; i++)
			{
				int numAdcDev = i;
				if (i >= 4)
				{
					numAdcDev -= 4;
				}
				result[i] = new AdcChanelsData();
				result[i] = GetAdcChanelData(numAdcDev);
			}
			return result;
		}

		/// <summary>
		/// Setting indices 4–7 are shifted by 4. Example: i 5 reads setting 9, so indices 4–7 are
		/// never used.
		/// </summary>
		public override AdcChanelsSettings[] GetAdcChanelsSettings()
		{
			AdcChanelsSettings[] result = new AdcChanelsSettings[COUNT_ADC];
			for (int i = 0; i < COUNT_ADC; i++)
			{
				int numAdcSets = i;
				if (i >= 4)
				{
					numAdcSets += 4;
				}
				result[i] = new AdcChanelsSettings(20);
				result[i] = GetAdcChanelSetting(numAdcSets);
			}
			return result;
		}

		/// <summary>
		/// Writes command value 5 to register 1 and returns true without checking the reply.
		/// </summary>
		public override bool UpdatePOEsp()
		{
			ushort[] value = new ushort[1]
			{
				5
			};
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value);
			return true;
		}

		/// <summary>
		/// Reads 15 registers from 2320 and returns null when fewer than 30 bytes arrive. The
		/// fields are taken at fixed byte offsets, so this layout must match the device's register
		/// order.
		/// </summary>
		public override MMBaseDevice.EthBpInfo GetEthDiag()
		{
			ushort startQueryAddr = 2320;
			int wordsCount = 15;
			byte[] buffer = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startQueryAddr, wordsCount);
			if (buffer == null || buffer.Length < wordsCount * 2)
			{
				return null;
			}
			MMBaseDevice.EthBpInfo ethBpInfo = new MMBaseDevice.EthBpInfo();
			int reg = Modbus.Utility.Convert.GetWord(buffer, 0);
			// The version word packs 5, 5 and 6 bits. Example: 0x0843 gives 1, 1 and 3.
			ethBpInfo.Version[0] = (reg & 0xF800) >> 11;
			ethBpInfo.Version[1] = (reg & 0x7C0) >> 6;
			ethBpInfo.Version[2] = (reg & 0x3F);
			ethBpInfo.VersionRev = Modbus.Utility.Convert.GetWord(buffer, 2);
			ethBpInfo.Slot = Modbus.Utility.Convert.GetWord(buffer, 4);
			ethBpInfo.DiagWord = Modbus.Utility.Convert.GetWord(buffer, 6);
			ethBpInfo.isLinkUp[0] = (Modbus.Utility.Convert.GetWord(buffer, 8) != 0);
			// The MAC is built from three words, lowest first; the IP, mask and gateway below are
			// built from two words each, lowest first.
			uint macLow = Modbus.Utility.Convert.GetWordInv(buffer, 10);
			uint macMid = Modbus.Utility.Convert.GetWordInv(buffer, 12);
			uint macHigh = Modbus.Utility.Convert.GetWordInv(buffer, 14);
			ethBpInfo.mac[0] = (ulong)(macLow | (macMid << 16) | ((long)macHigh << 32));
			int ipLow = (int)Modbus.Utility.Convert.GetWordInv(buffer, 16);
			int ipHigh = (int)Modbus.Utility.Convert.GetWordInv(buffer, 18);
			ethBpInfo.ip[0] = (ipLow | (ipHigh << 16));
			int maskLow = (int)Modbus.Utility.Convert.GetWordInv(buffer, 20);
			int maskHigh = (int)Modbus.Utility.Convert.GetWordInv(buffer, 22);
			ethBpInfo.mask[0] = (maskLow | (maskHigh << 16));
			int gwLow = (int)Modbus.Utility.Convert.GetWordInv(buffer, 24);
			int gwHigh = (int)Modbus.Utility.Convert.GetWordInv(buffer, 26);
			ethBpInfo.gw[0] = (gwLow | (gwHigh << 16));
			ethBpInfo.SerialNum = Modbus.Utility.Convert.GetWord(buffer, 28);
			return ethBpInfo;
		}
	}
}
