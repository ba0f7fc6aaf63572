// Stand-in for the Unity community JsonFormatter script: JsonFormatter, lays JSON text out over indented lines (written from its callers in src/).
using System.Text;

public static class JsonFormatter
{
    const string Indent = "    ";

    public static string PrettyPrint(string json)
    {
        StringBuilder result = new StringBuilder();
        int depth = 0;
        bool inString = false, escaped = false;
        foreach (char c in json)
        {
            if (inString)
            {
                result.Append(c);
                inString = escaped || c != '"';
                escaped = !escaped && c == '\\';
                continue;
            }
            switch (c)
            {
                case '"':
                    inString = true;
                    result.Append(c);
                    break;
                case '{':
                case '[':
                    result.Append(c).Append('\n').Insert(result.Length, Indent, ++depth);
                    break;
                case '}':
                case ']':
                    result.Append('\n').Insert(result.Length, Indent, --depth).Append(c);
                    break;
                case ',':
                    result.Append(c).Append('\n').Insert(result.Length, Indent, depth);
                    break;
                case ':':
                    result.Append(": ");
                    break;
                default:
                    if (!char.IsWhiteSpace(c))
                    {
                        result.Append(c);
                    }
                    break;
            }
        }
        return result.ToString();
    }
}
