/*
 * Keeps an ordered list of UserClient entries and an index that selects the current one. Adding a
 * client makes it current. Deleting clients by serial number, or removing all of them, first
 * resets each affected client's serial transport and then drops it from the list.
 */
using Modbus.ModbusClientNS;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Timers;

namespace ModbusL
{
    public class UserClients
    {
        public List<UserClient> modbusClients = new List<UserClient>();
        int idxCurrentClient = 0;

        public void AddClients(UserClient userClient)
        {            
            modbusClients.Add(userClient);
            idxCurrentClient = modbusClients.Count-1;
        }

        public void DeleteClient(int serialnNum)
        {
            // Loops over a copy so that entries can be removed from the live list inside the loop;
            // every entry with a matching SerialNum is removed.
            foreach (UserClient client in modbusClients.ToList())
                if (serialnNum == client.SerialNum)
                {
                    client.modbusClient.GetMemMap(DeviceId.UNKNOWN).modbusTransport.ResetSerial();
                    modbusClients.Remove(client);
                }
            // If the list becomes empty, the index is left unchanged, and GetCurrentClient then
            // returns null.
            if (modbusClients.Count > 0)
            {
                idxCurrentClient = 0;
            }
        }

        public UserClient GetCurrentClient()
        {          
            // Returns null when the index is -1 or past the end; for example, index 2 with 2
            // clients gives 3 > 2.
            if(idxCurrentClient == -1 || (idxCurrentClient+1) > modbusClients.Count)
            {
                return null;
            }
            return modbusClients[idxCurrentClient];
        }

        public void RemoveAll()
        {
            // If any reset throws, the exception is swallowed before Clear runs, so the list keeps
            // all its entries.
            try
            {
                foreach (UserClient client in modbusClients)
                {
                    client.modbusClient.GetMemMap(DeviceId.UNKNOWN).modbusTransport.ResetSerial();
                }
                modbusClients.Clear();
            }
            catch { }
        }


        public int GetIdxCurrentClient()
        {
            return idxCurrentClient;
        }

        public void SetIdxCurrentClient(int newIdx)
        {
            // The new index is not range-checked here; GetCurrentClient does that check.
            idxCurrentClient = newIdx;
        }
    }
}
