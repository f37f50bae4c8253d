/*
 * Gives an enum value's name as text, so ElvirixCommand.Login gives "Login".
 */
using System;

namespace Elvirix.Extensions
{
    public static class EnumExtensions
    {
        public static string GetStringValue(this Enum value)
        {
            return value.ToString();
        }
    }
}
