/*
 * Replaces the logging, assertion and debug-drawing calls with empty methods marked
 * [Conditional("_LIVE")], so callers keep the call shapes of UnityEngine.Debug but nothing is
 * logged or drawn. The class sits in the global namespace, so an unqualified Debug in code that
 * imports UnityEngine binds here and not to UnityEngine.Debug: types of an enclosing namespace are
 * found before using-directive imports. Where _LIVE is not defined at a call site, the call and
 * the evaluation of its arguments are removed. Where it is defined, the empty bodies still do
 * nothing. Only the two read-only properties reach the engine.
 */
using UnityEngine;
using System;
using System.Diagnostics;

public static class Debug
{
	/// <summary>
	/// Every method below follows this pattern. In builds without _LIVE the attribute strips the
	/// call together with its argument expressions, such as the string concatenation in Log("x" +
	/// y). The body is empty in either case.
	/// </summary>
	[Conditional("_LIVE")]
	public static void Assert(bool condition)
	{
	}
	[Conditional("_LIVE")]
	public static void Assert(bool condition, string message)
	{
	}
	[Conditional("_LIVE")]
	public static void Assert(bool condition, String message, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void Break()
	{
	}
	[Conditional("_LIVE")]
	public static void DebugBreak()
	{
	}
	[Conditional("_LIVE")]
	public static void ClearDeveloperConsole()
	{
	}
	[Conditional("_LIVE")]
	public static void Log(object message)
	{
	}
	[Conditional("_LIVE")]
	public static void Log(object message, UnityEngine.Object context)
	{
	}
	[Conditional("_LIVE")]
	public static void LogFormat(String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void LogFormat(UnityEngine.Object context, String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void LogError(object message)
	{
	}
	[Conditional("_LIVE")]
	public static void LogError(object message, UnityEngine.Object context)
	{
	}
	[Conditional("_LIVE")]
	public static void LogErrorFormat(String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void LogErrorFormat(UnityEngine.Object context, String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void LogException(System.Exception exception)
	{
	}
	[Conditional("_LIVE")]
	public static void LogException(System.Exception exception, UnityEngine.Object context)
	{
	}
	[Conditional("_LIVE")]
	public static void LogWarning(object message)
	{
	}
	[Conditional("_LIVE")]
	public static void LogWarning(object message, UnityEngine.Object context)
	{
	}
	[Conditional("_LIVE")]
	public static void LogWarningFormat(String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void LogWarningFormat(UnityEngine.Object context, String format, params object[] args)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawLine(UnityEngine.Vector3 start, UnityEngine.Vector3 end, UnityEngine.Color color, float duration, bool depthTest)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration, bool depthTest)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color)
	{
	}
	[Conditional("_LIVE")]
	public static void DrawRay(UnityEngine.Vector3 start, UnityEngine.Vector3 dir, UnityEngine.Color color, float duration)
	{
	}
	/// <summary>
	/// Properties cannot carry [Conditional], so these two always forward to the engine.
	/// </summary>
	public static bool developerConsoleVisible
	{
		get
		{
			// The name is fully qualified because an unqualified Debug here would name this class,
			// and the getter would call itself.
			return UnityEngine.Debug.developerConsoleVisible;
		}
	}
	public static bool isDebugBuild
	{
		get
		{
			return UnityEngine.Debug.isDebugBuild;
		}
	}
}
