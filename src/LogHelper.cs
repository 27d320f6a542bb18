using System;

namespace BelneLia.BatchPlus
{
	/// <summary>
	/// Writes the library's errors to standard error.
	/// </summary>
	public class LogHelper
	{
		public static void Log(string strMessage)
		{
			Console.Error.WriteLine(strMessage);
		}

		public static void Log(Exception exception)
		{
			Log(exception.ToString());
		}
	}
}
