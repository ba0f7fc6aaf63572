// Stand-in for the Anti-Cheat Toolkit: ObscuredLong, a long kept as is, that converts, compares and counts like a long (written from its callers in src/).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable, System.Text.Json.Serialization.JsonConverter(typeof(ObscuredLongJson))]
    public struct ObscuredLong
    {
        private long value;

        private ObscuredLong(long value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredLong(long value)
        {
            return new ObscuredLong(value);
        }

        public static implicit operator long(ObscuredLong obscured)
        {
            return obscured.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredLong && value.Equals(((ObscuredLong)obj).value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }
    }
}
