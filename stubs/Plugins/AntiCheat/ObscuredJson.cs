// Stand-in for the Anti-Cheat Toolkit: the Obscured types read and written as plain JSON numbers (the engine stand-in's table reader).
using System;
using System.Text.Json;
using System.Text.Json.Serialization;

namespace CodeStage.AntiCheat.ObscuredTypes
{
    internal sealed class ObscuredIntJson : JsonConverter<ObscuredInt>
    {
        public override ObscuredInt Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => reader.GetInt32();
        public override void Write(Utf8JsonWriter writer, ObscuredInt value, JsonSerializerOptions options) => writer.WriteNumberValue((int)value);
    }

    internal sealed class ObscuredFloatJson : JsonConverter<ObscuredFloat>
    {
        public override ObscuredFloat Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => reader.GetSingle();
        public override void Write(Utf8JsonWriter writer, ObscuredFloat value, JsonSerializerOptions options) => writer.WriteNumberValue((float)value);
    }

    internal sealed class ObscuredLongJson : JsonConverter<ObscuredLong>
    {
        public override ObscuredLong Read(ref Utf8JsonReader reader, Type type, JsonSerializerOptions options) => reader.GetInt64();
        public override void Write(Utf8JsonWriter writer, ObscuredLong value, JsonSerializerOptions options) => writer.WriteNumberValue((long)value);
    }
}
