/*
 * Wraps String.Format for internal use, with args filling the numbered placeholders in order.
 */
using System;

namespace MyClassLibrary {
    internal static class StringHelper {
        public static string Format(string format, params object[] args) {
            return String.Format(format, args);
        }
    }
}
