using System;
using System.Collections.Generic;
using Microsoft.Research.VisionTools.Toolkit;
using System.Runtime.CompilerServices;

namespace System
{
	/// <summary>
	/// Methods that allows us to call logging functions on any instance. Clarifies the logging call-sites
	/// by allowing them to be written in code as right to left, ie. myclass.LogDiagnostic(...)
	/// </summary>
	public static class LoggerExtensionMethods
	{
		/// <summary>
		/// A logger that outputs with levels Checkpoint
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public static void LogCheckpoint<T>(
			this T instance,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string callerPath = "",
			[CallerLineNumber] int lineNum = 0)
		{
			// The instance is never read, so a null receiver works. Only its static type T is
			// passed on, so an object logged through a base-typed variable reports the base type.
			Logger.Checkpoint<T>(memberName, callerPath, lineNum);
		}

		/// <summary>
		/// A logger that outputs with levels Diagnostic
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public static void LogDiagnostic<T>(
			this T instance,
			string message,
			Dictionary<string, Object> extraInfo = null,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string callerPath = "",
			[CallerLineNumber] int lineNum = 0)
		{
			// The compiler fills memberName, callerPath and lineNum at each call site; passing
			// them explicitly overrides that.
			Logger.Diagnostic<T>(message, extraInfo, memberName, callerPath, lineNum);
		}

		/// <summary>
		/// A logger that outputs with levels Information
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public static void LogInfo<T>(
			this T instance, 
			string message,
			Dictionary<string, Object> extraInfo = null,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string callerPath = "",
			[CallerLineNumber] int lineNum = 0)
		{
			Logger.Info<T>(message, extraInfo, memberName, callerPath, lineNum);
		}

		/// <summary>
		/// A logger that outputs with levels Warning
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public static void LogWarning<T>(
			this T instance, 
			string message,
			Dictionary<string, Object> extraInfo = null,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string callerPath = "",
			[CallerLineNumber] int lineNum = 0)
		{
			Logger.Warning<T>(message, extraInfo, memberName, callerPath, lineNum);
		}

		/// <summary>
		/// A logger that outputs with levels Error
		/// </summary>
		/// <param name="level"></param>
		/// <param name="message"></param>
		public static void LogError<T>(
			this T instance,
			string message,
			Dictionary<string, Object> extraInfo = null,
			[CallerMemberName] string memberName = "",
			[CallerFilePath] string callerPath = "",
			[CallerLineNumber] int lineNum = 0)
		{
			Logger.Error<T>(message, extraInfo, memberName, callerPath, lineNum);
		}


	}
}
