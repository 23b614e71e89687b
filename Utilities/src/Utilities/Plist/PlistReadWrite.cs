/*
 * Converts between plist-cil's NSObject tree and plain .NET values, so callers can treat a
 * property list as nested Dictionary<string, object> and List<object>. Reading parses a file or a
 * byte array and maps the result through ToObject. Writing maps a value through ToNSObject and
 * produces the binary format. PListReadWrite is an empty subclass, so the same static methods can
 * be called under either spelling.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Claunia.PropertyList;

namespace Utilities.Plist
{
    /// <summary>
    /// Reads a property list (binary, XML or ASCII) into Dictionary&lt;string, object&gt; / List&lt;object&gt; /
    /// plain values, and writes such values back as a binary or XML property list (plist-cil does the format work).
    /// </summary>
    public class PlistReadWrite
    {
        public static object readPlist(string path)
        {
            return ToObject(PropertyListParser.Parse(new FileInfo(path)));
        }

        public static object readPlist(byte[] data)
        {
            return ToObject(PropertyListParser.Parse(data));
        }

        public static void writeBinary(object value, string path)
        {
            BinaryPropertyListWriter.Write(new FileInfo(path), ToNSObject(value));
        }

        private static object ToObject(NSObject value)
        {
            switch (value)
            {
                case NSDictionary dict:
                    // Produces exactly Dictionary<string, object>, the type that ConfigTool's
                    // casts and pattern checks expect for every nested section.
                    return dict.ToDictionary(p => p.Key, p => ToObject(p.Value));
                case NSArray array:
                    return array.Select(ToObject).ToList();
                case NSSet set:
                    // Sets come back as lists, in the order AllObjects returns their items.
                    return set.AllObjects().Select(ToObject).ToList();
                case null:
                    return null;
                default:
                    // Leaf values such as strings, numbers, dates and data use plist-cil's own
                    // conversion.
                    return value.ToObject();
            }
        }

        private static NSObject ToNSObject(object value)
        {
            switch (value)
            {
                // A null value is written as an empty string, so it reads back as "" rather than
                // null.
                case null:
                    return new NSString(string.Empty);
                case NSObject ns:
                    return ns;
                // Case order matters: IDictionary, string and byte[] are all IEnumerable, so they
                // must be matched before the IEnumerable case or they would be written as arrays.
                case IDictionary dict:
                    var result = new NSDictionary();
                    foreach (DictionaryEntry entry in dict)
                        result.Add(entry.Key.ToString(), ToNSObject(entry.Value));
                    return result;
                case string s:
                    return new NSString(s);
                case byte[] bytes:
                    return new NSData(bytes);
                case IEnumerable list:
                    var array = new NSArray();
                    foreach (var item in list)
                        array.Add(ToNSObject(item));
                    return array;
                case Enum e:
                    // An enum is written as its 64-bit number, so it reads back as a number rather
                    // than an enum value.
                    return new NSNumber(Convert.ToInt64(e));
                default:
                    return NSObject.Wrap(value);
            }
        }
    }

    /// <summary>The same reader/writer under the spelling some callers use.</summary>
    public class PListReadWrite : PlistReadWrite
    {
    }
}
