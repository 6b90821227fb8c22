// Stands in for the Fortrend SMIF controller at the far end of FortrendSMIF's serial line. socat
// makes the line: a pseudo-terminal, linked at the port name the RT's setting SMIF.PortName names
// (e.g. /tmp/ttySMIFA), relayed to this controller's pipes. The controller answers what the RT sends:
// "FSR FC=n" with "FSDn MODE=<AUTO|MANUAL> HOME=<TRUE|FALSE> PRTST=<n>"; "HCS HOME", "HCS AUTO",
// "HCS MANUAL" and "HCS RESET" with "HCA OK" and then the action's event ("AERS REACH_HOME",
// "AERS AUTO_MODE", "AERS MANUAL_MODE"; a reset clears the alarm and the home); while an alarm is set, commands
// other than RESET with "HCA CANNOT_PERFORM"; other commands with "HCA DENIED". What is done at the
// port, which the tool starts with the PLC's outputs, is played by Lock, Unlock, Load (with the
// slot map: one digit per slot, 0 unknown, 1 wafer, 2 empty, 4 crossed), Unload and Alarm, each
// sending its event ("AERS CMPL_LOCK", "AERS CMPL_LOAD" and "AERS WAFER_MAPPING_EVT <map>",
// "ARS <code> <text>", ...).
// Start: mono SmifController.exe [port name], then type lock, unlock, load <map>, unload,
// alarm <code> <text>; quit stops it (with no input, as in the background, it runs until killed).
using System;
using System.Diagnostics;
using System.IO;
using System.Threading;

namespace SmifController
{
    public class SmifController
    {
        private readonly object _locker = new object();
        private Process _socat;
        private string _mode = "MANUAL";
        private bool _homed;
        private string _alarm;
        private int _portStatus = 4;

        public SmifController(string portName)
        {
            PortName = portName;
        }

        public string PortName { get; }

        /// <summary>
        /// Makes the line (socat) and answers on it; returns once the port is there.
        /// </summary>
        public void Start()
        {
            _socat = Process.Start(new ProcessStartInfo("socat", $"pty,link={PortName},raw,echo=0 STDIO")
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            });
            var socat = _socat;
            new Thread(() => Answer(socat)) { Name = "SMIF " + PortName, IsBackground = true }.Start();
            for (int i = 0; i < 100 && !File.Exists(PortName); i++)
                Thread.Sleep(20);
        }

        /// <summary>
        /// Ends the line: the port goes away, as when the controller is switched off.
        /// </summary>
        public void Stop()
        {
            _socat.StandardInput.Close();
            _socat.WaitForExit(3000);
        }

        public void Lock() => Send("AERS CMPL_LOCK");

        public void Unlock() => Send("AERS CMPL_UNLOCK");

        public void Load(string slotMap)
        {
            _portStatus = 2;
            Send("AERS CMPL_LOAD");
            Send("AERS WAFER_MAPPING_EVT " + slotMap);
        }

        public void Unload()
        {
            _portStatus = 2;
            Send("AERS CMPL_UNLOAD");
        }

        public void Alarm(string code, string text)
        {
            _alarm = code;
            Send(string.IsNullOrEmpty(text) ? "ARS " + code : $"ARS {code} {text}");
        }

        private void Answer(Process socat)
        {
            string line;
            while ((line = socat.StandardOutput.ReadLine()) != null)
            {
                if (line.StartsWith("FSR FC="))
                {
                    Send($"FSD{line.Substring(7)} MODE={_mode} HOME={(_homed ? "TRUE" : "FALSE")} PRTST={_portStatus}");
                    continue;
                }
                string command = line.StartsWith("HCS ") ? line.Substring(4) : null;
                if (command != "HOME" && command != "AUTO" && command != "MANUAL" && command != "RESET")
                {
                    Send("HCA DENIED");
                    continue;
                }
                if (_alarm != null && command != "RESET")
                {
                    Send("HCA CANNOT_PERFORM");
                    continue;
                }
                Send("HCA OK");
                Thread.Sleep(200);
                switch (command)
                {
                    case "HOME":
                        _homed = true;
                        _portStatus = 4;
                        Send("AERS REACH_HOME");
                        break;
                    case "RESET":
                        _alarm = null;
                        _homed = false;
                        break;
                    default:
                        _mode = command;
                        Send($"AERS {command}_MODE");
                        break;
                }
            }
        }

        private void Send(string line)
        {
            lock (_locker)
            {
                try
                {
                    _socat.StandardInput.Write(line + "\r\n");
                    _socat.StandardInput.Flush();
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine($"{PortName}: {line} not sent: {ex.Message}");
                }
            }
        }
    }

    public static class Program
    {
        public static void Main(string[] args)
        {
            var controller = new SmifController(args.Length > 0 ? args[0] : "/tmp/ttySMIFA");
            controller.Start();
            Console.WriteLine($"SMIF controller on {controller.PortName}: lock, unlock, load <map>, unload, alarm <code> <text>, quit");
            string line;
            while ((line = Console.ReadLine()) != null && line != "quit")
            {
                var words = line.Split(new[] { ' ' }, 3);
                switch (words[0])
                {
                    case "lock": controller.Lock(); break;
                    case "unlock": controller.Unlock(); break;
                    case "load": controller.Load(words.Length > 1 ? words[1] : ""); break;
                    case "unload": controller.Unload(); break;
                    case "alarm": controller.Alarm(words.Length > 1 ? words[1] : "", words.Length > 2 ? words[2] : ""); break;
                }
            }
            if (line == null)
                Thread.Sleep(Timeout.Infinite);
            controller.Stop();
        }
    }
}
