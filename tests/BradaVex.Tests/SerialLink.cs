// Test harness for the RS485 link: the BMS stand-in (stubs/BmsSim) answering on one end of a
// pseudo-terminal pair made by socat, and the program connected to the other end through the real
// Connect page. The program's end is linked as /dev/ttyUSB_SIM…, a name Mono's
// SerialPort.GetPortNames lists; opening it needs stubs/ptyshim (LD_PRELOAD, set by tests/run.sh).
//
//   using (var link = SerialLink.Start(valuesPath))
//   {
//       link.Connect();                    // Program.RS485_comm open, CircularBuffer running
//       SerialLink.Until(() => Program.bms_rev_basic_info.SOC == 87);
//   }                                      // disconnects and stops the stand-in
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using BmsSim;
using BradaVex.ConnectStyle_RS485;
using BradaVex.Forms;

namespace BradaVex.Tests
{
    public sealed class SerialLink : IDisposable
    {
        private static int count;
        private readonly Process socat;
        private readonly string simEnd;
        private readonly FileStream simStream;
        private readonly Thread sim;

        /// <summary>The port the program opens (a link to the pty's program end).</summary>
        public readonly string PortName;
        /// <summary>The stand-in; its values come from the values file.</summary>
        public readonly Pack Pack;
        /// <summary>The Connect page that connected the program (null before Connect).</summary>
        public Connect Page { get; private set; }

        private SerialLink(string valuesPath)
        {
            string id = Process.GetCurrentProcess().Id + "_" + Interlocked.Increment(ref count);
            PortName = "/dev/ttyUSB_SIM" + id;
            simEnd = Path.Combine(Path.GetTempPath(), "bms_sim_" + id);
            // socat gets its own output pipes, so one left behind by a test run that died holds
            // none of the run's.
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + PortName + " pty,raw,echo=0,link=" + simEnd) { UseShellExecute = false, RedirectStandardOutput = true, RedirectStandardError = true });
            if (!Until(() => File.Exists(PortName) && File.Exists(simEnd)))
                throw new InvalidOperationException("socat made no pty pair");
            Pack = new Pack(new Values(valuesPath));
            simStream = new FileStream(simEnd, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            sim = new Thread(() => { try { BmsSim.Program.Serve(Pack, simStream); } catch { } }) { IsBackground = true };
            sim.Start();
        }

        /// <summary>Starts socat and the stand-in answering from the values file.</summary>
        public static SerialLink Start(string valuesPath) { return new SerialLink(valuesPath); }

        /// <summary>
        /// Connects the program as a user does: a new Connect page, link type RS485, this port,
        /// 9600 baud, no parity, Connect. Rs485Datalist.ChangeWindow(window) first picks what the
        /// page poller asks for, as the main window does on a page change (0: Summary page, 3:
        /// nothing).
        /// </summary>
        public void Connect(int window = 0)
        {
            Rs485Datalist.ChangeWindow(window);
            Page = new Connect();
            Call("Connect_Load", null, EventArgs.Empty);
            var ports = (Sunny.UI.UIComboBox)typeof(Connect).GetField("combobox_Login_Equipment", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(Page);
            ports.SelectedItem = PortName;
            Call("UIbutton_Connect_Click", null, EventArgs.Empty);
            if (!Program.RS485_comm.IsOpen)
                throw new InvalidOperationException("the Connect page did not open " + PortName);
        }

        /// <summary>Presses the Connect page's button again (Disconnect) if the link is open.</summary>
        public void Disconnect()
        {
            if (Page != null && Program.RS485_comm.IsOpen)
                Call("UIbutton_Connect_Click", null, EventArgs.Empty);
        }

        private void Call(string method, params object[] args)
        {
            typeof(Connect).GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Page, args);
        }

        /// <summary>Waits (pumping window messages, so page timers tick) until the condition holds.</summary>
        public static bool Until(Func<bool> condition, int timeoutMs = 5000)
        {
            var watch = Stopwatch.StartNew();
            while (!condition())
            {
                if (watch.ElapsedMilliseconds > timeoutMs) return false;
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return true;
        }

        public void Dispose()
        {
            Disconnect();
            Page?.Dispose();
            if (!socat.HasExited) socat.Kill();
            socat.WaitForExit();
            sim.Join(2000);
            simStream.Dispose();
            File.Delete(PortName);
            File.Delete(simEnd);
        }
    }
}
