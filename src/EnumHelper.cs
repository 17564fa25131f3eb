/*
 * Parses a string into enum T by name and rejects any T that is not an enum. On bad input it
 * either rethrows or falls back to the first entry of Enum.GetValues.
 */
using System;

public static class EnumHelper
{
    public static T ToEnum<T>(this string str, bool throwOnParseError = true)
    {
        if(!typeof(T).IsEnum)
            throw new ArgumentException("Type T must be enum");

        try
        {
            return (T)Enum.Parse(typeof(T), str); 
        }
        catch(Exception exc)
        {
            if(throwOnParseError)
                throw exc;
            else
                return (T)Enum.GetValues(typeof(T)).GetValue(0);
        }
    }
}
