/*
 * Event data holding one object, exposed read-only as Object; the constructor throws
 * ArgumentNullException on null, so a handler always receives a non-null Object.
 */
using System;

namespace TALBERO.WPF.PropertyGrid
{
        internal class AttachObjectChangedEventArgs : EventArgs
        {
            private object attachableObject;

            internal AttachObjectChangedEventArgs(object attachableObject)
            {
                if (attachableObject == null) throw new ArgumentNullException("attachableObject");

                this.attachableObject = attachableObject;
            }

            internal object Object
            {
                get { return attachableObject; }
            }
            
        }
    
}
