/*
 * Holds two strings: a message to show and a KillSwitch value.
 */
namespace Website_Finder
{
    public class ServerMessage
    {

        public string MessageToShow { get; set; }

        public string KillSwitch { get; set; }





    }
}
