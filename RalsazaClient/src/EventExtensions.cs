/*
 * Invokes an event handler only when it is non-null, so raising an event with no subscribers does
 * nothing.
 */
using System;

namespace Ralsaza.Client {

    public static class EventExtensions {

        public static void Raise(this EventHandler handler, object sender, EventArgs e) {
            if (handler != null) {
                handler(sender, e);
            }
        }
    }
}
