using IrisTransport;
using Modbus.ModbusClient.MemoryMapDevice;
using System;
using System.Collections.Generic;

namespace Modbus.MemoryMap.MemoryMapDevice
{
	using Modbus = global::Modbus;
	public class MMIrisNinja : MMIris
	{
		private const int MAX_BP_AOS_COUNT = 3;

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
			idDevice_ = 28u;
			BASE_ADDR_AOS_ADC = 1536;
			BASE_ADDR_AOS_SECONDARY = 1536;
		}

		/// <summary>
		/// Sends one request per setting. For a boxed int or uint, GetHashCode gives the value
		/// itself as an int, so a failed read shows up as -1.
		/// </summary>
		public override int[] GetUstsConsReadEachAddr(object objIdUst)
		{
			IrisNinjaIdUst[] array = (IrisNinjaIdUst[])objIdUst;
			int[] array2 = new int[array.Length];
			for (int i = 0; i < array.Length; i++)
			{
				int hashCode = GetUstObj((int)array[i]).GetHashCode();
				array2[i] = hashCode;
			}
			return array2;
		}

		public override bool DeleteAllOscill()
		{
			ushort[] value = new ushort[1]
			{
				6
			};
			// Writes command 6 to register 1 with a 10000 timeout. The result is true whatever the
			// reply.
			modbusTransport.SendRequest2(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value, 10000, 1);
			return true;
		}

		public override int[] GetSettings()
		{
			// The result is indexed by setting id, so every id in the buffers must be below 225.
			int[] array = new int[225];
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
						array[(int)IrisNinjaUst.ListBuffersUsts[i].settings[j]] = usts_Regs[j];
					}
				}
			}
			return array;
		}

		public override bool SetSettings(int[] data, bool isAccessSettings = true, MMBaseDevice.ACCESS_LEVEL acl = MMBaseDevice.ACCESS_LEVEL.ACL_1_WRITE)
		{
			bool result = true;
			for (int i = 0; i < IrisNinjaUst.ListBuffersUsts.Count; i++)
			{
				// Only buffers whose access level is at or below acl are written. A failed buffer
				// does not stop the rest, but it makes the result false.
				if (IrisNinjaUst.ListBuffersUsts[i].acl <= (int)acl && !SetListSettings(IrisNinjaUst.ListBuffersUsts[i].settings, data))
				{
					result = false;
				}
			}
			return result;
		}

		/// <summary>
		/// Reads the whole list with one request starting at the first entry's address, so the
		/// entries must sit in adjacent registers. Each entry takes one register, and 4-byte
		/// entries take one more. For example, three entries with one of them 4 bytes read 4
		/// registers. An empty array throws.
		/// </summary>
		public override int[] GetUstsCons(object objIdUst)
		{
			IrisNinjaIdUst[] array = (IrisNinjaIdUst[])objIdUst;
			int[] array2 = new int[array.Length];
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(array[0]);
			SettingsNew[] settings = IrisNinjaUst.GetSettings();
			int num = array.Length;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] != IrisNinjaIdUst.NINJA_ID_SET_dummy && settings[(int)array[i]] != null && settings[(int)array[i]].byteSize == 4)
				{
					num++;
				}
			}
			byte[] array3 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, addrSetting, num);
			if (array3 == null)
			{
				return null;
			}
			int num2 = 0;
			for (int j = 0; j < array.Length; j++)
			{
				// Dummy and unknown entries still take one register in the reply, which keeps
				// later entries aligned, and their result stays 0.
				if (array[j] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)array[j]] == null)
				{
					num2++;
					continue;
				}
				if (settings[(int)array[j]].byteSize == 4)
				{
					array2[j] = Modbus.Utility.Convert.GetDWord(array3, num2 * 2);
					num2 += 2;
					continue;
				}
				array2[j] = Modbus.Utility.Convert.GetWord(array3[num2 * 2], array3[num2 * 2 + 1]);
				num2++;
			}
			return array2;
		}

		/// <summary>
		/// Reads settings in runs of adjacent registers and sends one request per run. A new
		/// request is sent whenever the next setting's address is not the previous address plus
		/// half the previous byte size.
		/// </summary>
		public override int[] GetUstsAnyAddr(object objIdUst)
		{
			IrisNinjaIdUst[] array = (IrisNinjaIdUst[])objIdUst;
			int[] array2 = new int[array.Length];
			SettingsNew[] settings = IrisNinjaUst.GetSettings();
			int num = 0;
			int num2 = 0;
			ushort num3 = IrisNinjaUst.GetAddrSetting(array[0]);
			uint num4 = 0u;
			for (int i = 0; i < array.Length; i++)
			{
				if (array[i] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)array[i]] == null)
				{
					// A dummy or unknown entry moves the expected address on by the width of the
					// setting before it, and the run's register count grows by the same width.
					num3 += (ushort)(num4 / 2);
					num += (int)(num4 / 2);
					continue;
				}
				ushort addrSetting = IrisNinjaUst.GetAddrSetting(array[i]);
				uint byteSize = settings[(int)array[i]].byteSize;
				// Worked case: the previous setting is at 100 with byteSize 4, so the run
				// continues only if this one sits at 102. Otherwise the run collected so far is
				// read before this one starts a new run.
				if (addrSetting != num3 + num4 / 2)
				{
					byte[] array3 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, IrisNinjaUst.GetAddrSetting(array[num2]), num);
					if (array3 == null)
					{
						return null;
					}
					int num5 = 0;
					uint width = 0u;
					for (int j = num2; j < i; j++)
					{
						if (array[j] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)array[j]] == null)
						{
							// Skipped entries move the buffer position by the width of the entry
							// before them, as they moved the expected address.
							num5 += (int)(width / 2);
							continue;
						}
						width = settings[(int)array[j]].byteSize;
						if (settings[(int)array[j]].byteSize == 4)
						{
							array2[j] = Modbus.Utility.Convert.GetDWord(array3, num5 * 2);
							num5 += 2;
						}
						else
						{
							array2[j] = Modbus.Utility.Convert.GetWord(array3[num5 * 2], array3[num5 * 2 + 1]);
							num5++;
						}
					}
					// The entry that broke the run becomes the first entry of the next run.
					num2 = i;
					num = 0;
				}
				num3 = addrSetting;
				num4 = byteSize;
				num += (int)byteSize / 2;
			}
			// The last run is still pending after the loop and is read here.
			byte[] array4 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, IrisNinjaUst.GetAddrSetting(array[num2]), num);
			if (array4 == null)
			{
				return null;
			}
			int num6 = 0;
			uint width2 = 0u;
			for (int k = num2; k < array.Length; k++)
			{
				if (array[k] == IrisNinjaIdUst.NINJA_ID_SET_dummy || settings[(int)array[k]] == null)
				{
					num6 += (int)(width2 / 2);
					continue;
				}
				width2 = settings[(int)array[k]].byteSize;
				if (settings[(int)array[k]].byteSize == 4)
				{
					array2[k] = Modbus.Utility.Convert.GetDWord(array4, num6 * 2);
					num6 += 2;
				}
				else
				{
					array2[k] = Modbus.Utility.Convert.GetWord(array4[num6 * 2], array4[num6 * 2 + 1]);
					num6++;
				}
			}
			return array2;
		}

		public override object GetUstObj(int idUst)
		{
			uint num = 0u;
			SettingsNew setting = IrisNinjaUst.GetSetting(idUst);
			// Reads byteSize/2 registers. The result is -1 if the request fails and 0 if the size
			// is neither 2 nor 4.
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, setting.AddrMb, (int)setting.byteSize / 2);
			if (array == null)
			{
				return -1;
			}
			if (setting.byteSize == 4)
			{
				return Modbus.Utility.Convert.GetDWord(array, 0);
			}
			if (setting.byteSize == 2)
			{
				return Modbus.Utility.Convert.GetWord(array, 0);
			}
			return num;
		}

		public object GetUstObj(ref ITransport serialPort, uint addrMb, int idUst)
		{
			uint num = 0u;
			SettingsNew setting = IrisNinjaUst.GetSetting(idUst);
			// Same read as above, but through the given port and device address.
			byte[] array = modbusTransport.SendRequestToPort(ref serialPort, addrMb, MB_Functions.MB_READ_HOLDING_REGISTERS, setting.AddrMb, (int)setting.byteSize / 2);
			if (array == null)
			{
				return -1;
			}
			if (setting.byteSize == 4)
			{
				return Modbus.Utility.Convert.GetDWord(array, 0);
			}
			if (setting.byteSize == 2)
			{
				return (int)Modbus.Utility.Convert.GetWord(array, 0);
			}
			return num;
		}

		public override bool SetUst(int idUstt, int val)
		{
			IrisNinjaIdUst idUst = (IrisNinjaIdUst)idUstt;
			ushort[] value = Modbus.Utility.Convert.GetDWord(val);
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(idUst);
			int num = (int)IrisNinjaUst.GetSetting(idUstt).byteSize / 2;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, num, value);
			// A reply starting FF FF 80 is taken as a refusal by the device. Any other non-null
			// reply counts as success.
			if (array != null && array.Length >= 3 && array[0] == byte.MaxValue && array[1] == byte.MaxValue && array[2] == 128)
			{
				return false;
			}
			return array != null;
		}

		public override bool SetBluetothName(string val)
		{
			byte[] array = new byte[12];
			// The name is encoded with the system default code page and cut to 12 bytes; the unused
			// bytes stay 0.
			byte[] nameBytes = System.Text.Encoding.Default.GetBytes(val);
			Array.Copy(nameBytes, array, Math.Min(array.Length, nameBytes.Length));
			// The bytes of each pair are passed in swapped order to build the six name registers.
			ushort[] value = new ushort[6]
			{
				Modbus.Utility.Convert.GetWord(array[1], array[0]),
				Modbus.Utility.Convert.GetWord(array[3], array[2]),
				Modbus.Utility.Convert.GetWord(array[5], array[4]),
				Modbus.Utility.Convert.GetWord(array[7], array[6]),
				Modbus.Utility.Convert.GetWord(array[9], array[8]),
				Modbus.Utility.Convert.GetWord(array[11], array[10])
			};
			ushort addrSetting = IrisNinjaUst.GetAddrSetting(IrisNinjaIdUst.NINJA_ID_SET_btname0);
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, value.Length, value);
			if (array2 != null && array2.Length >= 3 && array2[0] == byte.MaxValue && array2[1] == byte.MaxValue && array2[2] == 128)
			{
				return false;
			}
			return array2 != null;
		}

		/// <summary>
		/// Builds the whole buffer as one block write starting at the first id's address. Dummy or
		/// unknown ids are written as 0 so that later values keep their register positions. Any
		/// exception, such as data being shorter than an id, gives false.
		/// </summary>
		private bool SetListSettings(IrisNinjaIdUst[] idUsts, int[] data)
		{
			bool result = true;
			try
			{
				List<ushort> list = new List<ushort>();
				int num = 0;
				for (int i = 0; i < idUsts.Length; i++)
				{
					if (idUsts[i] != IrisNinjaIdUst.NINJA_ID_SET_dummy && IrisNinjaUst.GetSetting(idUsts[i]) != null)
					{
						if (IrisNinjaUst.GetSetting(idUsts[i]).byteSize == 4)
						{
							ushort[] words = Modbus.Utility.Convert.GetWords(data[(int)idUsts[i]]);
							list.Add(words[0]);
							num++;
							list.Add(words[1]);
							num++;
						}
						else
						{
							list.Add((ushort)data[(int)idUsts[i]]);
							num++;
						}
					}
					else
					{
						list.Add(0);
						num++;
					}
				}
				ushort addrSetting = IrisNinjaUst.GetAddrSetting(idUsts[0]);
				if (modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, addrSetting, num, list.ToArray()) == null)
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

		public override float[] GetAOSSecondary()
		{
			int num = BASE_ADDR_AOS_SECONDARY;
			float[] array = new float[13];
			// Reads 26 registers, which is 13 floats of 4 bytes each.
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)num, 26);
			if (array2 == null)
			{
				return null;
			}
			for (int i = 0; i < 13; i++)
			{
				array[i] = Modbus.Utility.Convert.GetFloat(array2, i * 4);
			}
			return array;
		}

		public override bool[] GetPOOsc()
		{
			bool[] array = new bool[4];
			int num = 321;
			// 4 bits fit in one register at 321.
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)num, (int)Math.Ceiling(4 / 16.0));
			if (array2 == null)
			{
				return null;
			}
			// Byte order is rearranged before bit i is taken from byte i/8, bit i%8.
			array2 = Modbus.Utility.Convert.GetByteModbus(array2);
			for (int i = 0; i < 4; i++)
			{
				int num2 = i / 8;
				array[i] = ((array2[num2] & (1 << i % 8)) > 0);
			}
			return array;
		}

		public override bool[] GetPO()
		{
			// 4 bits per output gives 12 bits, and ceil(12/16) = 1 register at 320.
			int num = 4 * COUNT_DO;
			bool[] array = new bool[num];
			int num2 = 320;
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)num2, (int)Math.Ceiling((double)num / 16.0));
			if (array2 == null)
			{
				return null;
			}
			array2 = Modbus.Utility.Convert.GetByteModbus(array2);
			for (int i = 0; i < num; i++)
			{
				int num3 = i / 8;
				array[i] = ((array2[num3] & (1 << i % 8)) > 0);
			}
			return array;
		}

		public override int[] GetFastSettings()
		{
			return GetUstsConsReadEachAddr(IrisNinjaUst.FastSettings);
		}

		public override int[] GetFastSettings(ref ITransport serialPort, uint addrMb)
		{
			IrisNinjaIdUst[] fastSettings = IrisNinjaUst.FastSettings;
			int[] array = new int[fastSettings.Length];
			for (int i = 0; i < fastSettings.Length; i++)
			{
				object obj = GetUstObj(ref serialPort, addrMb, (int)fastSettings[i]);
				array[i] = (int)obj;
			}
			return array;
		}

		public override List<OscillInfomations> GetOscillsList(ushort count, ushort idxBaseOscil, bool isNewVer = false, List<string> DiNameList = null)
		{
			List<OscillInfomations> list = new List<OscillInfomations>();
			ushort funcNum = 22;
			ushort num = 0;
			while (count > num)
			{
				ushort num2 = (ushort)(idxBaseOscil + num);
				ushort num3 = (count - num) / 10 == 0 ? ((ushort)(count - num)) : ((ushort)10);
				byte[] value = Modbus.Utility.Convert.GetByte(num2);
				byte[] value2 = Modbus.Utility.Convert.GetByte(num3);
				byte[] data = new byte[4]
				{
					value[0],
					value[1],
					value2[0],
					value2[1]
				};
				byte[] array = modbusTransport.SendRequest_fun65(MB_Functions.MB_USER_FUNCTION_65, funcNum, data.Length, data);
				if (array == null || array.Length < 21)
				{
					return null;
				}
				try
				{
					// Each record is 21 bytes. num counts parsed records, so the loop repeats
					// until count records have arrived. A bad record makes the whole list null.
					for (int i = 0; i < array.Length / 21; i++)
					{
						num++;
						list.Add(new OscillInfomations(array, i * 21, TypeDeviceIris.TDI_NINJA));
					}
				}
				catch (Exception)
				{
					return null;
				}
			}
			return list;
		}

		public override int GetFirmWareSlot()
		{
			ushort startAddress = 546;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (array == null)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(array, 0);
		}

		public override void SetDo(int numDo, bool val)
		{
			int num = 305;
			double num2 = Math.Ceiling((double)(numDo + 1) / 16.0);
			ushort[] array = new ushort[(int)((num2 == 0.0) ? 1.0 : num2)];
			if (val)
			{
				array[numDo / 16] |= (ushort)(1 << numDo % 16);
			}
			else
			{
				array[numDo / 16] = (ushort)(array[numDo / 16] & ~(1 << numDo % 16));
			}
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)num, array.Length, array);
		}

		/// <summary>
		/// Register 306 gets a one-hot mask for numDo, so numDo must be below 16 to fit the
		/// register. When val is false, SetDo is also called.
		/// </summary>
		public override void SetDoExt(int numDo, bool val)
		{
			int num = 306;
			ushort[] value = new ushort[1]
			{
				(ushort)(1 << numDo)
			};
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, (ushort)num, value.Length, value);
			if (!val)
			{
				SetDo(numDo, true);
			}
		}

		public override int GetTypeRukzak()
		{
			ushort startAddress = 1334;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (array == null || array.Length == 0)
			{
				return 0;
			}
			return Modbus.Utility.Convert.GetWord(array, 0);
		}

		public override bool GetTypeRukzakAuto(ref int rukzType)
		{
			ushort startAddress = 594;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (array == null || array.Length == 0)
			{
				return false;
			}
			rukzType = Modbus.Utility.Convert.GetWord(array, 0);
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

		public override int[] GetAosBpSettings()
		{
			// Reads 6 registers, which are MAX_BP_AOS_COUNT pairs of bind and setting values.
			int[] array = new int[6];
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 1328, 6);
			if (array2 == null)
			{
				return null;
			}
			for (int i = 0; i < array2.Length / 2; i++)
			{
				array[i] = Modbus.Utility.Convert.GetWord(array2, i * 2);
			}
			return array;
		}

		public override int GetAosTypeBind(int idx)
		{
			// Entries start at 1328 in pairs: bind is at the even offset and setting at the next
			// register. For example, idx 1 gives bind at 1330 and setting at 1331.
			ushort startAddress = (ushort)(1328 + idx * 2);
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (array == null || array.Length == 0)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(array, 0);
		}

		public override int GetAosTypeSetting(int idx)
		{
			ushort startAddress = (ushort)(1329 + idx * 2);
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 1);
			if (array == null || array.Length == 0)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetWord(array, 0);
		}

		public override bool SetAosTypeBind(int idx, int value)
		{
			ushort startAddress = (ushort)(1328 + idx * 2);
			ushort[] data = new ushort[1]
			{
				(ushort)value
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, startAddress, 1, data) != null;
		}

		public override bool SetAosTypeSetting(int idx, int value)
		{
			ushort startAddress = (ushort)(1329 + idx * 2);
			ushort[] data = new ushort[1]
			{
				(ushort)value
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_MULTIPLE_REGISTERS, startAddress, 1, data) != null;
		}

		public override int[] GetAosValues()
		{
			int[] array = new int[3];
			byte[] array2 = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, 307, 3);
			if (array2 == null)
			{
				return null;
			}
			for (int i = 0; i < array2.Length / 2; i++)
			{
				array[i] = Modbus.Utility.Convert.GetWord(array2, i * 2);
			}
			return array;
		}

		public override int GetDurationOsc()
		{
			ushort startAddress = 592;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, startAddress, 2);
			// -1 marks a failed read.
			if (array == null)
			{
				return -1;
			}
			return Modbus.Utility.Convert.GetDWord(array, 0);
		}

		public override bool ApplyUsts()
		{
			ushort[] value = new ushort[1]
			{
				11
			};
			// Writes command 11 to register 1. Success only means a reply came back.
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value) != null;
		}

		public override bool ApplyEthernetSettings()
		{
			ushort[] value = new ushort[1]
			{
				12
			};
			return modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value) != null;
		}

		public override int GetResUpdateEsp32()
		{
			int num = 544;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, (ushort)num, 1);
			if (array == null)
			{
				return -1;
			}
			// Only the second byte of register 544 is returned.
			return array[1];
		}

		public override AdcChanelsData[] GetAdcChanelsData()
		{
			AdcChanelsData[] array = new AdcChanelsData[COUNT_ADC];
			for (int i = 0; i < COUNT_ADC; i++)
			{
				int num = i;
				// Data channels 4 to 7 are read from device channels 0 to 3.
				if (i >= 4)
				{
					num -= 4;
				}
				// This object is replaced by the result of the next line.
				array[i] = new AdcChanelsData();
				array[i] = GetAdcChanelData(num);
			}
			return array;
		}

		public override AdcChanelsSettings[] GetAdcChanelsSettings()
		{
			AdcChanelsSettings[] array = new AdcChanelsSettings[COUNT_ADC];
			for (int i = 0; i < COUNT_ADC; i++)
			{
				int num = i;
				// Setting channels 4 to 7 are read from device channels 8 to 11.
				if (i >= 4)
				{
					num += 4;
				}
				array[i] = new AdcChanelsSettings(20);
				array[i] = GetAdcChanelSetting(num);
			}
			return array;
		}

		public override bool UpdatePOEsp()
		{
			ushort[] value = new ushort[1]
			{
				5
			};
			// Writes command 5 to register 1 and reports true without checking the reply.
			modbusTransport.SendRequest(MB_Functions.MB_WRITE_SINGLE_REGISTER, 1, value.Length, value);
			return true;
		}

		public override MMBaseDevice.EthBpInfo GetEthDiag()
		{
			ushort num = 2320;
			int num2 = 15;
			byte[] array = modbusTransport.SendRequest(MB_Functions.MB_READ_HOLDING_REGISTERS, num, num2);
			// Needs the full 15 registers (30 bytes). A shorter reply gives null.
			if (array == null || array.Length < num2 * 2)
			{
				return null;
			}
			MMBaseDevice.EthBpInfo ethBpInfo = new MMBaseDevice.EthBpInfo();
			int num3 = Modbus.Utility.Convert.GetWord(array, 0);
			// The version word packs 5, 5 and 6 bits. For example, 0x0843 gives 1.1.3.
			ethBpInfo.Version[0] = (num3 & 0xF800) >> 11;
			ethBpInfo.Version[1] = (num3 & 0x7C0) >> 6;
			ethBpInfo.Version[2] = (num3 & 0x3F);
			ethBpInfo.VersionRev = Modbus.Utility.Convert.GetWord(array, 2);
			ethBpInfo.Slot = Modbus.Utility.Convert.GetWord(array, 4);
			ethBpInfo.DiagWord = Modbus.Utility.Convert.GetWord(array, 6);
			ethBpInfo.isLinkUp[0] = (Modbus.Utility.Convert.GetWord(array, 8) != 0);
			uint wordInv = Modbus.Utility.Convert.GetWordInv(array, 10);
			uint wordInv2 = Modbus.Utility.Convert.GetWordInv(array, 12);
			uint wordInv3 = Modbus.Utility.Convert.GetWordInv(array, 14);
			// The MAC is built from three words with the lowest first, making 48 bits.
			ethBpInfo.mac[0] = (ulong)(wordInv | (wordInv2 << 16) | ((long)wordInv3 << 32));
			int wordInv4 = (int)Modbus.Utility.Convert.GetWordInv(array, 16);
			int wordInv5 = (int)Modbus.Utility.Convert.GetWordInv(array, 18);
			// The address words are combined with the low word first. Mask and gateway follow the
			// same layout.
			ethBpInfo.ip[0] = (wordInv4 | (wordInv5 << 16));
			int wordInv6 = (int)Modbus.Utility.Convert.GetWordInv(array, 20);
			int wordInv7 = (int)Modbus.Utility.Convert.GetWordInv(array, 22);
			ethBpInfo.mask[0] = (wordInv6 | (wordInv7 << 16));
			int wordInv8 = (int)Modbus.Utility.Convert.GetWordInv(array, 24);
			int wordInv9 = (int)Modbus.Utility.Convert.GetWordInv(array, 26);
			ethBpInfo.gw[0] = (wordInv8 | (wordInv9 << 16));
			ethBpInfo.SerialNum = Modbus.Utility.Convert.GetWord(array, 28);
			return ethBpInfo;
		}
	}
}
