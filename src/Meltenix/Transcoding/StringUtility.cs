/*
 * String helpers for splitting, for a run-length style compression of one repeated character, for
 * random codes and shuffles, and for keeping only English letters. The seeded variants save
 * UnityEngine.Random's global seed, set the given one, run the unseeded version, and then put the
 * saved seed back. CharUnzip reads the single-digit counts that CharZip writes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Meltenix.Transcoding
{
    public class StringUtility
    {

        /// <summary>
        /// Matches strings made only of digits, including the empty string; here it is applied to a
        /// single character.
        /// </summary>
        static Regex NumCheck = new Regex("^[0-9]*$");
/// <summary>
/// 分割
/// </summary>
/// <param name="data"></param>
/// <param name="split"></param>
/// <returns></returns>
        public static string[] Split(string data, string split)
        {
            List<string> all = new List<string>();

            int InitIndex = 0;
            string s;



            for (int i = 0; i < data.Length; i++)
            {
                // A match needs the first character to agree and the whole separator to fit before
                // the substring is compared, and split must be non-empty because split[0] is read.
                // Empty pieces are dropped, so Split("a,,b", ",") gives ["a", "b"].
                if (data[i] == split[0] && i + split.Length <= data.Length && data.Substring(i, split.Length) == split)
                {

                    s = data.Substring(InitIndex, i - InitIndex);
                    if (s != string.Empty)
                    {
                        all.Add(s);
                    }

                    // Jumps past the separator, so matches never overlap and the next piece starts
                    // right after it.
                    i += split.Length - 1;
                    InitIndex = i + 1;
                }
            }

            s = data.Substring(InitIndex);
            if (s != string.Empty)
            {
                all.Add(s);
            }
            return all.ToArray();
        }
/// <summary>
/// 指定分割
/// </summary>
/// <param name="data"></param>
/// <param name="s"></param>
/// <returns></returns>
        public static string[] IndexSplit(string data, char s)
        {

            List<string> all = new List<string>();

            // Splits only at the first occurrence and always returns two elements. For example,
            // "key=a=b" with '=' gives "key" and "a=b". Without the character, the second element
            // is empty.
            int i = data.IndexOf(s);
            if (i >= 0)
            {
                all.Add(data.Substring(0, i));
                all.Add(data.Substring(i + 1));
            }
            else
            {
                all.Add(data);
                all.Add(string.Empty);
            }
            return all.ToArray();
        }

        public static string[] LengthSplit(string data, int num)
        {
            // The array length is the ceiling of length/num, so 10 characters with num 4 give 3
            // pieces of 4, 4 and 2. num must be positive.
            string[] all = new string[Mathf.CeilToInt((float)data.Length / num)];

            int i = 0;
            while (data.Length > 0)
            {
                if (data.Length >= num)
                {
                    all[i] = data.Substring(0, num);
                    data = data.Substring(num);
                }
                else
                {
                    all[i] = data;
                    data = "";
                }
                i++;
            }

            return all;
        }


        public static string CharZip(string data, char zipChar )
        {
            string return_Data = string.Empty;
            int prefix = 0 ;

            for (int i = 0; i < data.Length; i++)
            {

                // Each run of zipChar becomes zipChar followed by the run's length, so "a0000b"
                // with '0' becomes "a04b". The inner loop counts at most 9, so a run of 12 becomes
                // "09" then "03".
                if( data[i] == zipChar){
                    return_Data += data.Substring(prefix, i - prefix);

                    int num = 0;

                    for( int j = 0; j <= 8 ; j++){
                        if( i + j < data.Length && data[i + j ] == zipChar){
                            num ++;
                        }else{
                            break;
                        }
                    }

                    // After this step, i sits on the last character of the run, and prefix marks
                    // where the next untouched text begins.
                    i += num -1;
                    prefix = i + 1;
                    return_Data += string.Empty + zipChar + num;
                }
            }

            return_Data += data.Substring(prefix);


            return return_Data;
        }



        public static string CharUnzip(string data, char zipChar )
        {
            string return_Data = string.Empty;
            int pos = 0 ;

            for (int i = 0; i < data.Length; i++)
            {
                // A zipChar followed by a digit d expands to d copies of zipChar, so "a04b" with
                // '0' gives back "a0000b". A zipChar followed by any other character, or at the
                // end of the text, is kept as it is.
                if (data[i] == zipChar && i + 1 < data.Length)
                {
                    string numstr = data[i+1] + string.Empty;

                    if( NumCheck.IsMatch(numstr)){
                        string part = string.Empty;

                        for (int j = 0; j < int.Parse(numstr); j++)
                        {
                            part += zipChar;
                        }


                        return_Data += data.Substring(pos, i - pos) + part;


                        // Skips the count digit, so it is not copied as text.
                        pos = i + 2;
                        i += 1;



                    }

                }
            }

            return_Data += data.Substring(pos);


            return return_Data;
        }


    /// <summary>
    /// 亂數出代碼
    /// </summary>
    /// <param name="CodeList"></param>
    /// <param name="length"></param>
    /// <returns></returns>
        public static string RandomCode(string CodeList,int length)
        {
            string Code = string.Empty;
            for (int i = 0; i < length; i++)
            {
                // With int bounds, Random.Range excludes its maximum, so every index of CodeList
                // can be picked. CodeList must not be empty when length is above 0.
                Code += CodeList[UnityEngine.Random.Range(0, CodeList.Length)];
            }
            return Code;
        }

        public static string RandomCode(string CodeList, int length, int seed)
        {
            int previousSeed =  UnityEngine.Random.seed;
            // Because the seed is set before generating, the same seed and inputs always give the
            // same code.
            UnityEngine.Random.seed = seed;
            string reCode = RandomCode(CodeList, length);
            UnityEngine.Random.seed = previousSeed;
            return reCode;
        }

       
        /// <summary>
        /// 亂數調換
        /// </summary>
        /// <param name="data"></param>
        /// <returns></returns>
        public static string RandomSort(string data)
        {
            string outdata = string.Empty;

            List<char> temp = new List<char>(data.ToCharArray());
            while (temp.Count > 0)
            {
                // Each step picks a random remaining character and removes it, so the result is a
                // permutation of data.
                int Index = UnityEngine.Random.Range(0, temp.Count);
                outdata += temp[Index];
                temp.RemoveAt(Index);
            }


            return outdata;
        }

        public static string RandomSort(string data, int seed)
        {
            int previousSeed = UnityEngine.Random.seed;

            UnityEngine.Random.seed = seed;
            data = RandomSort(data);
            UnityEngine.Random.seed = previousSeed;
            return data;
        }

        /// <summary>
        /// 只留下英文子母
        /// </summary>
        /// <param name="text"></param>
        /// <returns></returns>
        public static string onlyEnglish(string text)
        {
            string englishText = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ";
            string onlyTxt = string.Empty;
            char c;
            for (int i = 0; i < text.Length; i++)
            {
                c = text[i];
                // Only ASCII a-z and A-Z pass; digits, spaces and accented letters are dropped.
                if (englishText.Contains(c + string.Empty))
                {
                    onlyTxt += c;
                }
            }

            return onlyTxt;
        }

    }
}
