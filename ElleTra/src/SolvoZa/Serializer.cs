/*
 * Reads and writes objects as XML files with XmlSerializer. Any exception becomes a plain result
 * instead: Deserialize returns null and Serialize returns false. Each call builds its own
 * serializer and opens the file only for that call.
 */
using System;
using System.IO;
using System.Xml.Serialization;

namespace SolvoZa
{
    /// <summary>
    /// Чтение и запись объектов в XML-файлы
    /// </summary>
    public static class Serializer
    {
        public static T Deserialize<T>(string fileName) where T : class
        {
            try
            {
                using (var stream = File.OpenRead(fileName))
                    return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
            catch (Exception)
            {
                return null;
            }
        }

        public static bool Serialize<T>(string fileName, T obj)
        {
            try
            {
                using (var stream = File.Create(fileName))
                    new XmlSerializer(typeof(T)).Serialize(stream, obj);
                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
    }
}
