/*
 * Builds a lookup table from setting identifiers to Settings records, and lists identifiers in
 * named groups. Each record holds a Modbus register address and four more numbers. The static
 * constructor fills a 171-slot array indexed by each identifier's enum value; the GetSetting,
 * GetSettings and GetAddrSetting methods only read that array. Each group lists its identifiers in
 * rising address order. The hex numbers in most group names line up with the first entry's
 * address, for example 0x0300 is 768. Slots the constructor never assigns stay null, and lookups
 * pass that null on, or map it to address 0.
 */
namespace Modbus.MemoryMap.MemoryMapDevice
{
	public static class IvaUst
	{
		/// <summary>
		/// Set in the static constructor, not by an initializer. It mixes identifiers from several
		/// groups, at addresses 783, 785, 787, 788, 790, 976, 978 and 980, so they do not form one
		/// contiguous run. U1n appears in no group below.
		/// </summary>
		public static IvaIdUst[] FastSettings ;

		/// <summary>
		/// 0x0300 is 768 and 0x030E is 782, the addresses of SYS_RS485 and tt. IVA_ID_SET_dummy
		/// gets no table entry, so address 771 is skipped, GetSetting returns null for it and
		/// GetAddrSetting returns 0.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0300_0x030E =
		{
			IvaIdUst.IVA_ID_SET_SYS_RS485,
			IvaIdUst.IVA_ID_SET_SYS_COLOR,
			IvaIdUst.IVA_ID_SET_SYS_OSC,
			IvaIdUst.IVA_ID_SET_dummy,
			IvaIdUst.IVA_ID_SET_SYS_time_2,
			IvaIdUst.IVA_ID_SET_SYS_time_lpress,
			IvaIdUst.IVA_ID_SET_SYS_time_dbl,
			IvaIdUst.IVA_ID_SET_SYS_time_dbl2,
			IvaIdUst.IVA_ID_SET_SYS_time_dvr,
			IvaIdUst.IVA_ID_SET_SYS_time_r1,
			IvaIdUst.IVA_ID_SET_SYS_time_r2,
			IvaIdUst.IVA_ID_SET_SYS_DGs,
			IvaIdUst.IVA_ID_SET_SYS_DGt,
			IvaIdUst.IVA_ID_SET_tn,
			IvaIdUst.IVA_ID_SET_tt,
		};
		/// <summary>
		/// 0x0311 is 785 and 0x0328 is 808. This array and the next two split that span into three
		/// runs: 785–792 here, 793–795 next, then 797–808. No entry uses 796.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0311_0x0328 =
		{
			IvaIdUst.IVA_ID_SET_U2n,
			IvaIdUst.IVA_ID_SET_U2nd,
			IvaIdUst.IVA_ID_SET_I1n,
			IvaIdUst.IVA_ID_SET_I2n,
			IvaIdUst.IVA_ID_SET_pwd,
			IvaIdUst.IVA_ID_SET_md,
			IvaIdUst.IVA_ID_SET_dP,
			IvaIdUst.IVA_ID_SET_f,
		};
		/// <summary>
		/// Addresses 793, 794 and 795, directly after f at 792.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0311_0x03281 =
		{
			IvaIdUst.IVA_ID_SET_m,
			IvaIdUst.IVA_ID_SET_k,
			IvaIdUst.IVA_ID_SET_auto,
		};
		/// <summary>
		/// Addresses 797 through 808, ending at tn_type, whose address 808 is 0x0328.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0311_0x03282 =
		{
			IvaIdUst.IVA_ID_SET_OSCt_a,
			IvaIdUst.IVA_ID_SET_OSCt,
			IvaIdUst.IVA_ID_SET_DSP,
			IvaIdUst.IVA_ID_SET_zero,
			IvaIdUst.IVA_ID_SET_update,
			IvaIdUst.IVA_ID_SET_hyst,
			IvaIdUst.IVA_ID_SET_bright,
			IvaIdUst.IVA_ID_SET_tau,
			IvaIdUst.IVA_ID_SET_OSCd,
			IvaIdUst.IVA_ID_SET_OSCch,
			IvaIdUst.IVA_ID_SET_Iinv,
			IvaIdUst.IVA_ID_SET_tn_type,
		};
		/// <summary>
		/// Addresses 816–820, since 0x0330 is 816. Nothing is assigned at 821 or 822, and the run
		/// resumes at 823 in the next array.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0330_0x0338 =
		{
			IvaIdUst.IVA_ID_SET_d_m,
			IvaIdUst.IVA_ID_SET_d_c,
			IvaIdUst.IVA_ID_SET_d_ic1,
			IvaIdUst.IVA_ID_SET_d_ic2,
			IvaIdUst.IVA_ID_SET_d_ic3,
		};
		/// <summary>
		/// Addresses 823 and 824; 824 is 0x0338, the upper hex in the name.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0330_0x03381 =
		{
			IvaIdUst.IVA_ID_SET_i_stp1,
			IvaIdUst.IVA_ID_SET_i_stp2,
		};
		/// <summary>
		/// 0x033C is 828 and 0x0344 is 836. The nine entries fill 828–836 with no gaps.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x033C_0x0344 =
		{
			IvaIdUst.IVA_ID_SET_u_stp1,
			IvaIdUst.IVA_ID_SET_u_stp2,
			IvaIdUst.IVA_ID_SET_u_stp3,
			IvaIdUst.IVA_ID_SET_u_stp4,
			IvaIdUst.IVA_ID_SET_d_uc1,
			IvaIdUst.IVA_ID_SET_d_uc2,
			IvaIdUst.IVA_ID_SET_d_uc3,
			IvaIdUst.IVA_ID_SET_d_uc4,
			IvaIdUst.IVA_ID_SET_d_uc5,
		};
		/// <summary>
		/// The sixteen entries run one apart from 837 (0x0345) to 852 (db_cosFi). db_power has a
		/// table entry at 853 but is not in this list.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0345_0x034D =
		{
			IvaIdUst.IVA_ID_SET_prot_60870_5_101,
			IvaIdUst.IVA_ID_SET_chAd,
			IvaIdUst.IVA_ID_SET_asduAd,
			IvaIdUst.IVA_ID_SET_chL,
			IvaIdUst.IVA_ID_SET_asduL,
			IvaIdUst.IVA_ID_SET_cotL,
			IvaIdUst.IVA_ID_SET_ioaL,
			IvaIdUst.IVA_ID_SET_acceptTimeout,
			IvaIdUst.IVA_ID_SET_repeatTimeout,
			IvaIdUst.IVA_ID_SET_useSingleCharACK,
			IvaIdUst.IVA_ID_SET_linkTimeout,
			IvaIdUst.IVA_ID_SET_useSpontaneous,
			IvaIdUst.IVA_ID_SET_db_i, IvaIdUst.IVA_ID_SET_db_u, IvaIdUst.IVA_ID_SET_db_f, IvaIdUst.IVA_ID_SET_db_cosFi
		};
		/// <summary>
		/// Addresses 855, 856 and 857; 0x0357 is 855.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0357_ =
		{
			IvaIdUst.IVA_ID_SET_101_AOS_type,
			IvaIdUst.IVA_ID_SET_101_backgroundPeriodSec,
			IvaIdUst.IVA_ID_SET_101_timesyncPeriodMin
		};
		/// <summary>
		/// Eight entries at 864 (0x0360) through 871, one address apart.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0360_0x0366 =
		{
			IvaIdUst.IVA_ID_SET_DOlogic,
			IvaIdUst.IVA_ID_SET_DOttype,
			IvaIdUst.IVA_ID_SET_DOrtype,
			IvaIdUst.IVA_ID_SET_DOinv,
			IvaIdUst.IVA_ID_SET_DOttime,
			IvaIdUst.IVA_ID_SET_DOrtime,
			IvaIdUst.IVA_ID_SET_DIl,
			IvaIdUst.IVA_ID_SET_DO_Upr,
		};
		/// <summary>
		/// 0x0370 is 880 and 0x037F is 895. The sixteen entries fill that span exactly. The
		/// PO_OSCmat and PO_DOmat entries at 896–902 belong to no group.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0370_0x037F =
		{
			IvaIdUst.IVA_ID_SET_Imax,
			IvaIdUst.IVA_ID_SET_3I0max,
			IvaIdUst.IVA_ID_SET_Imin,
			IvaIdUst.IVA_ID_SET_Iu,
			IvaIdUst.IVA_ID_SET_Iuh,
			IvaIdUst.IVA_ID_SET_Umax,
			IvaIdUst.IVA_ID_SET_Umin,
			IvaIdUst.IVA_ID_SET_Uu,
			IvaIdUst.IVA_ID_SET_Uuh,
			IvaIdUst.IVA_ID_SET_Ulmax,
			IvaIdUst.IVA_ID_SET_3U0max,
			IvaIdUst.IVA_ID_SET_Ulmin,
			IvaIdUst.IVA_ID_SET_Ulu,
			IvaIdUst.IVA_ID_SET_Uluh,
			IvaIdUst.IVA_ID_SET_SYS_Iconstmax,
			IvaIdUst.IVA_ID_SET_SYS_Uconstmax
		};
		/// <summary>
		/// Addresses 912 (0x0390) through 925 (0x039D). The order matches the first fourteen
		/// entries of the 880 group; Iconstmax and Uconstmax have no counterpart here.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x0390_0x039D =
		{
			IvaIdUst.IVA_ID_SET_osc_Imax,
			IvaIdUst.IVA_ID_SET_osc_3I0max,
			IvaIdUst.IVA_ID_SET_osc_Imin,
			IvaIdUst.IVA_ID_SET_osc_Iu,
			IvaIdUst.IVA_ID_SET_osc_Iuh,
			IvaIdUst.IVA_ID_SET_osc_Umax,
			IvaIdUst.IVA_ID_SET_osc_Umin,
			IvaIdUst.IVA_ID_SET_osc_Uu,
			IvaIdUst.IVA_ID_SET_osc_Uuh,
			IvaIdUst.IVA_ID_SET_osc_Ulmax,
			IvaIdUst.IVA_ID_SET_osc_3U0max,
			IvaIdUst.IVA_ID_SET_osc_Ulmin,
			IvaIdUst.IVA_ID_SET_osc_Ulu,
			IvaIdUst.IVA_ID_SET_osc_Uluh,
		};
		/// <summary>
		/// Addresses 928 (0x03A0) through 931 (0x03A3). The next array continues at 932.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x03A0_0x03A31 =
		{
			IvaIdUst.IVA_ID_SET_address,
			IvaIdUst.IVA_ID_SET_speed,
			IvaIdUst.IVA_ID_SET_parity,
			IvaIdUst.IVA_ID_SET_stopbits,
		};
		/// <summary>
		/// Addresses 932, 933 and 934, right after stopbits at 931.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x03A0_0x03A32 =
		{
			IvaIdUst.IVA_ID_SET_time_bt_min,
			IvaIdUst.IVA_ID_SET_bt_off,
			IvaIdUst.IVA_ID_SET_OSC_length,
		};
		/// <summary>
		/// SYS_size through SYS_Pcomp fill 944 (0x03B0) to 955, and Pzero follows at 956.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x03B0_0x03BA =
		{
			IvaIdUst.IVA_ID_SET_SYS_size,
			IvaIdUst.IVA_ID_SET_SYS_power,
			IvaIdUst.IVA_ID_SET_SYS_dinCount,
			IvaIdUst.IVA_ID_SET_SYS_doutCount,
			IvaIdUst.IVA_ID_SET_SYS_analogCount,
			IvaIdUst.IVA_ID_SET_SYS_special,
			IvaIdUst.IVA_ID_SET_SYS_Tcomp,
			IvaIdUst.IVA_ID_SET_SYS_sec_sign,
			IvaIdUst.IVA_ID_SET_SYS_ADCcomp,
			IvaIdUst.IVA_ID_SET_SYS_Icount,
			IvaIdUst.IVA_ID_SET_SYS_Ucount,
			IvaIdUst.IVA_ID_SET_SYS_Pcomp,
			IvaIdUst.IVA_ID_SET_Pzero
		};
		/// <summary>
		/// Addresses 976, 978 and 980, two apart. Each maximum, 268435455, needs more than the 16
		/// bits of one Modbus register.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_0x03D0_0x03D4 =
		{
			IvaIdUst.IVA_ID_SET_btname0,
			IvaIdUst.IVA_ID_SET_btname1,
			IvaIdUst.IVA_ID_SET_btname2
		};

		/// <summary>
		/// Addresses 1024 through 1058 in steps of two, so each entry is followed by an address
		/// that no other entry uses.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_NewPo =
		{
			IvaIdUst.IVA_ID_SET_I2max,
			IvaIdUst.IVA_ID_SET_DImax,
			IvaIdUst.IVA_ID_SET_U2max,
			IvaIdUst.IVA_ID_SET_Pmax,
			IvaIdUst.IVA_ID_SET_Pmin,
			IvaIdUst.IVA_ID_SET_Qmax,
			IvaIdUst.IVA_ID_SET_Qmin,
			IvaIdUst.IVA_ID_SET_Smax,
			IvaIdUst.IVA_ID_SET_Smin,
			IvaIdUst.IVA_ID_SET_OSC_I2max,
			IvaIdUst.IVA_ID_SET_OSC_DImax,
			IvaIdUst.IVA_ID_SET_OSC_U2max,
			IvaIdUst.IVA_ID_SET_OSC_Pmax,
			IvaIdUst.IVA_ID_SET_OSC_Pmin,
			IvaIdUst.IVA_ID_SET_OSC_Qmax,
			IvaIdUst.IVA_ID_SET_OSC_Qmin,
			IvaIdUst.IVA_ID_SET_OSC_Smax,
			IvaIdUst.IVA_ID_SET_OSC_Smin,
		};

		/// <summary>
		/// Holds only I2max at 1024. The companion array starts at 1028, so DImax at 1026 falls
		/// between the two arrays.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_NewPoRev1064 =
		{
			IvaIdUst.IVA_ID_SET_I2max,
		};
		/// <summary>
		/// Addresses 1028 through 1080 in steps of two, covering every table entry from U2max to
		/// the end except DImax.
		/// </summary>
		public static IvaIdUst[] s_pSETTINGS_NewPoRev1064_1 =
		{
			IvaIdUst.IVA_ID_SET_U2max,
			IvaIdUst.IVA_ID_SET_Pmax,
			IvaIdUst.IVA_ID_SET_Pmin,
			IvaIdUst.IVA_ID_SET_Qmax,
			IvaIdUst.IVA_ID_SET_Qmin,
			IvaIdUst.IVA_ID_SET_Smax,
			IvaIdUst.IVA_ID_SET_Smin,
			IvaIdUst.IVA_ID_SET_OSC_I2max,
			IvaIdUst.IVA_ID_SET_OSC_DImax,
			IvaIdUst.IVA_ID_SET_OSC_U2max,
			IvaIdUst.IVA_ID_SET_OSC_Pmax,
			IvaIdUst.IVA_ID_SET_OSC_Pmin,
			IvaIdUst.IVA_ID_SET_OSC_Qmax,
			IvaIdUst.IVA_ID_SET_OSC_Qmin,
			IvaIdUst.IVA_ID_SET_OSC_Smax,
			IvaIdUst.IVA_ID_SET_OSC_Smin,
			IvaIdUst.IVA_ID_SET_OSC_DUmax,
			IvaIdUst.IVA_ID_SET_OSC_DI2max,
			IvaIdUst.IVA_ID_SET_OSC_D3I0max,
			IvaIdUst.IVA_ID_SET_zero_I,
			IvaIdUst.IVA_ID_SET_zero_U,
			IvaIdUst.IVA_ID_SET_zero_I2,
			IvaIdUst.IVA_ID_SET_zero_3I0,
			IvaIdUst.IVA_ID_SET_OSC_cosFi,
			IvaIdUst.IVA_ID_SET_OSC_cosFi_v,
			IvaIdUst.IVA_ID_SET_DO_cosFi,
			IvaIdUst.IVA_ID_SET_DO_cosFi_v,
		};

		/// <summary>
		/// Indexed by the integer value of an IvaIdUst. Unassigned slots, such as the one for
		/// IVA_ID_SET_dummy, hold null.
		/// </summary>
		static Settings[] AddrToUst;
		/// <summary>
		/// The cast uses the enum value as the index directly. An identifier whose value is 171 or
		/// more throws IndexOutOfRangeException; an unassigned identifier yields null.
		/// </summary>
		public static Settings GetSetting(IvaIdUst ivaId)
		{
			return AddrToUst[(int)ivaId];
		}

		/// <summary>
		/// Same lookup without the enum type. A negative number or one of 171 or more throws, and
		/// any slot left unassigned returns null.
		/// </summary>
		public static Settings GetSetting(int ivaId)
		{
			return AddrToUst[ivaId];
		}

		/// <summary>
		/// Returns the live array itself, not a copy, so a caller that writes into it changes what
		/// every later lookup returns. Callers must expect null slots.
		/// </summary>
		public static Settings[] GetSettings()
		{
			return AddrToUst;
		}

		/// <summary>
		/// Returns 0 when the slot is null. The lowest address assigned here is 768, so 0 cannot be
		/// confused with a real entry; for IVA_ID_SET_dummy the result is 0.
		/// </summary>
		public static ushort GetAddrSetting(IvaIdUst ivaId)
		{
			if (AddrToUst[(int)ivaId] != null)
			{
				return AddrToUst[(int)ivaId].AddrMb;
			}

			return 0;
		}

		/// <summary>
		/// Runs once, before the first use of any static member. The group arrays above are set by
		/// field initializers, which run before this body.
		/// </summary>
		static IvaUst()
		{
			FastSettings = new IvaIdUst[]{
				IvaIdUst.IVA_ID_SET_U1n,
				IvaIdUst.IVA_ID_SET_U2n,
				IvaIdUst.IVA_ID_SET_I1n,
				IvaIdUst.IVA_ID_SET_I2n,
				IvaIdUst.IVA_ID_SET_md,
				IvaIdUst.IVA_ID_SET_btname0,
				IvaIdUst.IVA_ID_SET_btname1,
				IvaIdUst.IVA_ID_SET_btname2
			};


			// The size is fixed, so every identifier stored or looked up must have an enum value
			// below 171. An identifier added beyond that needs a larger array.
			AddrToUst = new Settings[171];

			// The first number is the address that the group names encode: 768 is 0x0300, the
			// start of s_pSETTINGS_0x0300_0x030E.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_RS485] = new Settings(768, 0, 1, 1,1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_COLOR] = new Settings(769, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_OSC] = new Settings(770, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_2] = new Settings(772, 2, 60, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_lpress] = new Settings(773, 1, 180, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_dbl] = new Settings(774, 1, 180, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_dbl2] = new Settings(775, 1, 180, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_dvr] = new Settings(776, 1, 180, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_r1] = new Settings(777, 60, 200, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_time_r2] = new Settings(778, 60, 1200, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_DGs] = new Settings(779, 50, 50, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_DGt] = new Settings(780, 10, 10, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_tn] = new Settings(781, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_tt] = new Settings(782, 0, 1, 1, 1);
			// The third number, 750000, needs more than 16 bits, and the next entry starts at 785,
			// so address 784 belongs to no identifier.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_U1n] = new Settings(783, 100, 750000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_U2n] = new Settings(785, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_U2nd] = new Settings(786, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_I1n] = new Settings(787, 1, 40000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_I2n] = new Settings(788, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_pwd] = new Settings(789, 0, 9999, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_md] = new Settings(790, 0, 5, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_dP] = new Settings(791, 0, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_f] = new Settings(792, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_m] = new Settings(793, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_k] = new Settings(794, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_auto] = new Settings(795, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSCt_a] = new Settings(797, 1, 5, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSCt] = new Settings(798, 5, 20, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DSP] = new Settings(799, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_zero] = new Settings(800, 0, 20, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_update] = new Settings(801, 1, 300, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_hyst] = new Settings(802, 0, 50, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_bright] = new Settings(803, 25, 100, 25, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_tau] = new Settings(804, 0, 300, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSCd] = new Settings(805, 0, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSCch] = new Settings(806, 0, 128, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Iinv] = new Settings(807, 0, 65535, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_tn_type] = new Settings(808, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_m] = new Settings(816, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_c] = new Settings(817, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_ic1] = new Settings(818, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_ic2] = new Settings(819, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_ic3] = new Settings(820, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_i_stp1] = new Settings(823, 100, 5000, 1, 1000);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_i_stp2] = new Settings(824, 1000, 10000, 1, 1000);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_u_stp1] = new Settings(828, 10, 4800, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_u_stp2] = new Settings(829, 10, 4800, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_u_stp3] = new Settings(830, 10, 4800, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_u_stp4] = new Settings(831, 10, 4800, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_uc1] = new Settings(832, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_uc2] = new Settings(833, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_uc3] = new Settings(834, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_uc4] = new Settings(835, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_d_uc5] = new Settings(836, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_prot_60870_5_101] = new Settings(837, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_chAd] = new Settings(838, 1, 65534, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_asduAd] = new Settings(839, 1, 65534, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_chL] = new Settings(840, 1, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_asduL] = new Settings(841, 1, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_cotL] = new Settings(842, 1, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_ioaL] = new Settings(843, 2, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_acceptTimeout] = new Settings(844, 50, 2000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_repeatTimeout] = new Settings(845, 50, 2000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_useSingleCharACK] = new Settings(846, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_linkTimeout] = new Settings(847, 5, 65535, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_useSpontaneous] = new Settings(848, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_db_i] = new Settings(849, 2, 5000, 1, 1000);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_db_u] = new Settings(850, 2, 4000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_db_f] = new Settings(851, 1, 5000, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_db_cosFi] = new Settings(852, 5, 1000, 1, 1000);
			// 600000 exceeds 65535, and the next entry starts at 855, leaving 854 unassigned.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_db_power] = new Settings(853, 150, 600000, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_101_AOS_type] = new Settings(855, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_101_backgroundPeriodSec] = new Settings(856, 0, 360, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_101_timesyncPeriodMin] = new Settings(857, 0, 6000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOlogic] = new Settings(864, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOttype] = new Settings(865, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOrtype] = new Settings(866, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOinv] = new Settings(867, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOttime] = new Settings(868, 0, 9999, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DOrtime] = new Settings(869, 0, 9999, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DIl] = new Settings(870, 0, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DO_Upr] = new Settings(871, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Imax] = new Settings(880, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_3I0max] = new Settings(881, 1, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Imin] = new Settings(882, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Iu] = new Settings(883, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Iuh] = new Settings(884, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Umax] = new Settings(885, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Umin] = new Settings(886, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Uu] = new Settings(887, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Uuh] = new Settings(888, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Ulmax] = new Settings(889, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_3U0max] = new Settings(890, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Ulmin] = new Settings(891, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Ulu] = new Settings(892, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Uluh] = new Settings(893, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Iconstmax] = new Settings(894, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Uconstmax] = new Settings(895, 10, 65000, 1, 10);
			// 2147483647 is int.MaxValue. These four entries sit two apart at 896, 898, 900 and
			// 902.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_PO_OSCmat_1] = new Settings(896, 0, 2147483647, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_PO_OSCmat_2] = new Settings(898, 0, 2147483647, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_PO_DOmat_1] = new Settings(900, 0, 2147483647, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_PO_DOmat_2] = new Settings(902, 0, 2147483647, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Imax] = new Settings(912, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_3I0max] = new Settings(913, 1, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Imin] = new Settings(914, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Iu] = new Settings(915, 10, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Iuh] = new Settings(916, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Umax] = new Settings(917, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Umin] = new Settings(918, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Uu] = new Settings(919, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Uuh] = new Settings(920, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Ulmax] = new Settings(921, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_3U0max] = new Settings(922, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Ulmin] = new Settings(923, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Ulu] = new Settings(924, 10, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_osc_Uluh] = new Settings(925, 0, 1000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_address] = new Settings(928, 1, 246, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_speed] = new Settings(929, 0, 6, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_parity] = new Settings(930, 0, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_stopbits] = new Settings(931, 1, 2, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_time_bt_min] = new Settings(932, 0, 720, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_bt_off] = new Settings(933, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_length] = new Settings(934, 0, 3, 1, 1);
			// The second number here is 96, not 0, so the smallest accepted value for this entry
			// is above zero, unlike most entries in this block.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_size] = new Settings(944, 96, 120, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_power] = new Settings(945, 24, 220, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_dinCount] = new Settings(946, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_doutCount] = new Settings(947, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_analogCount] = new Settings(948, 0, 0, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_special] = new Settings(949, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Tcomp] = new Settings(950, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_sec_sign] = new Settings(951, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_ADCcomp] = new Settings(952, 0, 1, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Icount] = new Settings(953, 0, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Ucount] = new Settings(954, 0, 3, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_SYS_Pcomp] = new Settings(955, 0, 1, 1, 1);
			// The fourth number, 10000, differs from the 1 used by almost all other entries; the
			// only other exception is bright at 25.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Pzero] = new Settings(956, 0, 10000, 10000, 1);
			// These three match the btname entries in FastSettings and s_pSETTINGS_0x03D0_0x03D4,
			// and each is two addresses from the next.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_btname0] = new Settings(976, 0, 268435455, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_btname1] = new Settings(978, 0, 268435455, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_btname2] = new Settings(980, 0, 268435455, 1, 1);
			// From 1024 on, every entry is placed two addresses after the previous one, whatever
			// its range.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_I2max] = new Settings(1024, 1, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DImax] = new Settings(1026, 5, 100, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_U2max] = new Settings(1028, 10, 65000, 1, 10);
			// The P and Q limits, including their OSC versions, are the only entries with a
			// negative second number, so Settings must hold signed values.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Pmax] = new Settings(1030, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Pmin] = new Settings(1032, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Qmax] = new Settings(1034, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Qmin] = new Settings(1036, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Smax] = new Settings(1038, 0, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_Smin] = new Settings(1040, 0, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_I2max] = new Settings(1042, 1, 9900, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_DImax] = new Settings(1044, 5, 100, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_U2max] = new Settings(1046, 0, 65000, 1, 10);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Pmax] = new Settings(1048, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Pmin] = new Settings(1050, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Qmax] = new Settings(1052, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Qmin] = new Settings(1054, -1000000, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Smax] = new Settings(1056, 0, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_Smin] = new Settings(1058, 0, 1000000, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_DUmax] = new Settings(1060, 5, 100, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_DI2max] = new Settings(1062, 5, 100, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_D3I0max] = new Settings(1064, 5, 100, 1, 1);
			// The second numbers differ within this block: 8, 13, 8 and 10. A change to one zero
			// threshold should be checked against its own entry, not copied from a neighbour.
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_zero_I] = new Settings(1066, 8, 50, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_zero_U] = new Settings(1068, 13, 50, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_zero_I2] = new Settings(1070, 8, 50, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_zero_3I0] = new Settings(1072, 10, 50, 1, 1);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_cosFi] = new Settings(1074, 10, 99, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_OSC_cosFi_v] = new Settings(1076, 10, 99, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DO_cosFi] = new Settings(1078, 10, 99, 1, 100);
			AddrToUst[(int)IvaIdUst.IVA_ID_SET_DO_cosFi_v] = new Settings(1080, 10, 99, 1, 100);
		}
	}
}
