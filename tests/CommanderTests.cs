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

            Assert.Equal("--out=\"my page.html\" --zoom= --v \"in x.pdf\"", cmd.getArgsLine());
        }
    }
}
