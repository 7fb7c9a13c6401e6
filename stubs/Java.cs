// Stand-in for Mono.Android's Java side: the Java.Lang, Java.Security and Java.Interop types that
// src/ calls, and Android.Runtime's bridge.
using System.Security.Cryptography;
using System.Text;

namespace Android.Runtime
{
    public interface IJavaObject
    {
    }

    public static class ResourceIdManager
    {
        // The ids in Resource.Designer.cs are final here; nothing is renumbered at run time.
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Java.Interop
{
    public static class JavaObjectExtensions
    {
        public static TResult JavaCast<TResult>(this Android.Runtime.IJavaObject instance) where TResult : class, Android.Runtime.IJavaObject
        {
            // A plain C# cast here: it fails for any type the C# object does not already
            // implement, unlike Mono.Android's JavaCast, which checks the Java object and can wrap
            // it as an interface.
            return (TResult)instance;
        }
    }
}

namespace Java.Lang
{
    public class Object : Android.Runtime.IJavaObject
    {
    }

    public class Exception : System.Exception
    {
        public Exception(string message = null) : base(message)
        {
        }

        public void PrintStackTrace()
        {
            System.Console.Error.WriteLine(this);
        }
    }

    public class Class : Object
    {
        System.Type type;

        public static Class FromType(System.Type type)
        {
            return new Class { type = type };
        }

        // The Java name that the binding gives a C# type: its namespace in lower case, then its name.
        public string CanonicalName => type.Namespace.ToLowerInvariant() + "." + type.Name;
    }

    public sealed class String : Object
    {
        readonly string value;

        public String(string value)
        {
            this.value = value;
        }

        public byte[] GetBytes()
        {
            return Encoding.UTF8.GetBytes(value);
        }
    }

    public sealed class StringBuffer : Object
    {
        readonly StringBuilder builder = new StringBuilder();

        public StringBuffer Append(string s)
        {
            builder.Append(s);
            return this;
        }

        public override string ToString() => builder.ToString();
    }

    public static class Integer
    {
        // Java's unsigned hex of the 32 bits, without leading zeros.
        public static string ToHexString(int i) => ((uint)i).ToString("x");
    }
}

namespace Java.Security
{
    public class NoSuchAlgorithmException : Java.Lang.Exception
    {
        public NoSuchAlgorithmException(string message) : base(message)
        {
        }
    }

    public class MessageDigest : Java.Lang.Object
    {
        readonly IncrementalHash hash;

        MessageDigest(IncrementalHash hash)
        {
            this.hash = hash;
        }

        public static MessageDigest GetInstance(string algorithm)
        {
            try
            {
                return new MessageDigest(IncrementalHash.CreateHash(new HashAlgorithmName(algorithm)));
            }
            catch (CryptographicException)
            {
                throw new NoSuchAlgorithmException(algorithm + " MessageDigest not available");
            }
        }

        public void Update(byte[] input)
        {
            hash.AppendData(input);
        }

        public byte[] Digest() => hash.GetHashAndReset();
    }
}
