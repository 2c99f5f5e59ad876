/*
 * Event data holding one arbitrary payload object; ToString shows the payload's own text, or an
 * empty string when the payload is null.
 */
using System;

namespace CaltaTia.SocketUtil
{
    public class NetEventArgs : EventArgs
    {
        private object eventArg;
        public NetEventArgs(Object EventArg)
        {
            eventArg = EventArg;
        }
        public Object EventArg
        {
            get { return eventArg; }
            set { eventArg = value; }
        }
        public override string ToString()
        {
            if (eventArg != null)
                return eventArg.ToString();
            else
                return string.Empty;
        }
    }
}
