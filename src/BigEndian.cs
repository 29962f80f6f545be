/*
 * Converts 16, 32 and 64-bit signed integers between host byte order and big-endian order as
 * extension methods, delegating each call to the IPAddress network-order helpers.
 */
using System;
using System.Net;


    public static class BigEndian
    {
        /// <summary>
        /// On a little-endian host the bytes are reversed, so 0x0102 becomes 0x0201; on a
        /// big-endian host the value comes back unchanged.
        /// </summary>
        public static Int16 ToBigEndian(this Int16 value) { return IPAddress.HostToNetworkOrder(value); }
        public static Int32 ToBigEndian(this Int32 value) { return IPAddress.HostToNetworkOrder(value); }
        public static Int64 ToBigEndian(this Int64 value) { return IPAddress.HostToNetworkOrder(value); }

        public static Int16 FromBigEndian(this Int16 value) { return IPAddress.NetworkToHostOrder(value); }
        public static Int32 FromBigEndian(this Int32 value) { return IPAddress.NetworkToHostOrder(value); }
        public static Int64 FromBigEndian(this Int64 value) { return IPAddress.NetworkToHostOrder(value); }
    }
