/*
 * Pairs a client event with a server-side handler list. Active is true once any server handler is
 * attached, and Raise calls the handlers, doing nothing when none are attached.
 */
using System;
using System.ComponentModel;

namespace TELLAVEL.Turbo.Controls
{
    public class DualEvent<T> : ClientEvent, IServerEvent<T> where T : EventArgs
    {
        #region IServerEvent<T> Members

        public event EventHandler<T> Server;

        [Browsable(false)]
        public bool Active { get { return Server != null; } }

        public void Raise(object sender, T e)
        {
            if (Server != null)
                Server.Invoke(sender, e);
        }

        #endregion
    }
}
