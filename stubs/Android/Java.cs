// Stand-in for the Java types (Java.Lang, Java.IO) that the app calls through Xamarin's bindings.
using System;
using System.IO;

namespace Java.Lang
{
    /// <summary>Base of the bound Java objects; also carries a plain value where Android boxes one (adapter items).</summary>
    public class Object : IDisposable
    {
        internal object Value;

        public Object() { }
        internal Object(object value) { Value = value; }

        public static explicit operator string(Object o) => o?.Value as string;

        public virtual void Dispose() { }
    }

    public sealed class Void : Object { }

    public class IllegalStateException : System.Exception
    {
        public IllegalStateException(string message) : base(message) { }
    }
}

namespace Java.IO
{
    public class File : Java.Lang.Object
    {
        public File(string path) { Path = path; }
        public File(File dir, string name) { Path = System.IO.Path.Combine(dir.Path, name); }

        public string Path { get; }
        public string AbsolutePath => System.IO.Path.GetFullPath(Path);

        public bool Exists() => System.IO.File.Exists(Path) || Directory.Exists(Path);

        public bool Mkdirs()
        {
            if (Exists()) return false;
            try { Directory.CreateDirectory(Path); return true; }
            catch (IOException) { return false; }
            catch (UnauthorizedAccessException) { return false; }
        }
    }
}
