/*
 * Deep-copies an object graph by round-tripping it through BinaryFormatter, so every type in it
 * must be serializable.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace Welnolin.Common
{
    public static class ExtensionMethods
    {
        // Deep clone
        public static T DeepClone<T>(this T a)
        {
            using (var stream = new MemoryStream())
            {
                var formatter = new BinaryFormatter();
                formatter.Serialize(stream, a);
                // Rewinds so Deserialize reads from the first byte written.
                stream.Position = 0;
                return (T)formatter.Deserialize(stream);
            }
        }
    }
}
