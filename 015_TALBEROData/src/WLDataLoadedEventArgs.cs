/*
 * Declares the handler delegates and argument classes for the data container's Loaded and Closing
 * events. Each argument object only carries the container instance passed to its constructor and
 * exposes it through a read-only property.
 */
using System;

namespace TALBERO.Data
{
    public delegate void WLDataLoadedHandler(object sender, WLDataLoadedEventArgs args);
    public delegate void WLDataClosingHandler(object sender, WLDataClosingEventArgs args);

    public class WLDataLoadedEventArgs : EventArgs
    {
        private WLDATA data;

        public WLDATA Loaded
        {
            get
            {
                return data;
            }
        }

        public WLDataLoadedEventArgs(WLDATA loaded)
        {
            this.data = loaded;
        }
    }

    public class WLDataClosingEventArgs : EventArgs
    {
        private WLDATA data;

        public WLDATA Closing
        {
            get
            {
                return data;
            }
        }

        public WLDataClosingEventArgs(WLDATA closing)
        {
            this.data = closing;
        }

    }
}
