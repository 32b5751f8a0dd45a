/*
 * Shared values: the Unix epoch as a DateTime, and a new en-GB CultureInfo on each read.
 */
using System;
using System.Globalization;

public static class CommonGetters
{
	public static DateTime StartDate
	{
		get
		{
			return new DateTime(1970, 1, 1);
		}
	}

	public static CultureInfo IndependentCultureInfo
	{
		get
		{
			return new CultureInfo("en-GB");
		}
	}
}
