using System;
using System.Collections.Generic;
using ProtoBuf.Meta;

/// <summary>
/// Serializes DataPrefs without reflection. Its type keys come from the position of each type in
/// knownTypes.
/// </summary>
public sealed class DataSerializer : TypeModel
{
    /// <summary>
    /// The index of each type here is the key that Serialize and Deserialize switch on: 0 for
    /// DataPrefs, 1 for the int pair and 2 for the string pair. Reordering or inserting entries
    /// changes which Write or Read runs for a type.
    /// </summary>
    private static readonly Type[] knownTypes = new Type[]
    {
        typeof(global::Melmetra.GearJackBH.DataPrefs), typeof(KeyValuePair<string,int>), typeof(KeyValuePair<string,string>)
    };
    private static void Write(global::Melmetra.GearJackBH.DataPrefs obj, global::ProtoBuf.ProtoWriter writer)
    {
        // Only the exact DataPrefs type is accepted. A subclass would have its extra members
        // silently dropped, so it is rejected.
        if(object.ReferenceEquals(obj.GetType(), typeof(global::Melmetra.GearJackBH.DataPrefs))) {} else {global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Melmetra.GearJackBH.DataPrefs), obj.GetType());}
        {
            Dictionary<string,int> intData = obj.IntData;
            // A null dictionary writes no field 1 at all, the same as an empty one.
            if((intData != null))
            {
                Dictionary<string,int> intMap = intData;
                foreach(KeyValuePair<string,int> intItem in intMap)
                {
                    // Each entry becomes its own field-1 sub-message, the protobuf map layout: key
                    // in field 1, value in field 2.
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken intToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(intItem, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(intToken, writer);
                }
            }
            Dictionary<string,string> stringData = obj.StringData;
            if((stringData != null))
            {
                Dictionary<string,string> stringMap = stringData;
                foreach(KeyValuePair<string,string> stringItem in stringMap)
                {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
                    global::ProtoBuf.SubItemToken stringToken = global::ProtoBuf.ProtoWriter.StartSubItem(null, writer);
                    Write(stringItem, writer);
                    global::ProtoBuf.ProtoWriter.EndSubItem(stringToken, writer);
                }
            }
        }
    }
    /// <summary>
    /// Fields may arrive in any order and may repeat. The object is only created once a field or
    /// the end of input is reached, so even an empty message returns a non-null DataPrefs.
    /// </summary>
    private static global::Melmetra.GearJackBH.DataPrefs Read(global::Melmetra.GearJackBH.DataPrefs obj, global::ProtoBuf.ProtoReader reader)
    {
        int num;
        while((num = reader.ReadFieldHeader()) > 0)
        switch(num)
        {
            case 1:
                if((EqualityComparer<global::Melmetra.GearJackBH.DataPrefs>.Default).Equals(obj, default(global::Melmetra.GearJackBH.DataPrefs)))
                {
                    global::Melmetra.GearJackBH.DataPrefs created = new global::Melmetra.GearJackBH.DataPrefs();
                    // Registers the new instance with the reader before its fields are filled, as
                    // protobuf-net reference tracking expects.
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = (global::Melmetra.GearJackBH.DataPrefs)created;
                }
                // Entries are added to any dictionary the object already holds. It is assigned
                // back only when a new one had to be created.
                Dictionary<string,int> intData = obj.IntData;
                Dictionary<string,int> originalIntData = intData;
                if((intData == null))
                {
                    intData = new Dictionary<string,int>();
                }
                int fieldNumber = reader.FieldNumber;
                // Consecutive entries of the same field are read in one pass. Each entry is a
                // length-delimited pair message.
                do
                {
                    global::ProtoBuf.SubItemToken intToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    KeyValuePair<string,int> intItem = Read(default(KeyValuePair<string,int>), reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(intToken, reader);
                    ((ICollection<KeyValuePair<string,int>>)intData).Add(intItem);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if(!object.ReferenceEquals(originalIntData, intData))
                {
                    obj.IntData = intData;
                }
            break;
            case 2:
                if((EqualityComparer<global::Melmetra.GearJackBH.DataPrefs>.Default).Equals(obj, default(global::Melmetra.GearJackBH.DataPrefs)))
                {
                    global::Melmetra.GearJackBH.DataPrefs created = new global::Melmetra.GearJackBH.DataPrefs();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = (global::Melmetra.GearJackBH.DataPrefs)created;
                }
                Dictionary<string,string> stringData = obj.StringData;
                Dictionary<string,string> originalStringData = stringData;
                if((stringData == null))
                {
                    stringData = new Dictionary<string,string>();
                }
                fieldNumber = reader.FieldNumber;
                do
                {
                    global::ProtoBuf.SubItemToken stringToken = global::ProtoBuf.ProtoReader.StartSubItem(reader);
                    KeyValuePair<string,string> stringItem = Read(default(KeyValuePair<string,string>), reader);
                    global::ProtoBuf.ProtoReader.EndSubItem(stringToken, reader);
                    ((ICollection<KeyValuePair<string,string>>)stringData).Add(stringItem);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if(!object.ReferenceEquals(originalStringData, stringData))
                {
                    obj.StringData = stringData;
                }
            break;
            default:
                if((EqualityComparer<global::Melmetra.GearJackBH.DataPrefs>.Default).Equals(obj, default(global::Melmetra.GearJackBH.DataPrefs)))
                {
                    global::Melmetra.GearJackBH.DataPrefs created = new global::Melmetra.GearJackBH.DataPrefs();
                    global::ProtoBuf.ProtoReader.NoteObject(created, reader);
                    obj = (global::Melmetra.GearJackBH.DataPrefs)created;
                }
                // Unknown field numbers are skipped, so data carrying extra fields still loads.
                reader.SkipField();
            break;
        }
        if((EqualityComparer<global::Melmetra.GearJackBH.DataPrefs>.Default).Equals(obj, default(global::Melmetra.GearJackBH.DataPrefs)))
        {
            global::Melmetra.GearJackBH.DataPrefs created = new global::Melmetra.GearJackBH.DataPrefs();
            global::ProtoBuf.ProtoReader.NoteObject(created, reader);
            obj = (global::Melmetra.GearJackBH.DataPrefs)created;
        }
        return (global::Melmetra.GearJackBH.DataPrefs)obj;
    }
    /// <summary>
    /// IndexOf returns -1 for a type not in knownTypes. Serialize and Deserialize have no case for
    /// -1, so such a key writes nothing and reads back null.
    /// </summary>
    protected override int GetKeyImpl(Type type)
    {
        return ((System.Collections.IList)knownTypes).IndexOf(type);
    }
    protected override void Serialize(int key, object value, global::ProtoBuf.ProtoWriter dest)
    {
        switch(key)
        {
            case 0: Write((global::Melmetra.GearJackBH.DataPrefs)value, dest); break;
            case 1: Write((KeyValuePair<string,int>)value, dest); break;
            case 2: Write((KeyValuePair<string,string>)value, dest); break;
            default: break;
        }
    }
    protected override object Deserialize(int key, object value, global::ProtoBuf.ProtoReader source)
    {
        switch(key)
        {
            case 0: return Read((global::Melmetra.GearJackBH.DataPrefs)value, source);
            // Unboxing null to a struct throws, so a missing value is replaced by an empty pair
            // first.
            case 1: return Read(value is null ? new KeyValuePair<string,int>() : (KeyValuePair<string,int>)value, source);
            case 2: return Read(value is null ? new KeyValuePair<string,string>() : (KeyValuePair<string,string>)value, source);
            default: return null;
        }
    }
    private static void Write(global::System.Collections.Generic.KeyValuePair<string,int> item, global::ProtoBuf.ProtoWriter writer)
    {
        string itemKey = item.Key;
        if((itemKey != null))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(itemKey, writer);
        }
        // The value is always written, even when it is 0. Only a null key is left out.
        int itemValue = item.Value;
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, writer);
        global::ProtoBuf.ProtoWriter.WriteInt32(itemValue, writer);
    }
    /// <summary>
    /// Reading starts from the passed-in pair, so a field absent from the input keeps that pair's
    /// value. For a default pair that is a null key or a value of 0.
    /// </summary>
    private static KeyValuePair<string,int> Read(KeyValuePair<string,int> item, global::ProtoBuf.ProtoReader reader)
    {
        string key = item.Key;
        int value = item.Value;
        try
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            switch(num)
            {
                // A null read result never overwrites a key that is already set.
                case 1: { string readKey = reader.ReadString(); if (readKey != null) key = readKey; } break;
                case 2: value = reader.ReadInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        finally
        {
           // The pair is rebuilt in finally so the fields read so far are applied, even when
           // reading stops part way.
           item = new KeyValuePair<string,int>(key, value);
        }
        return item;
    }
    private static void Write(global::System.Collections.Generic.KeyValuePair<string,string> item, global::ProtoBuf.ProtoWriter writer)
    {
        string itemKey = item.Key;
        if((itemKey != null))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(itemKey, writer);
        }
        string itemValue = item.Value;
        // A null value is omitted and comes back as the starting pair's value on read.
        if((itemValue != null))
        {
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, writer);
            global::ProtoBuf.ProtoWriter.WriteString(itemValue, writer);
        }
    }
    private static KeyValuePair<string,string> Read(KeyValuePair<string,string> item, global::ProtoBuf.ProtoReader reader)
    {
        string key = item.Key;
        string value = item.Value;
        try
        {
            int num;
            while((num = reader.ReadFieldHeader()) > 0)
            switch(num)
            {
                case 1: { string readKey = reader.ReadString(); if (readKey != null) key = readKey; } break;
                case 2: { string readValue = reader.ReadString(); if (readValue != null) value = readValue; } break;
                default: reader.SkipField(); break;
            }
        }
        finally
        {
           item = new KeyValuePair<string,string>(key, value);
        }
        return item;
    }
}
