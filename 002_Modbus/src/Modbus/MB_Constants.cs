/*
 * Declares the numeric codes for MODBUS requests: the function codes, the two parameter types that
 * user function 65 can ask for, and the subfunction codes carried by that function. Every member
 * has an explicit initializer, so each number comes from the code itself and not from the member's
 * position; reordering members changes no value.
 */
namespace Modbus
{
    /// <summary>
    ///     MODBUS function codes summary.
    /// </summary>
    public enum MB_Functions
    {
        /// <summary>
        /// Zero is also the default of any MB_Functions variable, so an unset field reads as this
        /// member. Numbers between the listed codes, such as 0x07 to 0x0F, have no name in this
        /// enum.
        /// </summary>
        MB_NOT_A_FUNCTION = 0x00,
        MB_READ_COILS = 0x01,
        MB_READ_DISCRETE_INPUTS = 0x02,
        MB_READ_HOLDING_REGISTERS = 0x03,
        MB_READ_INPUT_REGISTERS = 0x04,
        MB_WRITE_SINGLE_COIL = 0x05,
        MB_WRITE_SINGLE_REGISTER = 0x06,
        /// <summary>
        /// 0x10 is 16 decimal; no member sits between this and 0x06.
        /// </summary>
        MB_WRITE_MULTIPLE_REGISTERS = 0x10,
        /// <summary>
        /// 0x41 is 65 decimal, the number in this name and in the mbuf65 prefix of the enums below.
        /// It lies in the range the MODBUS standard sets aside for user-defined functions.
        /// </summary>
        MB_USER_FUNCTION_65 = 0x41
    };

    /// <summary>
    /// Тип запрашиваемых параметров для поддерживаемый устройством
    /// </summary>
    public enum mbuf65_ParameterType_TAG
    {
        MBUF65_PT_CURRENT_VALUES_OF_SETTINGS = 0,
        /// <summary>
        /// Only 0 and 29 are named here. Casting any other number to this type is legal C# but
        /// matches neither member.
        /// </summary>
        MBUF65_PT_CURRENT_VALUES_AND_PARAMETERS_OF_SETTINGS = 29
    };

    /// <summary>
    /// Подфункции обрабатываемые для PRMB (UF65)
    /// </summary>
    public enum mbuf65_SubfunctionCode
    {
        MBUF65_SC_OPEN_SESSION = 1,
        MBUF65_SC_CLOSE_SESSION = 2,
        MBUF65_SC_UPDATE_FIRMWARE = 3,
        MBUF65_SC_GET_TIME = 4,
        MBUF65_SC_SET_TIME = 5,
        MBUF65_SC_GET_SUMMER_TIME = 6,
        MBUF65_SC_SET_SUMMER_TIME = 7,
        MBUF65_SC_SET_OPERATION_MODE = 8,
        MBUF65_SC_GET_OPERATION_MODE = 9,
        MBUF65_SC_GET_PARAMETERS = 10,
        MBUF65_SC_SET_SETTINGS = 11,
        MBUF65_SC_SET_PROGRAMME_OF_SETTINGS = 12,
        MBUF65_SC_GET_PROGRAMME_OF_SETTINGS = 13,
        MBUF65_SC_READ_DISPLAY_BUFFER = 14,
        MBUF65_SC_SET_LEVEL_OF_ONE = 15,
        MBUF65_SC_GET_BINARY_INPUTS = 16,
        MBUF65_SC_GET_BINARY_OUTPUTS = 17,
        MBUF65_SC_GET_BINARY_INPUT_SIGNALS = 18,
        MBUF65_SC_GET_BINARY_OUTPUT_SIGNALS = 19,
        MBUF65_SC_GET_LIST_OF_BINARIES = 20,
        MBUF65_SC_GET_NUMBER_OF_OSCILLOGRAMS = 21,
        MBUF65_SC_GET_OSCILLOGRAM_INFO = 22,
        MBUF65_SC_GET_FLASH_INFO = 23,
        MBUF65_SC_GET_DESCRIPTOR_OF_EVENT_LOG_RECORD = 24,
        MBUF65_SC_GET_FULL_LOG_RECORDS = 25,
        MBUF65_SC_GET_BRIEF_LOG_RECORDS = 26,
        MBUF65_SC_FETCH_LOG_RECORDS = 27,
        MBUF65_SC_OPEN_DIRECTORY = 28,
        MBUF65_SC_READ_NEXT_DIRECTORY_ITEM = 29,
        MBUF65_SC_GET_FILE_INFO = 30,
        MBUF65_SC_OPEN_FILE = 31,
        MBUF65_SC_WRITE_FILE = 32,
        MBUF65_SC_READ_FILE = 33,
        MBUF65_SC_CLOSE_FILE = 34,
        MBUF65_SC_DELETE_FILE = 35,
        MBUF65_SC_APPLY_PROJECT = 36,
        MBUF65_SC_SEND_CLIENT_STATUS = 37,
        MBUF65_SC_SEND_CLIENT_ID_DATA = 38,
        MBUF65_SC_EXECUTE_COMMAND = 39,
        MBUF65_SC_SEND_MESSAGE = 40,
        MBUF65_SC_GET_DESCRIPTOR_OF_ALARM_ACK_LOG_RECORD = 41,

        /// <summary>
        /// Codes run without gaps from 1 to 41 and resume at 0xEF (239). 0xF3 to 0xF9 are unused,
        /// and the largest, 0xFE (254), still fits in one byte.
        /// </summary>
        MBUF65_SC_SEND_LONG_COMMAND = 0xEF,
        MBUF65_SC_GET_BUFFER_INFO = 0xF0,
        MBUF65_SC_READ_BUFFER = 0xF1,
        MBUF65_SC_NOTIFY_BUFFER_READING_FINISHED = 0xF2,
        MBUF65_SC_READ_RS485_PARAMETERS = 0xFA,
        MBUF65_SC_WRITE_RS485_PARAMETERS = 0xFB,
        MBUF65_SC_CLEAR_DIAGNOSTICS = 0xFC,
        MBUF65_SC_GET_DIAGNOSTICS = 0xFD,
        MBUF65_SC_GET_DEVICE_INFO = 0xFE
    };
}
