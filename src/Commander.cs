/*
 * Builds a command line from an ordered list of options, flags and data items, and runs the
 * configured executable through cmd.exe in a chosen working directory. Callers add arguments first
 * and then call execCmd, which renders the list as it stands at that moment. Output and error
 * lines are passed on through events as the process writes them, and an exit event follows. The
 * process is disposed once the exit and both streams have ended.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;

namespace pdf2html
{
    public class Commander:BackgroundWorker
    {
        private string cmdPath= "-";
        private string cmdExe = "-";
        private string cmdArgsPrefix = "-";
        private string cmdArgsJoiner = " ";

        private Process cmdProcess = null;
        private CommanderArgs cmdArgs = new CommanderArgs();

        /// <summary>
        /// Both paths are resolved to full paths against the current directory when the object is
        /// built. Only the executable's file name is used later, and it runs from cmdPath.
        /// </summary>
        public Commander(string cmdPath,string cmdExe,string cmdArgsPrefix,string cmdArgsJoiner)
        {
            this.cmdPath = new DirectoryInfo(cmdPath).FullName;
            this.cmdExe = new FileInfo(cmdExe).FullName;
            this.cmdArgsPrefix = cmdArgsPrefix;
            this.cmdArgsJoiner = cmdArgsJoiner;


        }

        #region eventHandlers
        /// <summary>
        /// Raised once per stdout line, plus a final call with null LineText when the stream
        /// closes.
        /// </summary>
        public event EventHandler<InfoReceivedEventArgs> OutputLineReceived;

        private void OnErrorLineReceived(InfoReceivedEventArgs e)
        {
            if (ErrorLineReceived != null)
            {
                ErrorLineReceived(this, e);
            }
        }

        public event ErrorReceivedEventHandler ErrorLineReceived;

        private void OnOutputLineReceived(InfoReceivedEventArgs e)
        {
            if (OutputLineReceived != null)
            {
                OutputLineReceived(this, e);
            }
        }

        public event ExitEventHandler CmdExited;

        private void OnCmdExited(InfoReceivedEventArgs e)
        {
            if (CmdExited != null)
            {
                CmdExited(this, e);
            }
        }
        #endregion



        /// <summary>
        /// Each argument renders itself with the shared prefix and joiner, and the pieces are
        /// joined by single spaces in the order they were added. With prefix "-" and joiner " ",
        /// option zoom=1.5, flag v and data a.pdf give -zoom "1.5" -v "a.pdf".
        /// </summary>
        public string getArgsLine()
        {
            List<string> strArgList = new List<string>();

            foreach (CommanderArg ca in this.cmdArgs)
            {
                strArgList.Add(ca.getArgLine(this.cmdArgsPrefix, this.cmdArgsJoiner));
            }
                    
            return String.Join(" ", strArgList.ToArray());
        }


        public void addCmdOption(string name, string value)
        {
            this.cmdArgs.Add(new CommanderArg(name, value));
        }
        
        /// <summary>
        /// The empty value falls to the last branch of getArgLine, so this renders as prefix, name
        /// and joiner only.
        /// </summary>
        public void addCmdOption(string name)
        {
            this.cmdArgs.Add(new CommanderArg(name, ""));
        }
        public void addCmdData(string data)
        {
            this.cmdArgs.Add(new CommanderArg(data,false));
        }
        public void addCmdFlag(string flag)
        {
            this.cmdArgs.Add(new CommanderArg(flag, true));
        }

        public void execCmd()
        {
            this.cmdProcess = new Process();
            this.cmdProcess.StartInfo.FileName = Environment.SystemDirectory + @"\cmd.exe";
            this.cmdProcess.StartInfo.WorkingDirectory = this.cmdPath;
            this.cmdProcess.StartInfo.Arguments = "/C"+new FileInfo(this.cmdExe).Name+" " +this.getArgsLine();
            this.cmdProcess.EnableRaisingEvents = true;
            this.cmdProcess.StartInfo.RedirectStandardOutput = true;
            this.cmdProcess.StartInfo.RedirectStandardError = true;
            this.cmdProcess.StartInfo.WindowStyle = ProcessWindowStyle.Hidden;
            this.cmdProcess.StartInfo.CreateNoWindow = true;

            // Counts three end signals: the process exit and the null line that ends each stream.
            // These can arrive in any order on different threads, so Interlocked is used, and
            // whichever handler brings the count to 3 disposes the process.
            int ends = 0;
            this.cmdProcess.Exited += (sender, e) =>
            {
                this.OnCmdExited(new InfoReceivedEventArgs());
                if (Interlocked.Increment(ref ends) == 3)
                {
                    ((Process)sender).Dispose();
                }
            };
            
            this.cmdProcess.OutputDataReceived += (sender, e) =>
            {
                InfoReceivedEventArgs args = new InfoReceivedEventArgs();
                args.LineText = e.Data;
                this.OnOutputLineReceived(args);
                if (e.Data == null && Interlocked.Increment(ref ends) == 3)
                {
                    ((Process)sender).Dispose();
                }
            };
            
            this.cmdProcess.ErrorDataReceived += (sender, e) =>
            {
                InfoReceivedEventArgs args = new InfoReceivedEventArgs();
                args.LineText = e.Data;
                this.OnErrorLineReceived(args);
                if (e.Data == null && Interlocked.Increment(ref ends) == 3)
                {
                    ((Process)sender).Dispose();
                }
            };

            // Redirecting the streams requires UseShellExecute to be false, and the asynchronous
            // line reads can only begin after Start.
            this.cmdProcess.StartInfo.UseShellExecute = false;
            this.cmdProcess.Start();
            this.cmdProcess.BeginErrorReadLine();
            this.cmdProcess.BeginOutputReadLine();
            
        }
        
    }
}
