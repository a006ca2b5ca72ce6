// Stand-in for the SDKs' parameter classes (the Java side): objects whose fields, getters and
// setters only keep the values set (a getter of a value never set gives Java's default).
using System.Collections.Generic;
using Android.Host;

namespace CardReaderSdk
{
    [JavaClass("com/brivovo/emv/EMVApp")]
    [JavaClass("com/brivovo/emv/EMVCapk")]
    [JavaClass("com/brivovo/emv/EMVRevoc")]
    [JavaClass("com/brivovo/emv/EMVResponse")]
    [JavaClass("com/lorvatec/sdk/emv/EmvApp")]
    [JavaClass("com/lorvatec/sdk/emv/EmvCapk")]
    [JavaClass("com/lorvatec/sdk/emv/EmvTransParam")]
    public class Bean : JavaObject
    {
        readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public object this[string name]
        {
            get { lock (values) return values.TryGetValue(name, out var v) ? v : null; }
        }

        protected override bool Answer(string member, object[] args, out object result)
        {
            result = null;
            int dot = member.IndexOf('.');
            string name = member.Substring(0, dot), signature = member.Substring(dot + 1);
            bool field = signature[0] != '(';
            string key = field ? name : name.StartsWith("get") || name.StartsWith("set") ? name.Substring(3) : name.StartsWith("is") ? name.Substring(2) : null;
            bool set = field ? args.Length == 1 : name.StartsWith("set") && args.Length == 1;
            if (key == null || (!set && args.Length != 0)) return false;
            lock (values)
                if (set) values[key] = args[0];
                else result = values.TryGetValue(key, out var v) ? v : Default(field ? signature : signature.Substring(signature.IndexOf(')') + 1));
            return true;
        }

        static object Default(string type) => type[0] switch
        {
            'Z' => false, 'B' => (sbyte)0, 'C' => '\0', 'S' => (short)0, 'I' => 0, 'J' => 0L, 'F' => 0f, 'D' => 0d, _ => null,
        };
    }
}
