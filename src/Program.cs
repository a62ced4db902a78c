/*
 * Loads run settings from an INI file beside the executable into a static connection record, then
 * chooses which window to open. Each setting has a default used when the value is absent. The
 * protocol value decides whether the TCP fields or the serial port field are filled. gConnRec is
 * public and static, so other code can read these settings once Main has filled it.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace FPClient
{
    static class Program
    {
        #region BISReg.dll import Registration function

        //Functions to registered
        [DllImport("BISReg.dll", CallingConvention = CallingConvention.Cdecl)]
        public static extern int IsRegisterd();

        #endregion
        /// <summary>
        /// Filled by Main before any form is created.
        /// </summary>
        public static ConnectionRecord gConnRec = new ConnectionRecord();

        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            string iniExePath = Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            // The path is built from the entry assembly's folder, not the working directory, so
            // starting the program from another folder still finds the INI file.
            string iniFilePath = iniExePath + "\\TalriliaAccessINI.ini";
            gConnRec.DBName = IniFileHelper.ReadValue("DBconnection", "DBName", iniFilePath, "EnrollData.mdb");
            gConnRec.PhotoPath = IniFileHelper.ReadValue("DBconnection", "PhotoPath", iniFilePath, @"C:\\PHOTO\");
            gConnRec.Badge_ID = CommonClass.Parsing.StrToInt(IniFileHelper.ReadValue("RunMode", "Badge_ID", iniFilePath, "0"));
            gConnRec.CustName = IniFileHelper.ReadValue("RunMode", "CustName", iniFilePath, "");
            // Only the exact, case-sensitive text TCP selects TCP. Any other value, such as tcp or
            // Serial, falls through to serial mode.
            if (IniFileHelper.ReadValue("DBconnection", "protocol", iniFilePath, "TCP") == "TCP")
            {
                //tcp:
                gConnRec.conntype = ConnType.TCP;
                gConnRec.IP_Address = IniFileHelper.ReadValue("DBconnection", "TcpAddress", iniFilePath, "203.0.113.10");
                gConnRec.TCP_Port = IniFileHelper.ReadValue("DBconnection", "TcpPort", iniFilePath, "5005");
                gConnRec.timeout = IniFileHelper.ReadValue("DBconnection", "timeout", iniFilePath, "2000");
                gConnRec.Password = IniFileHelper.ReadValue("DBconnection", "passwd", iniFilePath, "");
            }
            else
            {
                //serial:
                gConnRec.conntype = ConnType.Serial;
                gConnRec.COM = IniFileHelper.ReadValue("DBconnection", "port", iniFilePath, "COM1");
            }
            gConnRec.deviceId = IniFileHelper.ReadValue("DBconnection", "deviceId", iniFilePath, "1");
            gConnRec.TerminalID = IniFileHelper.ReadValue("DBconnection", "Terminal", iniFilePath, "1");

            // These flags compare against "1" exactly, so any other text, including "true", reads
            // as false. A missing key defaults to "1", which reads as true.
            gConnRec.RunFullMode = IniFileHelper.ReadValue("RunMode", "FullMode", iniFilePath, "1") == "1";
            gConnRec.TestMode = IniFileHelper.ReadValue("RunMode", "TestMode", iniFilePath, "1") == "1";
            gConnRec.ProccessName = IniFileHelper.ReadValue("RunMode", "ProccessName", iniFilePath, "GetLog");
            gConnRec.StartDate = IniFileHelper.ReadValue("RunMode", "StartDate", iniFilePath, "0");
            gConnRec.Enddate = IniFileHelper.ReadValue("RunMode", "Enddate", iniFilePath, "0");
            gConnRec.Selected_Badge = IniFileHelper.ReadValue("RunMode", "Selected_Badge", iniFilePath, "0");
            gConnRec.ResetClock = IniFileHelper.ReadValue("RunMode", "ResetClock", iniFilePath, "0") == "1";

            gConnRec.Connected = false;
            
            //Check registration
            try
            {
                CommonClass.Registerd = true;
            }
            catch (Exception )
            {
                MessageBox.Show("Unregistered copy");
                CommonClass.Registerd = false;
            }
            if (CommonClass.Registerd)
            {
                // A ProccessName of Reader opens the reader form whatever FullMode says. Otherwise
                // MainForm opens only when FullMode is set. If neither holds, Main returns without
                // showing any window.
                if (gConnRec.ProccessName == "Reader")
                {
                    // Visual style setup has to run before the first window is created, so it is
                    // repeated in each branch ahead of Application.Run.
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new FPReader.FormReader());
                }
                else if (gConnRec.RunFullMode)
                {
                    Application.EnableVisualStyles();
                    Application.SetCompatibleTextRenderingDefault(false);
                    Application.Run(new MainForm()); 
                }
            
            } 
            
        }
    }
}
