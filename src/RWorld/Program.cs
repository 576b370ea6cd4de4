using System;

namespace RWorld
{
	public class Program
	{
		public static Boolean initialized = false;

		public static void Main()
		{
			InitializeRuntime();
			BeforeRun();
			AfterRun();
			global::PABCSystem_implementation______.PABCSystem_implementation______.cl();
		}

		public static void AfterRun()
		{
		}

		public static void InitializeRuntime()
		{
			// The flag makes setup run only once, so a repeated call does not add the locale keys
			// to __CONFIG__ a second time.
			if (!initialized)
			{
				// The flag is set before the setup calls, so a call that reaches InitializeRuntime
				// again during setup returns at once.
				initialized = true;
				global::PABCSystem.PABCSystem.IsConsoleApplication = true;
				global::PABCSystem.PABCSystem.__CONFIG__.Add("locale", "ru");
				global::PABCSystem.PABCSystem.__CONFIG__.Add("full_locale", "ru-RU");
				global::PABCSystem_implementation______.PABCSystem_implementation______.ck();
				global::PABCExtensions_implementation______.PABCExtensions_implementation______.cm();
				global::__RunMode_implementation______.__RunMode_implementation______.cn();
				global::OpenGL_implementation______.OpenGL_implementation______.Reset();
				global::TData_implementation______.TData_implementation______.LoadLetters();
				global::GData_implementation______.GData_implementation______.ReadDesktopSize();
				global::Data_implementation______.Data_implementation______.ResetLogFiles();
			}
		}

		public static void BeforeRun()
		{
		}
	}
}
