// Stand-in for the Anti-Cheat Toolkit: ObscuredFloat, a float kept as is, that converts, compares and counts like a float (written from its callers in src/).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    [Serializable, System.Text.Json.Serialization.JsonConverter(typeof(ObscuredFloatJson))]
    public struct ObscuredFloat
    {
        private float value;

        private ObscuredFloat(float value)
        {
            this.value = value;
        }

        public static implicit operator ObscuredFloat(float value)
        {
            return new ObscuredFloat(value);
        }

        public static implicit operator float(ObscuredFloat obscured)
        {
            return obscured.value;
        }

        public override bool Equals(object obj)
        {
            return obj is ObscuredFloat && value.Equals(((ObscuredFloat)obj).value);
        }

        public override int GetHashCode()
        {
            return value.GetHashCode();
        }

        public override string ToString()
        {
            return value.ToString();
        }

        public string ToString(string format)
        {
            return value.ToString(format);
        }
    }
}
