/*
 * Converts integers to and from uppercase hexadecimal text. Encode(string) first parses a decimal
 * string and returns an empty string if it is not a valid int. Decode returns 0 for text that is
 * not hex, for example "FF" gives 255 and "G1" gives 0.
 */
using UnityEngine;
using System.Globalization;

namespace Meltenix.Transcoding
{
    public class Hex
    {
        public static string Encode(string n)
        {
            int temp;
            if (int.TryParse(n, out temp))
            {
                return Encode(temp);
            }

            return string.Empty;
        }

        public static string Encode(int n)
        {

            return n.ToString("X");
        }

        public static int Decode(string n)
        {
            try
            {
                return int.Parse(n, NumberStyles.HexNumber);
            }
            catch
            {
                return 0;
            }
        }
    }
}
