using System;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace SolnoVo.Modules.DataService.CustomJsonConverter
{
    /// <summary>
    /// 数值类型日期转换
    /// </summary>
    class UtcMillisecondJsonConverter : DateTimeConverterBase
    {
        /// <summary>
        /// Reads a count of milliseconds since 1970-01-01 UTC and returns it as local time.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType,
                                        object existingValue,
                                        JsonSerializer serializer)
        {
            // Only integer tokens are accepted. A JSON null, a string or a float throws, so a
            // nullable date property can never receive null through this converter.
            if (reader.TokenType != JsonToken.Integer)
            {
                throw new Exception(string.Format(
                    "UtcMillisecondJsonConverter:{0}", reader.TokenType));
            }

            // 1970/1/1 + N millisecond
            long value = (long)reader.Value;
            // The count is added to the UTC epoch and then converted to local time. For example,
            // at UTC+8 a value of 3,600,000 gives 1970-01-01 09:00.
            DateTime dt = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
            // The offset of the target date itself is used for the conversion.
            dt = dt.AddMilliseconds(value).ToLocalTime();
            return dt;
        }
        /// <summary>
        /// This is the inverse of ReadJson and uses the same base. A whole-millisecond date
        /// read and written back keeps its number.
        /// </summary>
        public override void WriteJson(JsonWriter writer, Object value,
                                       JsonSerializer serializer)
        {
            long milliseconds;

            if (value is System.DateTime)
            {
                DateTime dtBase = new System.DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
                // Kind is ignored, so a UTC DateTime is measured as if it were local
                // time.
                TimeSpan ts = DateTime.SpecifyKind((System.DateTime)value, DateTimeKind.Local).ToUniversalTime() - dtBase;

                double totalMilliseconds = ts.TotalMilliseconds;
                // Dates before the base are written as 0 rather than a negative count.
                if (totalMilliseconds < 0)
                {
                    writer.WriteValue(0);
                    return;
                }

                // The cast drops fractional milliseconds, so 1500.9 becomes 1500.
                milliseconds = (long)totalMilliseconds;
            }
            else
            {
                // Any value that is not a DateTime, a DateTimeOffset included, is written as 0.
                writer.WriteValue(0);
                return;
            }

            writer.WriteValue(milliseconds);
        }
    }
}
