/*
 * An ordered list of arguments, which Commander renders in the order they were added.
 */
using System.Collections.Generic;


namespace pdf2html
{
    public class CommanderArgs : List<CommanderArg>
    {
        public CommanderArgs()
        {

        }
        
    }

}
