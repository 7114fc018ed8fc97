/*
 * Stores named integer and string values in two dictionaries, which protobuf-net serializes as
 * fields 1 and 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Melmetra.GearJackBH
{
    [ProtoContract]
    public class DataPrefs
    {
        /// <summary>
        /// Both dictionaries start empty, so a new instance never holds null maps.
        /// </summary>
        [ProtoMember(1)]
        public Dictionary<string, Int32> IntData = new Dictionary<string, Int32>();
        [ProtoMember(2)]
        public Dictionary<string, String> StringData = new Dictionary<string, String>();
    }
}
