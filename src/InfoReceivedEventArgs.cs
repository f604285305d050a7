/*
 * Event data carrying one line of process text. LineText stays empty for the exit event, and both
 * delegates use this type.
 */
using System;

namespace pdf2html
{
    public class InfoReceivedEventArgs:EventArgs
    {
        public string LineText = "";    
        public InfoReceivedEventArgs()
        {

        }
    }

    public delegate void ErrorReceivedEventHandler(object sender, InfoReceivedEventArgs e);

    public delegate void ExitEventHandler(object sender, InfoReceivedEventArgs e);
}
