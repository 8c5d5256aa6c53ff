/*
 * Static helpers used across the application: a string-to-int extension, paragraph-tag stripping,
 * hex decoding, and the email pattern check that the comment form relies on.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System;
using System.Text.RegularExpressions;

namespace SilverlightBase
{
    public static class Library
    {

        public static int ToInt32(this string s)
        {
            return Convert.ToInt32(s);
        }

        public static string StripHtml(this string s)
        {
            // Only these exact tags are handled, so "<p>\nHi</p>" becomes "Hi\r" and any other
            // markup stays as it is.
            return s.Replace("<p>\n", "").Replace("</p>", "\r");
        }

        public static byte[] HexToData(string hexString)
        {
            try
            {
                // An odd-length string gets a leading zero, so "abc" becomes "0abc" and decodes to
                // the two bytes 0x0A and 0xBC.
                if (hexString.Length % 2 == 1) hexString = '0' + hexString;

                byte[] data = new byte[hexString.Length / 2];
                for (int index = 0; index < data.Length; index++)
                    data[index] = Convert.ToByte(hexString.Substring(index * 2, 2), 16);

                return data;
            }
            catch
            {
                // Any failure, such as a character that is not hex or a null input, returns this
                // fixed three-byte array instead of throwing.
                byte[] data = new byte[3];
                data[1] = 174;
                data[2] = 164;

                return data;
            }
        }


        public static bool IsEmail(string email)
        {
            // The local part allows letters, digits, underscore, hyphen and dot. The domain is
            // either a bracketed set of three IPv4 octets or dot-terminated labels, and it ends in
            // 2 to 4 letters or 1 to 3 digits with an optional "]".
            string expression = @"^([a-zA-Z0-9_\-\.]+)@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.)|(([a-zA-Z0-9\-]+\.)+))([a-zA-Z]{2,4}|[0-9]{1,3})(\]?)$";

            Regex re = new Regex(expression);
            return re.IsMatch(email);
        }


    }
}
