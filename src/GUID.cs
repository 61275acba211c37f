/*
 * Makes a new random GUID on each call, as a hyphenated lowercase hex string.
 */
namespace Netcode {
    public static class GUID {
        public static string Gen() => System.Guid.NewGuid().ToString();
    }
}
