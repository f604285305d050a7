/*
 * Tests Commander in two ways. One checks the argument line built from options, flags and data
 * with a custom prefix and joiner. The other runs a generated shell script and collects its
 * output, its error lines and its exit through events, so it needs sh and chmod.
 */
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

namespace pdf2html
{
    public class CommanderTests
    {
        [Fact]
        public void ArgsLineJoinsOptionsFlagsAndData()
        {
            Commander cmd = new Commander(".", "prog", "--", "=");
            cmd.addCmdOption("out", "my \"page\".html");
            cmd.addCmdOption("zoom");
            cmd.addCmdFlag("v");
            cmd.addCmdData("in \"x\".pdf");

            // Each option and flag gets the prefix, and the joiner stays even when the value is
            // empty. Embedded double quotes are dropped and values with spaces are wrapped in
            // quotes.
            Assert.Equal("--out=\"my page.html\" --zoom= --v \"in x.pdf\"", cmd.getArgsLine());
        }

        [Fact]
        public void ExecCmdRaisesOutputErrorAndExit()
        {
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            string script = Path.Combine(dir, "tell.sh");
            File.WriteAllText(script, "#!/bin/sh\necho \"$@\"\necho oops >&2\n");
            Process.Start("chmod", "+x " + script).WaitForExit();

            List<string> output = new List<string>();
            List<string> errors = new List<string>();
            bool exited = false;
            CountdownEvent ends = new CountdownEvent(3);
            Commander cmd = new Commander(dir, script, "-", " ");
            // Handlers may run on other threads, so list adds are locked; a null line marks that
            // stream's end.
            cmd.OutputLineReceived += (s, e) => { if (e.LineText == null) ends.Signal(); else lock (output) output.Add(e.LineText); };
            cmd.ErrorLineReceived += (s, e) => { if (e.LineText == null) ends.Signal(); else lock (errors) errors.Add(e.LineText); };
            cmd.CmdExited += (s, e) => { exited = true; ends.Signal(); };
            cmd.addCmdOption("o", "a.html");
            cmd.addCmdData("b c.pdf");
            cmd.execCmd();

            Assert.True(ends.Wait(10000));
            // echo joins its arguments with single spaces, so "b c.pdf" reads the same whether
            // passed as one argument or two.
            Assert.Equal(new[] { "-o a.html b c.pdf" }, output);
            Assert.Equal(new[] { "oops" }, errors);
            Assert.True(exited);
            Directory.Delete(dir, true);
        }
    }
}
