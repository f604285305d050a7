using System;
using System.Runtime.CompilerServices;

namespace pdf2html
{
    public class InfoReceivedEventArgs:EventArgs
    {
        public string LineText = "";    
        public InfoReceivedEventArgs()
        {

        }
    }
}
