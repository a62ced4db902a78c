/*
 * Runs the built program under mono with a settings file written beside it and a loopback listener
 * acting as the clock, then checks which window opens, whether the listener was reached and
 * whether the program exits. Other tests check that both screens report a failed connection, and
 * that ReadValue matches section and key ignoring case.
 */
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Windows.Forms;
using Xunit;

namespace FPClient.Tests
{
    public class ProgramTests
    {
        static bool WindowOpen(string title)
        {
            // xwininfo prints each X window's title in quotes, so this needs an X display and
            // matches the exact title.
            Process xwininfo = Process.Start(new ProcessStartInfo("xwininfo", "-root -tree") { RedirectStandardOutput = true, UseShellExecute = false });
            return xwininfo.StandardOutput.ReadToEnd().Contains("\"" + title + "\"");
        }

        [Theory]
        [InlineData("1", "GetLog", "FPClient")]
        [InlineData("0", "Reader", "FPReader")]
        [InlineData("0", "GetLog", null)]
        public void MainOpensTheScreenThatTheSettingsPick(string fullMode, string proccessName, string title)
        {
            // Port 0 lets the system pick a free port, which is then written into the settings
            // file.
            TcpListener clock = new TcpListener(IPAddress.Loopback, 0);
            clock.Start();
            string exe = typeof(MainForm).Assembly.Location;
            File.WriteAllText(Path.GetDirectoryName(exe) + "/TalriliaAccessINI.ini", "[DBconnection]\nTcpPort=" + ((IPEndPoint)clock.LocalEndpoint).Port +
                "\nTcpAddress=127.0.0.1\n[RunMode]\nFullMode=" + fullMode + "\nProccessName=" + proccessName);
            ProcessStartInfo start = new ProcessStartInfo("mono", exe) { UseShellExecute = false };
            start.EnvironmentVariables["MONO_IOMAP"] = "all";
            Process program = Process.Start(start);
            // Pending is read after the wait of up to 8000 ms, so it shows whether the program
            // connected while it ran.
            bool exited = program.WaitForExit(8000), reached = clock.Pending(), opened = title == null || WindowOpen(title);
            if (!exited)
            {
                program.Kill();
            }
            // An expected screen means a reached clock and a program still running; no screen
            // means no connection and an exit.
            Assert.Equal(title != null, reached);
            Assert.Equal(title == null, exited);
            Assert.True(opened);
        }

        [Theory]
        [InlineData(ConnType.TCP)]
        [InlineData(ConnType.Serial)]
        public void AScreenSaysWhenTheClockIsNotReached(ConnType conntype)
        {
            // Connected starts true so the test proves Connect clears it; constructing either
            // screen calls Connect.
            Program.gConnRec = new ConnectionRecord { conntype = conntype, IP_Address = "127.0.0.1", TCP_Port = "1", timeout = "2000", COM = "/dev/none", Connected = true };
            Form screen = conntype == ConnType.TCP ? (Form)new MainForm() : new FPReader.FormReader();
            Assert.False(Program.gConnRec.Connected);
            Assert.StartsWith("Clock not reached", screen.Controls[0].Text);
        }

        [Fact]
        public void ReadValueTakesTheKeyOnlyFromItsSection()
        {
            string ini = Path.GetTempFileName();
            // TcpAddress sits only under RunMode, so a DBconnection lookup must return the
            // default; ini + "0" names a missing file.
            File.WriteAllText(ini, "[DBconnection]\ntcpport = 6000 \n[RunMode]\nTcpAddress=x");
            Assert.Equal("6000", IniFileHelper.ReadValue("dbconnection", "TcpPort", ini, "5005"));
            Assert.Equal("y", IniFileHelper.ReadValue("DBconnection", "TcpAddress", ini, "y"));
            Assert.Equal("y", IniFileHelper.ReadValue("DBconnection", "timeout", ini + "0", "y"));
        }
    }
}
