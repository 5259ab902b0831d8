/*
 * Reports whether a string is null or has no characters; whitespace-only text counts as non-empty.
 */
using System;

namespace printtransfer.utils
{
    public class TextUtils
    {
        public static bool isEmpty(String str)
        {
            return str == null || str.Length == 0;
        }
    }
}
