/*
 * Holds one connection: a ModbusClient plus its serial numbers and COM port name.
 */
using Modbus.ModbusClientNS;

namespace ModbusL
{
    public class UserClient
    {
        public int SerialNum = 0;
        public int SerialNumEth = 0;
        public ModbusClient modbusClient = new ModbusClient();
        public string NameComPort = "";
    }
}
