/*
 * Entry point: it initializes the runtime once, calls the BeforeRun and AfterRun hooks, then calls
 * Finish.
 */
using System;

namespace RWorld
{
	public class Program
	{
		/// <summary>
		/// Guards InitializeRuntime so that repeated calls skip the config entries and the module
		/// initializers.
		/// </summary>
		public static Boolean initialized = false;

		public static void Main()
		{
			InitializeRuntime();
			BeforeRun();
			AfterRun();
			global::PABCSystemImplementation.PABCSystemImplementation.Finish();
		}

		public static void AfterRun()
		{
		}

		public static void InitializeRuntime()
		{
			if (!initialized)
			{
				initialized = true;
				global::PABCSystem.PABCSystem.IsConsoleApplication = true;
				// The locale entries are added before any module initializer runs, so those
				// initializers see them.
				global::PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
				global::PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
				global::PABCSystemImplementation.PABCSystemImplementation.Initialize();
				global::PABCExtensionsImplementation.PABCExtensionsImplementation.Initialize();
				global::__RunModeImplementation.__RunModeImplementation.RecordRunMode();
				global::OpenGLImplementation.OpenGLImplementation.Reset();
				global::TDataImplementation.TDataImplementation.LoadLetters();
				global::GDataImplementation.GDataImplementation.ReadDesktopSize();
				global::DataImplementation.DataImplementation.ResetLogFilesAndStart();
			}
		}

		public static void BeforeRun()
		{
		}
	}
}
