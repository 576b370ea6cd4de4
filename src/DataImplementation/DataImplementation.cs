/*
 * Deletes Log.txt and Errors.txt (File.Delete does nothing when a file is absent) and then calls
 * Data.Init, which returns only after the main form closes.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;
using System.Timers;

namespace DataImplementation
{
    [SceneSetupAttribute]
    public class DataImplementation
    {
        public static void ResetLogFilesAndStart()
        {
            System.IO.File.Delete("Log.txt");
            System.IO.File.Delete("Errors.txt");
            Data.Data.Init();
        }
    }

    public class SceneSetupAttribute : System.Attribute
    {
        public SceneSetupAttribute()
        { }
    }
}
