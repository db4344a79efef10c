/*
 * Turns a raw MCCS capability string into an MccsCapabilities object without throwing: unbalanced
 * parentheses or a malformed vcp list yields MccsCapabilities.Empty. Parse strips an optional
 * outer group, then walks name(body) segments, keeping the model text and passing the vcp body to
 * ParseVcpSegment, which passes each parenthesised value list to ParseValueList.
 * TryReadBalancedGroup is the shared step that finds the matching close parenthesis and the index
 * to resume scanning from.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

namespace MonitorSwitcher.Core.Ddc;

/// <summary>
/// Parses the MCCS capability string a monitor exposes:
/// <c>(prot(monitor)type(LCD)model(...)vcp(10 12 14(05 08 0B) ...)mccs_ver(2.2))</c>.
/// The <c>vcp()</c> segment lists the VCP codes the monitor implements; for NON_CONTINUOUS
/// codes it carries the discrete values the monitor accepts — e.g. <c>14(05 08 0B)</c>.
/// </summary>
public static class MccsCapabilitiesParser
{
    /// <summary>
    /// Parses a raw capability string. Never throws: a malformed string yields
    /// <see cref="MccsCapabilities.Empty"/>. When the string starts with <c>(</c>, it has to
    /// form one balanced <c>(…)</c> group with nothing after it.
    /// </summary>
    public static MccsCapabilities Parse(string? raw)
    {
        if (string.IsNullOrWhiteSpace(raw))
        {
            return MccsCapabilities.Empty;
        }

        string text = raw.Trim();
        if (text[0] == '(')
        {
            // The outer group must close and be followed only by whitespace, so "(vcp(10))x"
            // returns Empty.
            if (!TryReadBalancedGroup(text, 0, out string outer, out int afterOuter) || HasContentBeyond(text, afterOuter))
            {
                return MccsCapabilities.Empty;
            }

            text = outer;
        }

        string? model = null;
        Dictionary<byte, IReadOnlyList<uint>>? vcpCodes = null;
        int i = 0;
        while (i < text.Length)
        {
            if (char.IsWhiteSpace(text[i]))
            {
                i++;
                continue;
            }

            int nameStart = i;
            while (i < text.Length && text[i] != '(' && !char.IsWhiteSpace(text[i]))
            {
                i++;
            }

            // A bare token such as "monitor" in "prot monitor" is skipped; the scan has already
            // stopped on whitespace or the end, so the loop still advances. A space before "("
            // leaves the name empty, and that segment is then read but ignored.
            if (i >= text.Length || text[i] != '(')
            {
                continue;
            }

            string name = text[nameStart..i];
            if (!TryReadBalancedGroup(text, i, out string body, out int next))
            {
                return MccsCapabilities.Empty;
            }

            i = next;
            // Names match case-insensitively, unknown names are ignored, and a later vcp segment
            // replaces an earlier one.
            switch (name.ToLowerInvariant())
            {
                case "model":
                    model = body.Trim();
                    break;
                case "vcp":
                    vcpCodes = ParseVcpSegment(body);
                    if (vcpCodes == null)
                    {
                        return MccsCapabilities.Empty;
                    }

                    break;
            }
        }

        // Without a vcp segment the dictionary is empty, so IsEmpty is true even when a model was
        // found.
        return new MccsCapabilities(model, vcpCodes ?? new Dictionary<byte, IReadOnlyList<uint>>());
    }

    private static Dictionary<byte, IReadOnlyList<uint>>? ParseVcpSegment(string body)
    {
        var result = new Dictionary<byte, IReadOnlyList<uint>>();
        int i = 0;
        while (i < body.Length)
        {
            if (char.IsWhiteSpace(body[i]))
            {
                i++;
                continue;
            }

            int start = i;
            while (i < body.Length && IsHexDigit(body[i]))
            {
                i++;
            }

            int length = i - start;
            // A code must be one or two hex digits; any other character, such as a comma, gives
            // length 0 and rejects the whole segment. For "10 12 14(05 08)" the codes are 0x10 and
            // 0x12 with null values and 0x14 with [5, 8].
            if (length is 0 or > 2)
            {
                return null;
            }

            byte code = byte.Parse(body.AsSpan(start, length), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            IReadOnlyList<uint>? values = null;
            if (i < body.Length && body[i] == '(')
            {
                if (!TryReadBalancedGroup(body, i, out string list, out int next))
                {
                    return null;
                }

                i = next;
                values = ParseValueList(list);
                if (values == null)
                {
                    return null;
                }
            }

            // Codes without a list are stored with a null value, which AllowedValues returns
            // as-is; a repeated code keeps its last entry.
            result[code] = values!;
        }

        return result;
    }

    private static IReadOnlyList<uint>? ParseValueList(string list)
    {
        var values = new List<uint>();
        int i = 0;
        while (i < list.Length)
        {
            if (char.IsWhiteSpace(list[i]))
            {
                i++;
                continue;
            }

            int start = i;
            while (i < list.Length && IsHexDigit(list[i]))
            {
                i++;
            }

            // Up to eight hex digits always fit in a uint. A nested "(" or other non-hex character
            // stops the scan with i == start and rejects the list, while "()" gives an empty list
            // rather than null.
            if (i == start || i - start > 8 || !uint.TryParse(list.AsSpan(start, i - start), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out uint value))
            {
                return null;
            }

            values.Add(value);
        }

        return values;
    }

    /// <summary>
    /// Reads the group whose opening parenthesis sits at <paramref name="openParen"/>,
    /// returning the text between the balanced parentheses and the index after the close.
    /// </summary>
    private static bool TryReadBalancedGroup(string text, int openParen, out string content, out int end)
    {
        content = string.Empty;
        end = openParen;
        int depth = 0;
        // Depth counting skips nested groups: for "a(b(c))d" with openParen 1, content is "b(c)"
        // and end is 7. If depth never returns to zero, the result is false.
        for (int i = openParen; i < text.Length; i++)
        {
            if (text[i] == '(')
            {
                depth++;
            }
            else if (text[i] == ')')
            {
                depth--;
                if (depth == 0)
                {
                    content = text[(openParen + 1)..i];
                    end = i + 1;
                    return true;
                }
            }
        }

        return false;
    }

    private static bool HasContentBeyond(string text, int index)
    {
        for (int i = index; i < text.Length; i++)
        {
            if (!char.IsWhiteSpace(text[i]))
            {
                return true;
            }
        }

        return false;
    }

    private static bool IsHexDigit(char c)
    {
        // Only ASCII hex digits in either case are accepted.
        return c is >= '0' and <= '9' or >= 'a' and <= 'f' or >= 'A' and <= 'F';
    }
}
