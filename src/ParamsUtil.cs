using System;

/// <summary>
/// Reads network callback arguments.
/// </summary>
public static class ParamsUtil
{
	public static bool checkParams(object[] args, int count)
	{
		return args != null && args.Length >= count;
	}
}

/// <summary>
/// Reads one argument as T, converting between the numeric types callers pass (a ushort page read as
/// uint, an int read as ulong, a number read as an enum).
/// </summary>
public static class ParamsUtil<T>
{
	public static T GetValue(object value)
	{
		if (value == null)
			return default(T);
		if (value is T)
			return (T)value;
		if (typeof(T).IsEnum)
			return (T)Enum.ToObject(typeof(T), value);
		return (T)Convert.ChangeType(value, typeof(T));
	}
}
