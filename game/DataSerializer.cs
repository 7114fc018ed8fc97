/*
 * Maps a DataPrefs object to and from protobuf wire format as a hand-written protobuf-net
 * TypeModel. Each entry of its int dictionary is written as a length-prefixed sub-message under
 * field 1, and each entry of its string dictionary under field 2. Each sub-message holds the key
 * as field 1 and the value as field 2. Serialize and Deserialize pick the Write or Read overload
 * by the key that GetKeyImpl returns, which is the type's index in knownTypes. Reading merges
 * entries into any dictionaries the target object already holds.
 */
using System;
using System.Collections.Generic;
using Melmetra.GearJackBH;
using ProtoBuf;
using ProtoBuf.Meta;

public sealed class DataSerializer : TypeModel
{
    /// <summary>
    /// The order here fixes the keys 0, 1 and 2 that the switches in Serialize and Deserialize rely
    /// on, so the array and those switches must change together.
    /// </summary>
    private static readonly Type[] knownTypes = new Type[]
    {
        typeof(DataPrefs), typeof(KeyValuePair<string,int>), typeof(KeyValuePair<string,string>)
    };
    private static void Write(DataPrefs obj, ProtoWriter writer)
    {
        // Only the exact DataPrefs type is accepted, and a subclass instance is rejected before
        // anything is written.
        if(!object.ReferenceEquals(obj.GetType(), typeof(DataPrefs))) TypeModel.ThrowUnexpectedSubtype(typeof(DataPrefs), obj.GetType());
        {
            Dictionary<string,int> intData = obj.IntData;
            // A null dictionary writes nothing, so on reading it stays null unless entries for it
            // are present.
            if(intData != null)
            {
                foreach(KeyValuePair<string,int> intItem in intData)
                {
                    // For example, an IntData of {"score": 5} writes one field-1 header, and
                    // inside that sub-message a string "score" under field 1 and a varint 5 under
                    // field 2.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
                    SubItemToken intToken = ProtoWriter.StartSubItem(null, writer);
                    Write(intItem, writer);
                    ProtoWriter.EndSubItem(intToken, writer);
                }
            }
            Dictionary<string,string> stringData = obj.StringData;
            if(stringData != null)
            {
                foreach(KeyValuePair<string,string> stringItem in stringData)
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
                    SubItemToken stringToken = ProtoWriter.StartSubItem(null, writer);
                    Write(stringItem, writer);
                    ProtoWriter.EndSubItem(stringToken, writer);
                }
            }
        }
    }
    /// <summary>
    /// Returns the passed object with entries added, or a new DataPrefs if obj was null, and never
    /// returns null.
    /// </summary>
    private static DataPrefs Read(DataPrefs obj, ProtoReader reader)
    {
        int field;
        while((field = reader.ReadFieldHeader()) > 0)
        switch(field)
        {
            case 1:
                if(obj == null)
                {
                    obj = new DataPrefs();
                    ProtoReader.NoteObject(obj, reader);
                }
                // If field-1 runs are separated by other fields, this case runs again and reuses
                // the dictionary stored on the first pass, so all the entries end up in one
                // dictionary.
                Dictionary<string,int> intData = obj.IntData;
                Dictionary<string,int> originalIntData = intData;
                if(intData == null)
                {
                    intData = new Dictionary<string,int>();
                }
                int fieldNumber = reader.FieldNumber;
                // A do-while loop is used because the header of the first entry has already been
                // read. TryReadFieldHeader only moves on while the next header is the same field
                // number.
                do
                {
                    SubItemToken intToken = ProtoReader.StartSubItem(reader);
                    KeyValuePair<string,int> intItem = Read(default(KeyValuePair<string,int>), reader);
                    ProtoReader.EndSubItem(intToken, reader);
                    ((ICollection<KeyValuePair<string,int>>)intData).Add(intItem);
                } while (reader.TryReadFieldHeader(fieldNumber));
                // The setter runs only when a new dictionary was made here. An existing dictionary
                // has been filled in place.
                if(!object.ReferenceEquals(originalIntData, intData))
                {
                    obj.IntData = intData;
                }
            break;
            case 2:
                if(obj == null)
                {
                    obj = new DataPrefs();
                    ProtoReader.NoteObject(obj, reader);
                }
                Dictionary<string,string> stringData = obj.StringData;
                Dictionary<string,string> originalStringData = stringData;
                if(stringData == null)
                {
                    stringData = new Dictionary<string,string>();
                }
                fieldNumber = reader.FieldNumber;
                do
                {
                    SubItemToken stringToken = ProtoReader.StartSubItem(reader);
                    KeyValuePair<string,string> stringItem = Read(default(KeyValuePair<string,string>), reader);
                    ProtoReader.EndSubItem(stringToken, reader);
                    ((ICollection<KeyValuePair<string,string>>)stringData).Add(stringItem);
                } while (reader.TryReadFieldHeader(fieldNumber));
                if(!object.ReferenceEquals(originalStringData, stringData))
                {
                    obj.StringData = stringData;
                }
            break;
            default:
                if(obj == null)
                {
                    obj = new DataPrefs();
                    ProtoReader.NoteObject(obj, reader);
                }
                reader.SkipField();
            break;
        }
        // A message with no fields still produces an empty DataPrefs rather than null.
        if(obj == null)
        {
            obj = new DataPrefs();
            ProtoReader.NoteObject(obj, reader);
        }
        return obj;
    }
    protected override int GetKeyImpl(Type type)
    {
        // Unknown types give -1, which hits the default branch of both switches.
        return ((System.Collections.IList)knownTypes).IndexOf(type);
    }
    protected override void Serialize(int key, object value, ProtoWriter dest)
    {
        switch(key)
        {
            case 0: Write((DataPrefs)value, dest); break;
            case 1: Write((KeyValuePair<string,int>)value, dest); break;
            case 2: Write((KeyValuePair<string,string>)value, dest); break;
            default: break;
        }
    }
    protected override object Deserialize(int key, object value, ProtoReader source)
    {
        switch(key)
        {
            case 0: return Read((DataPrefs)value, source);
            // A boxed null cannot be unboxed to a struct, so a default pair is used as the
            // starting point instead.
            case 1: return Read(value is null ? new KeyValuePair<string,int>() : (KeyValuePair<string,int>)value, source);
            case 2: return Read(value is null ? new KeyValuePair<string,string>() : (KeyValuePair<string,string>)value, source);
            default: return null;
        }
    }
    private static void Write(KeyValuePair<string,int> item, ProtoWriter writer)
    {
        string itemKey = item.Key;
        if(itemKey != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(itemKey, writer);
        }
        // The int value is written even when it is 0, while a null key is left out.
        ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
        ProtoWriter.WriteInt32(item.Value, writer);
    }
    private static KeyValuePair<string,int> Read(KeyValuePair<string,int> item, ProtoReader reader)
    {
        // Fields missing from the stream keep the values of the incoming item, so a default item
        // read without field 1 gives a null key and 0.
        string key = item.Key;
        int value = item.Value;
        try
        {
            int field;
            while((field = reader.ReadFieldHeader()) > 0)
            switch(field)
            {
                // A null read result does not overwrite a key that is already set.
                case 1: { string readKey = reader.ReadString(); if (readKey != null) key = readKey; } break;
                case 2: value = reader.ReadInt32(); break;
                default: reader.SkipField(); break;
            }
        }
        finally
        {
           // The pair is rebuilt from the locals, because KeyValuePair is immutable and cannot be
           // updated field by field.
           item = new KeyValuePair<string,int>(key, value);
        }
        return item;
    }
    private static void Write(KeyValuePair<string,string> item, ProtoWriter writer)
    {
        string itemKey = item.Key;
        if(itemKey != null)
        {
            ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
            ProtoWriter.WriteString(itemKey, writer);
        }
        // A null value is left out, so it reads back as the incoming item's value, which is null
        // for a default item.
        string itemValue = item.Value;
        if(itemValue != null)
        {
            ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
            ProtoWriter.WriteString(itemValue, writer);
        }
    }
    private static KeyValuePair<string,string> Read(KeyValuePair<string,string> item, ProtoReader reader)
    {
        string key = item.Key;
        string value = item.Value;
        try
        {
            int field;
            while((field = reader.ReadFieldHeader()) > 0)
            switch(field)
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
