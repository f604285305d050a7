/*
 * Builds a Commander from the first four arguments and sorts every later item into an option, flag
 * or data by its shape. It then prints the argument line, runs the command and echoes each output
 * and error line until the command ends.
 */
using System;
using System.Threading;

namespace pdf2html
{
    class Program
    {
        // example FOLDER PROGRAM PREFIX JOINER [ITEM...]: name=value, name=, +flag or data
        static int Main(string[] args)
        {
            // Fewer than four arguments cannot fill the constructor, so usage goes to stderr with
            // exit code 2.
            if (args.Length < 4)
            {
                Console.Error.WriteLine("usage: example FOLDER PROGRAM PREFIX JOINER [name=value | name= | +flag | data]...");
                return 2;
            }

            Commander cmd = new Commander(args[0], args[1], args[2], args[3]);
            for (int i = 4; i < args.Length; i++)
            {
                string item = args[i];
                int eq = item.IndexOf('=');
                // "name=" must be tested before "name=value". An item starting with "=" has eq 0
                // and falls through, so "zoom=" adds option zoom with no value while "=x" becomes
                // data.
                if (eq > 0 && eq == item.Length - 1)
                {
                    cmd.addCmdOption(item.Substring(0, eq));
                }
                else if (eq > 0)
                {
                    cmd.addCmdOption(item.Substring(0, eq), item.Substring(eq + 1));
                }
                else if (item.StartsWith("+"))
                {
                    cmd.addCmdFlag(item.Substring(1));
                }
                else
                {
                    cmd.addCmdData(item);
                }
            }
            Console.WriteLine("args: " + cmd.getArgsLine());

            // wait for the exit and for each stream's end (a null line), in whatever order they come
            CountdownEvent ends = new CountdownEvent(3);
            cmd.OutputLineReceived += (s, e) => { if (e.LineText == null) ends.Signal(); else Console.WriteLine("out: " + e.LineText); };
            cmd.ErrorLineReceived += (s, e) => { if (e.LineText == null) ends.Signal(); else Console.WriteLine("err: " + e.LineText); };
            cmd.CmdExited += (s, e) => { Console.WriteLine("exited"); ends.Signal(); };
            cmd.execCmd();
            // Returning before all three signals could end the program while lines are still being
            // printed.
            ends.Wait();
            return 0;
        }
    }
}
