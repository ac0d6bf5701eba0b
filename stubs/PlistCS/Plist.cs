// Stand-in for PlistCS.Plist (the small plist reader shipped as source in Unity projects): hands on to the NuGet
// package plist-cil and turns its tree into List<object>, Dictionary<string, object>, string, int/long, double,
// bool, byte[] and DateTime.
using System.Collections.Generic;
using Claunia.PropertyList;

namespace PlistCS
{
    public static class Plist
    {
        public static object readPlist(byte[] data)
        {
            return Convert(PropertyListParser.Parse(data));
        }

        public static object readPlist(string path)
        {
            return Convert(PropertyListParser.Parse(path));
        }

        private static object Convert(NSObject node)
        {
            NSDictionary dictionary = node as NSDictionary;
            if (dictionary != null)
            {
                Dictionary<string, object> result = new Dictionary<string, object>();
                foreach (KeyValuePair<string, NSObject> entry in dictionary)
                {
                    result[entry.Key] = Convert(entry.Value);
                }
                return result;
            }
            // Arrays and sets both read as lists.
            IEnumerable<NSObject> items = node as NSArray ?? (IEnumerable<NSObject>)(node as NSSet);
            if (items != null)
            {
                List<object> result = new List<object>();
                foreach (NSObject item in items)
                {
                    result.Add(Convert(item));
                }
                return result;
            }
            NSString text = node as NSString;
            if (text != null)
            {
                return text.Content;
            }
            NSNumber number = node as NSNumber;
            if (number != null)
            {
                if (number.isBoolean())
                {
                    return number.ToBool();
                }
                if (number.isInteger())
                {
                    long value = number.ToLong();
                    if (value >= int.MinValue && value <= int.MaxValue)
                    {
                        return (int)value;
                    }
                    return value;
                }
                return number.ToDouble();
            }
            NSData bytes = node as NSData;
            if (bytes != null)
            {
                return bytes.Bytes;
            }
            NSDate date = node as NSDate;
            if (date != null)
            {
                return date.Date;
            }
            UID uid = node as UID;
            if (uid != null)
            {
                return uid.Bytes;
            }
            return null;
        }
    }
}
