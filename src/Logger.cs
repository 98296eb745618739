/*
 * Static logging front end. Each public Log overload formats its text and hands it to _Log. _Log
 * writes the plain text to the Unity console and sends a copy, prefixed with the calling type and
 * method, to the TSDK manager as a LogMessage command. Any exception inside _Log is swallowed, so
 * logging never throws back into game code.
 */
using System;

public static class Logger
{
	private const bool USE_DEBUG_LOG = true;

	/// <summary>
	/// Builds a "[Type.Method] message" prefix from the stack frame stackDetph levels above this
	/// method; depth 1 is its direct caller.
	/// </summary>
	private static string GenerateClassLogInfo(object message, int stackDetph = 1)
	{
		System.Diagnostics.StackTrace stackTrace = new System.Diagnostics.StackTrace();
		System.Diagnostics.StackFrame frame = stackTrace.GetFrame(stackDetph);
		System.Reflection.MethodBase method = frame.GetMethod();
		return "[" + method.DeclaringType.Name + "." + method.Name + "] " + message;
	}

	private static void _Log(string message)
	{
		try
		{
			// Depth 3 skips this helper, _Log and the public Log overload, so the prefix names the
			// code that called Log; on the FormatException path it names the format overload
			// instead.
			string str = Logger.GenerateClassLogInfo(message, 3);
			UnityEngine.Debug.Log(message);
			RenviNor.U2TMsgLog uMsg;
			uMsg.cmdId = (int)RenviNor.UnityToTSDK.LogMessage;
			uMsg.level = 1 << 1;
			uMsg.message = TSDKWrapper.GetBytes(str, 1024);
			GameManager.GetTsdkManager().OnRenviNor(uMsg);
		}
		catch
		{
		}
	}

	public static void Log(string message)
	{
		Logger._Log(message);
	}

	public static void Log(string format, object arg0)
	{
		try
		{
			Logger._Log(string.Format(format, arg0));
		}
		catch (FormatException)
		{
			// A malformed format is not rethrown; its raw text is logged through the single-string
			// overload, which does no further formatting.
			Logger.Log(string.Format("Your log message \"{0}\" has throwed a FormatException!", format));
		}
	}

	public static void Log(string format, object arg0, object arg1)
	{
		try
		{
			Logger._Log(string.Format(format, arg0, arg1));
		}
		catch (FormatException)
		{
			Logger.Log(string.Format("Your log message \"{0}\" has throwed a FormatException!", format));
		}
	}

	public static void Log(string format, object arg0, object arg1, object arg2)
	{
		try
		{
			Logger._Log(string.Format(format, arg0, arg1, arg2));
		}
		catch (FormatException)
		{
			Logger.Log(string.Format("Your log message \"{0}\" has throwed a FormatException!", format));
		}
	}

	public static void Log(string format, params object[] args)
	{
		try
		{
			Logger._Log(string.Format(format, args));
		}
		catch (FormatException)
		{
			Logger.Log(string.Format("Your log message \"{0}\" has throwed a FormatException!", format));
		}
	}
}
