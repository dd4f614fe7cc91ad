// Stand-in for the suite's Common.SuiteTools assembly (JSON files, optionally encrypted): only the members Settings.dll uses.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;

namespace Common.SuiteTools
{
    /// <summary>
    /// Loads and saves objects as JSON files. Encrypted files go through the configuration's (or a given) crypto transform.
    /// </summary>
    public static class JsonTools
    {
        [Flags]
        public enum Flags
        {
            None = 0,
            /// <summary>Encrypt/decrypt with the suite key (the configuration's transforms).</summary>
            Encrypted = 1,
            /// <summary>Do not keep the previous file as "*.bak".</summary>
            NoBackup = 2
        }

        /// <summary>
        /// The error of the last failed Load/Save; null after a success or when the file did not exist.
        /// </summary>
        private static Exception m_lastException;

        public static Exception LastException => m_lastException;

        public static JsonSerializer DefaultSerializer(Formatting formatting, params JsonConverter[] converters)
        {
            var serializer = new JsonSerializer
            {
                Formatting = formatting,
                TypeNameHandling = TypeNameHandling.Auto,
                TypeNameAssemblyFormatHandling = TypeNameAssemblyFormatHandling.Simple
            };
            foreach (var converter in converters ?? new JsonConverter[0])
            {
                serializer.Converters.Add(converter);
            }
            return serializer;
        }

        #region Load

        public static bool Load(object obj, string path, params JsonConverter[] converters) => LoadCore(obj, path, null, converters);

        public static bool Load(object obj, string path, Flags flags) => Load(obj, path, SuiteKey(flags, false), flags);

        public static bool Load(object obj, string path, ICryptoTransform decryptor, Flags flags) => LoadCore(obj, path, decryptor, new JsonConverter[0]);

        /// <summary>
        /// Populates the existing object from the file.
        /// </summary>
        private static bool LoadCore(object obj, string path, ICryptoTransform decryptor, JsonConverter[] converters)
        {
            m_lastException = null;
            if (!File.Exists(path))
            {
                return false;
            }
            try
            {
                using (var reader = CryptoFileHelper.CreateStreamReader(path, decryptor))
                {
                    DefaultSerializer(Formatting.None, converters).Populate(reader, obj);
                }
                return true;
            }
            catch (Exception e)
            {
                m_lastException = e;
                return false;
            }
        }

        #endregion

        #region Save

        public static bool Save(object obj, string path, params JsonConverter[] converters) => Save(obj, path, Flags.None, converters);

        public static bool Save(object obj, string path, Flags flags, params JsonConverter[] converters) =>
            SaveCore(obj, path, DefaultSerializer(Formatting.Indented, converters), SuiteKey(flags, true), flags);

        public static bool Save(object obj, string path, ICryptoTransform encryptor, Flags flags) =>
            SaveCore(obj, path, DefaultSerializer(Formatting.Indented), encryptor, flags);

        public static bool Save(object obj, string path, JsonSerializer serializer, ICryptoTransform encryptor) =>
            SaveCore(obj, path, serializer, encryptor, Flags.None);

        /// <summary>
        /// Writes the object with the serializer, encrypted when a transform is given, keeping the old file as "*.bak"
        /// unless <see cref="Flags.NoBackup"/>.
        /// </summary>
        private static bool SaveCore(object obj, string path, JsonSerializer serializer, ICryptoTransform encryptor, Flags flags)
        {
            m_lastException = null;
            try
            {
                var directory = Path.GetDirectoryName(Path.GetFullPath(path));
                Directory.CreateDirectory(directory);
                if (!flags.HasFlag(Flags.NoBackup) && File.Exists(path))
                {
                    File.Copy(path, path + ".bak", true);
                }
                using (var stream = File.Create(path))
                using (var writer = new StreamWriter(encryptor == null ? stream : new CryptoStream(stream, encryptor, CryptoStreamMode.Write), new UTF8Encoding(false)))
                {
                    serializer.Serialize(writer, obj);
                }
                return true;
            }
            catch (Exception e)
            {
                m_lastException = e;
                return false;
            }
        }

        #endregion

        /// <summary>
        /// Deep copy through JSON, keeping the runtime type and the given converters.
        /// </summary>
        public static object Clone(object obj, JsonConverter[] converters)
        {
            if (obj == null)
            {
                return null;
            }
            var serializer = DefaultSerializer(Formatting.None, converters);
            var text = new StringWriter();
            serializer.Serialize(text, obj, obj.GetType());
            using (var reader = new StringReader(text.ToString()))
            {
                return serializer.Deserialize(reader, obj.GetType());
            }
        }

        private static ICryptoTransform SuiteKey(Flags flags, bool encrypt)
        {
            if (!flags.HasFlag(Flags.Encrypted))
            {
                return null;
            }
            return encrypt ? SuiteProps.Configuration?.EncryptorTransform : SuiteProps.Configuration?.DecryptorTransform;
        }
    }

    public static class CryptoFileHelper
    {
        /// <summary>
        /// A text reader over the file's content, decrypted with the transform when one is given. The file is read at
        /// once and closed. Content that the transform cannot decrypt is handed on as it is, so that the reader's caller
        /// fails on it (or reads it, when it is plain text).
        /// </summary>
        public static StreamReader CreateStreamReader(string path, ICryptoTransform decryptor)
        {
            var bytes = File.ReadAllBytes(path);
            if (decryptor != null)
            {
                try
                {
                    using (var plain = new MemoryStream())
                    {
                        using (var crypto = new CryptoStream(new MemoryStream(bytes), decryptor, CryptoStreamMode.Read))
                        {
                            crypto.CopyTo(plain);
                        }
                        bytes = plain.ToArray();
                    }
                }
                catch (Exception)
                {
                    // not encrypted with this key
                }
            }
            return new StreamReader(new MemoryStream(bytes), Encoding.UTF8);
        }
    }

    /// <summary>
    /// Writes floating point numbers rounded to a number of decimals.
    /// </summary>
    public class JsonNumberPrecisionConverter : JsonConverter
    {
        private readonly int m_decimals;

        public JsonNumberPrecisionConverter(int decimals)
        {
            m_decimals = decimals;
        }

        public override bool CanConvert(Type objectType) =>
            objectType == typeof(double) || objectType == typeof(float) || objectType == typeof(decimal);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteValue(Math.Round(Convert.ToDecimal(value), m_decimals));
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            return Convert.ChangeType(reader.Value, objectType, System.Globalization.CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// Reads a collection declared as an interface by creating the implementation and populating it; writes it as a
    /// plain array.
    /// </summary>
    public class JsonGenericTypeConverter<TInterface, TImplementation> : JsonConverter
        where TImplementation : TInterface, new()
    {
        public override bool CanConvert(Type objectType) => objectType == typeof(TInterface);

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            writer.WriteStartArray();
            foreach (var item in (System.Collections.IEnumerable)value)
            {
                serializer.Serialize(writer, item);
            }
            writer.WriteEndArray();
        }

        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (reader.TokenType == JsonToken.Null)
            {
                return null;
            }
            var result = new TImplementation();
            serializer.Populate(reader, result);
            return result;
        }
    }
}
