/*
 * Maps a name string to a one-letter code: "H" when the name contains any of a fixed set of
 * substrings, and "C" otherwise. The class holds no state, so the static method can be called from
 * anywhere, in any order.
 */
using System;
using System.Data.Common;
using System.Linq;
using Discord;
using Discord.Commands;

namespace Primordial_Bot_V1.Checking
{
    class ConversionSystem
    {

        /// <summary>
        /// Every branch sets the same value, so the order of the checks does not change the result.
        /// A null argument throws on the first Contains call.
        /// </summary>
        public static string DinoType(string s)
        {
            // Default result when no substring matches; for example, "Rex" returns "C".
            string type = "C";
            // Contains is ordinal and case-sensitive, so "trike" yields "C" while "Trike" yields
            // "H".
            if (s.Contains("Ava"))
            {
                type = "H";
            }

            else if (s.Contains("Anky"))
            {
                type = "H";
            }

            else if (s.Contains("Trike"))
            {
                type = "H";
            }

            else if (s.Contains("Galli"))
            {
                type = "H";
            }

            else if (s.Contains("Diablo"))
            {
                type = "H";
            }

            else if (s.Contains("Maia"))
            {
                type = "H";
            }

            else if (s.Contains("Pachy"))
            {
                type = "H";
            }

            else if (s.Contains("Para"))
            {
                type = "H";
            }

            else if (s.Contains("Dryo"))
            {
                type = "H";
            }

            else if (s.Contains("Theri"))
            {
                type = "H";
            }

            else if (s.Contains("Stego"))
            {
                type = "H";
            }

            else if (s.Contains("Shant"))
            {
                type = "H";
            }

            else if (s.Contains("Cama"))
            {
                type = "H";
            }

            else if (s.Contains("Oro"))
            {
                type = "H";
            }
            else if (s.Contains("Taco"))
            {
                type = "H";
            }

            else if (s.Contains("Pue"))
            {
                type = "H";
            }

            // The result is only ever "H" or "C".
            return type;
        }
    }
}
