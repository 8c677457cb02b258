/*
 * Converts text fields to int, long, bool, uint and float, returning 0 or false whenever parsing
 * throws for any reason, such as bad format, overflow or null input; LogError receives each
 * exception and discards it, so a failed field is indistinguishable from a real zero.
 */
using System;

public class CSVUtility
{
    public static int ToInt(string str)
    {
        try
        {
            return Int32.Parse(str);
        }
        catch (Exception e)
        {
            LogError(e);

        }
        return 0;
    }
    public static Int64 ToLong(string str)
    {
        try
        {
            return Int64.Parse(str);
        }
        catch (Exception e)
        {
            LogError(e);
        }
        return 0;
    }

    public static bool ToBool(string str)
    {
        try
        {
            return Boolean.Parse(str);
        }
        catch (Exception e)
        {
            LogError(e);

        }
        return false;
    }
    public static UInt32 ToUInt(string str)
    {
        try
        {
            // A negative value such as "-1" overflows UInt32 and yields 0.
            return UInt32.Parse(str);
        }
        catch (Exception e)
        {
            LogError(e);
        }
        return 0;
    }

    public static float ToFloat(string str)
    {
        try
        {
            // Parsed as double and then narrowed, so a value beyond float range such as "1e40"
            // becomes infinity rather than 0.
            return (float)Double.Parse(str);
        }
        catch (Exception e)
        {
            LogError(e);
        }
        return 0;
    }

    public static void LogError(object obj)
    {
    }
}
