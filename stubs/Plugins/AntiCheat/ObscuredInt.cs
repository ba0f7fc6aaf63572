// Stand-in for the Anti-Cheat Toolkit: ObscuredInt, an int kept as is, that converts, compares and counts like an int (written from its callers in src/).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable, System.Text.Json.Serialization.JsonConverter(typeof(ObscuredIntJson))]
    public struct ObscuredInt
    {
        private int value;

        private ObscuredInt(int value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredInt(int value)
        {
            return new ObscuredInt(value);
        }

        public static implicit operator int(ObscuredInt obscured)
        {
            return obscured.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredInt && value.Equals(((ObscuredInt)obj).value);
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
