/*
 * Returns true only when text holds nothing but ASCII digits 0-9: an empty string passes, "12a"
 * fails.
 */
using System.Text.RegularExpressions;

namespace eScaleServices.Helper
{
    public static class TextBoxHelper
    {
        /// <summary>
        /// 只允许输入数字
        /// </summary>
        public static bool IsTextAllowed(string text)
        {
            return !Regex.IsMatch(text, "[^0-9]+");
        }
    }
}
