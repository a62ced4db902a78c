using System;
using System.IO.Ports;
using System.Net.Sockets;

namespace FPClient
{
    public enum ConnType
    {
        TCP,
        Serial
    }

    /// <summary>
    /// The clock connection and run mode, filled by Main from the settings file.
    /// </summary>
    public class ConnectionRecord
    {
        public string DBName, PhotoPath, CustName, IP_Address, TCP_Port, timeout, Password, COM, deviceId, TerminalID;
        public string ProccessName, StartDate, Enddate, Selected_Badge;
        public int Badge_ID;
        public ConnType conntype;
        public bool RunFullMode, TestMode, ResetClock, Connected;

        public IDisposable Link; // kept open while the program runs

        /// <summary>
        /// Reaches the clock as this record says, sets Connected and returns the text that a screen shows.
        /// </summary>
        public string Connect()
        {
            string where = conntype == ConnType.TCP ? IP_Address + ":" + TCP_Port : COM;
            try
            {
                if (conntype == ConnType.TCP)
                {
                    TcpClient client = new TcpClient();
                    Link = client;
                    if (!client.ConnectAsync(IP_Address, int.Parse(TCP_Port)).Wait(int.Parse(timeout)))
                    {
                        throw new TimeoutException("no answer within " + timeout + " ms");
                    }
                }
                else
                {
                    SerialPort port = new SerialPort(COM);
                    Link = port;
                    port.Open();
                }
                Connected = true;
                return "Clock reached at " + where;
            }
            catch (Exception ex)
            {
                Link?.Dispose();
                Connected = false;
                return "Clock not reached at " + where + ": " + ex.GetBaseException().Message;
            }
        }
    }
}
