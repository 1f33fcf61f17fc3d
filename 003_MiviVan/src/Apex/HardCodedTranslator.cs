/*
 * Turns enum members into display strings: each name is split at its capitals, a listed leading
 * word is dropped, and the text is stored under the member's integer value.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace Apex
{
    public class HardCodedTranslator
    {
        public static string SplitWords(string camelCase)
        {
            // Inserts a space before each capital after the first character, e.g.
            // "AmbientShadingSolid" becomes "Ambient Shading Solid"; an empty string comes back
            // empty.
            var length = camelCase.Length;
            var targetLength = length;

            for (int i = 1; i < length; i++)
            {
                if (char.IsUpper(camelCase[i]))
                    targetLength++;
            }

            var result = new StringBuilder();
            result.Length = targetLength;

            // Writes from the end backwards so each character goes straight to its final slot, and
            // each capital past index 0 gets a space written just before it.
            for (int i = length - 1; i >= 0; i--)
            {
                result[--targetLength] = camelCase[i];
                if (char.IsUpper(camelCase[i]) && i > 0)
                    result[--targetLength] = ' ';
            }

            return result.ToString();
        }

        Dictionary<int, string> lookup = new Dictionary<int, string>();

        public HardCodedTranslator(Type enumType)
        {
            var array = Enum.GetValues(enumType);

            var removelist = new[] { "Ambient Shading ", "Hidden ", "Transparent ", "Solid ", "Toggle ", "Multisampling ", "File ", "Window " };

            foreach (var item in array)
            {
                var s = SplitWords(item.ToString());

                foreach (var remove in removelist)
                {
                    // Matching ignores case, and the trailing space in each prefix stops it
                    // matching the start of a longer word.
                    if (s.StartsWith(remove, StringComparison.CurrentCultureIgnoreCase))
                    {
                        s = s.Substring(remove.Length);
                    }
                }

                lookup[(int)item] = s;
            }
        }

        public string LookUp(int value)
        {
            if (!lookup.TryGetValue(value, out var result))
                result = "#" + value;
            return result;
        }
    }
}
