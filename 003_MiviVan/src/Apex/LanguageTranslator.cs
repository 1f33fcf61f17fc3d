/*
 * Maps each enum member to text from Language.Lookup, keyed by the member's integer value, after
 * dropping a listed leading word from the member name.
 */
using System;
using System.Collections.Generic;

namespace Apex
{
    public class LanguageTranslator
    {
        Dictionary<int, string> lookup = new Dictionary<int, string>();

        public LanguageTranslator(Type enumType)
        {
            var array = Enum.GetValues(enumType);

            var removelist = new[] { "AmbientShading", "Hidden", "Transparent", "Solid", "Toggle", "Multisampling", "File", "Window" };

            foreach (var item in array)
            {
                var s = item.ToString();

                foreach (var remove in removelist)
                {
                    // A prefix is dropped only when a non-lowercase character follows it, so
                    // "WindowSize" becomes "Size" while "Windowed" stays whole.
                    if (s.StartsWith(remove) && s.Length > remove.Length && !char.IsLower(s[remove.Length]))
                    {
                        s = s.Substring(remove.Length);
                    }
                }

                lookup[(int)item] = Language.Lookup(s);
            }
        }

        public string LookUp(int value)
        {
            // Unknown values yield "#" and the number, e.g. 7 gives "#7".
            if (!lookup.TryGetValue(value, out var result))
                result = "#" + value;
            return result;
        }
    }
}
