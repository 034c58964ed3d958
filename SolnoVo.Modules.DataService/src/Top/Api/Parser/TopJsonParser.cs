/*
 * Turns a JSON response body into a TopResponse subclass by reflection. Parse picks the object to
 * read and wraps it in a reader. FromJson then walks the target type's public properties, using
 * the mapping from GetTopAttributes to find each JSON key, and recurses through the reader for
 * nested objects and lists. The mappings come from XmlElement, XmlArray and XmlArrayItem
 * attributes and are cached by type name in a static dictionary, shared by all parser instances
 * under a reader-writer lock. TopJsonParser and TopJsonReader expect an enveloped root and wrapped
 * lists; the Simplify pair reads the root directly and reads lists as plain arrays.
 */
namespace SolnoVo.Modules.DataService.Top.Api.Parser
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using FastJSON;
    using System.Reflection;
    using System.Threading;
    using System.Xml.Serialization;

    /*
	 * Json格式解析
	 */
    public class TopJsonParser : ITopParser
    {
        // 该解析器兼容单/多层响应对象
        public virtual T Parse<T>(string body) where T : TopResponse
        {
            T rsp = default(T);

            // root of JSONObject { "envelope" or "error_envelope": {...} }
            IDictionary ito = JSON.Parse(body) as IDictionary;
            if (ito != null)
            {
                IDictionary ito2 = null;
                // Only the value under the first key the root enumerates is read, so a root such
                // as {"time_get_response":{"time":"..."}} yields the inner object. If that value
                // is not an object, nothing is parsed.
                foreach (object name in ito.Keys)
                {
                    ito2 = ito[name] as IDictionary;
                    break;
                }

                if (ito2 != null)
                {
                    ITopReader reader = new TopJsonReader(ito2);
                    rsp = FromJson(reader, typeof(T)) as T;
                }
            }

            // 为空，新建一个实例
            if (rsp == null)
            {
                // Parse never returns null: an unparsable body or one with no matching fields
                // gives an empty instance of T.
                rsp = (T)Activator.CreateInstance<T>();
            }

            if (rsp != null)
            {
                // The raw body is kept on every response, including the empty instance.
                rsp.Body = body;
            }

            return rsp;
        }

        /// <summary>
        /// One lock guards the static cache for all parser instances and threads.
        /// </summary>
        private static readonly ReaderWriterLock rwLock = new ReaderWriterLock();

        /// <summary>
        /// Maps a type's full name to its property mappings, which are keyed by property name.
        /// </summary>
        private static readonly Dictionary<string, Dictionary<string, TopAttribute>> attrs
            = new Dictionary<string, Dictionary<string, TopAttribute>>();

        /// <summary>
        /// Returns the cached mappings when present; otherwise builds them from attributes and
        /// stores them. Two threads that miss at the same time may both build, and the later
        /// indexer write replaces the earlier entry without error. AcquireReaderLock and
        /// AcquireWriterLock throw ApplicationException if the lock is not granted within 50 ms.
        /// </summary>
        Dictionary<string, TopAttribute> GetTopAttributes(Type type)
        {
            Dictionary<string, TopAttribute> typeAttrs = null;
            bool contains = false;
            rwLock.AcquireReaderLock(50);
            try
            {
                if (rwLock.IsReaderLockHeld)
                {
                    // It's safe to access the resource.
                    contains = attrs.TryGetValue(type.FullName, out typeAttrs);
                }
            }
            finally
            {
                // Ensure that the lock is released.
                if (rwLock.IsReaderLockHeld)
                {
                    rwLock.ReleaseReaderLock();
                }
            }

            if (contains && typeAttrs != null)
            {
                return typeAttrs;
            }

            typeAttrs = new Dictionary<string, TopAttribute>();
            PropertyInfo[] props = type.GetProperties();
            foreach (var prop in props)
            {
                TopAttribute topattr = new TopAttribute();
                // GetSetMethod returns only a public setter, so a property without one gets a null
                // Method.
                topattr.Method = prop.GetSetMethod();

                // An XmlElement name becomes the JSON key of a single value and takes priority
                // over the array attributes.
                var itemAttrs = prop.GetCustomAttributes(typeof(XmlElementAttribute), true) as XmlElementAttribute[];
                if (itemAttrs != null && itemAttrs.Length > 0)
                {
                    topattr.ItemName = itemAttrs[0].ElementName;
                }

                if (topattr.ItemName == null)
                {
                    var itemAttrs2 = prop.GetCustomAttributes(typeof(XmlArrayItemAttribute), true) as XmlArrayItemAttribute[];
                    if (itemAttrs2 != null && itemAttrs2.Length > 0)
                    {
                        topattr.ItemName = itemAttrs2[0].ElementName;
                    }


                    var listAttrs = prop.GetCustomAttributes(typeof(XmlArrayAttribute), true) as XmlArrayAttribute[];
                    if (listAttrs != null && listAttrs.Length > 0)
                    {
                        topattr.ListName = listAttrs[0].ElementName;
                    }

                    // A property with neither XmlElement nor XmlArray is left out of the mapping,
                    // so FromJson never fills it.
                    if (topattr.ListName == null)
                    {
                        continue;
                    }
                }
                var t = prop.PropertyType;
                // A generic type that is not Nullable is treated as a list of its first type
                // argument, so List<Foo> sets ListType to Foo. A type like int? instead sets
                // ItemType to int, so nullable and plain values share the same branch.
                if(t.IsGenericType && Nullable.GetUnderlyingType(t) == null)
                {
                    var types = t.GetGenericArguments();
                    topattr.ListType = types[0];
                }else { topattr.ItemType = Nullable.GetUnderlyingType(t) ?? t; }


                typeAttrs.Add(prop.Name, topattr);
            }

            rwLock.AcquireWriterLock(50);
            try
            {
                if (rwLock.IsWriterLockHeld)
                {
                    // It's safe to access the resource.
                    attrs[type.FullName] = typeAttrs;
                }
            }
            finally
            {
                // Ensure that the lock is released.
                if (rwLock.IsWriterLockHeld)
                {
                    rwLock.ReleaseWriterLock();
                }
            }
            return typeAttrs;
        }

        // 根据对象类型进行解析(递归调用)
        public object FromJson(ITopReader reader, Type type)
        {
            // The target object is created only once a field yields a value, so an input with no
            // matching fields returns null. Parse then falls back to an empty instance, and a list
            // reader drops that item.
            object obj = null;

            var attrs = GetTopAttributes(type);
            foreach (var kvp in attrs)
            {
                TopAttribute topattr = kvp.Value;
                var itemName = topattr.ItemName;
                var listName = topattr.ListName;

                // A property is read only if its item key, or for lists its list key, is present
                // in the current JSON object.
                if (reader.HasReturnField(itemName) ||
                    (!string.IsNullOrEmpty(listName) && reader.HasReturnField(listName)))
                {
                    object objValue = null;
                    if (topattr.ListType != null)
                    {
                        objValue = reader.GetListObjects(listName, itemName, topattr.ListType, FromJson);
                    }
                    else if(typeof(string) == topattr.ItemType)
                    {
                        // Non-string values are converted with ToString, so a JSON number 12
                        // becomes "12".
                        var item = reader.GetPrimitiveObject(itemName);
                        if (item != null && typeof(string) == item.GetType())
                        {
                            objValue = item;
                        }else if (item != null)
                        {
                            objValue = item.ToString();
                        }
                    }
                    else if (typeof(long) == topattr.ItemType)
                    {
                        var item = reader.GetPrimitiveObject(itemName);
                        if (item != null && typeof(long) == item.GetType())
                        {
                            objValue = item;
                        }
                        else if (item != null)
                        {
                            objValue = long.Parse(item.ToString());
                        }
                    }
                    else if(typeof(int) == topattr.ItemType)
                    {
                        var item = reader.GetPrimitiveObject(itemName);
                        if(item != null && typeof(int) == item.GetType())
                        {
                            objValue = item;
                        }
                        else if (item != null) {
                            // A value of another runtime type is converted through its text, so
                            // "42" becomes 42. Text that is not an int, or a number beyond the int
                            // range, makes int.Parse throw.
                            objValue = int.Parse(item.ToString());
                        }
                    }
                    else if (typeof(bool) == topattr.ItemType)
                    {
                        var item = reader.GetPrimitiveObject(itemName);
                        if (item != null && typeof(bool) == item.GetType())
                        {
                            objValue = item;
                        }
                        else if (item != null)
                        {
                            // bool.Parse accepts "true" or "false" in any letter case and throws
                            // on other text.
                            objValue = bool.Parse(item.ToString());
                        }
                    }
                    else
                    {
                        // Every other type, including decimal, DateTime and enums, is read only
                        // when the JSON value is a non-empty object, which is then converted
                        // recursively through FromJson.
                        objValue = reader.GetReferenceObject(itemName, topattr.ItemType, FromJson);
                    }

                    if (objValue != null)
                    {
                        if (obj == null)
                        {
                            obj = Activator.CreateInstance(type);
                        }
                        // A null Method from a property without a public setter would make this
                        // call throw.
                        topattr.Method.Invoke(obj, new object[] { objValue });
                    }
                }
            }

            return obj;
        }
    }

    /**
     * Json格式解析
     */
    public class TopJsonReader : ITopReader
    {
        private IDictionary json;

        public TopJsonReader(IDictionary json)
        {
            this.json = json;
        }

        public bool HasReturnField(object name)
        {
            return json.Contains(name);
        }

        public object GetPrimitiveObject(object name)
        {
            return json[name];
        }

        /// <summary>
        /// Returns null when the value is missing, not an object, or empty, so the property stays
        /// unset.
        /// </summary>
        public object GetReferenceObject(object name, Type type, DTopConvert convert)
        {
            IDictionary djson = json[name] as IDictionary;
            if (djson != null && djson.Count > 0)
            {
                return convert(new TopJsonReader(djson), type);
            }
            return null;
        }

        /// <summary>
        /// Expects the wrapped list form {listName:{itemName:[...]}}, for example
        /// {"users":{"user":[{...},{...}]}}. Object elements are converted and nulls dropped,
        /// nested arrays are skipped, and scalars are added as they are. A missing or empty list
        /// returns null, leaving the property unset.
        /// </summary>
        public IList GetListObjects(string listName, string itemName, Type type, DTopConvert convert)
        {
            IList objValue = null;
            IDictionary ujson = json[listName] as IDictionary;
            
            if (ujson != null && ujson.Count > 0)
            {
                IList ljson = ujson[itemName] as IList;
                if (ljson != null && ljson.Count > 0)
                {
                    Type listType = typeof(List<>).MakeGenericType(new Type[] { type });
                    objValue = Activator.CreateInstance(listType) as IList;
                    foreach (var jo in ljson)
                    {
                        if (typeof(IDictionary).IsAssignableFrom(jo.GetType()))
                        {
                            var item = jo as IDictionary;
                            var obj = convert(new TopJsonReader(item), type);
                            if (obj != null)
                            {
                                objValue.Add(obj);
                            }
                        }
                        else if (!typeof(IList).IsAssignableFrom(jo.GetType()))
                        {
                            objValue.Add(jo);
                        }
                    }
                }
            }
            return objValue;
        }
    }

    /**
     * Json格式解析(精简版,去掉了一层树形结构)
     */
    public class TopJsonSimplifyParser : TopJsonParser
    {
        /// <summary>
        /// The root itself is read unless it carries error_response, in which case the object under
        /// that key is read, so {"code":15,"msg":"..."} wrapped in error_response fills the error
        /// fields.
        /// </summary>
        public override T Parse<T>(string body)
        {
            T rsp = default(T);

            // root of JSONObject { "error_response": {...} }
            IDictionary ito = JSON.Parse(body) as IDictionary;
            if (ito != null)
            {
                IDictionary ito2 = ito;
                if (ito.Contains(Constants.ERROR_RESPONSE))
                {
                    ito2 = ito[Constants.ERROR_RESPONSE] as IDictionary;
                }

                if (ito2 != null)
                {
                    ITopReader reader = new TopJsonSimplifyReader(ito2);
                    rsp = FromJson(reader, typeof(T)) as T;
                }
            }

            // 为空，新建一个实例
            if (rsp == null)
            {
                rsp = (T)Activator.CreateInstance<T>();
            }

            if (rsp != null)
            {
                rsp.Body = body;
            }

            return rsp;
        }
    }

    /**
     * Json格式解析(精简版,去掉了一层树形结构)
     */
    public class TopJsonSimplifyReader : ITopReader
    {
        private IDictionary json;

        public TopJsonSimplifyReader(IDictionary json)
        {
            this.json = json;
        }

        public bool HasReturnField(object name)
        {
            return json.Contains(name);
        }

        public object GetPrimitiveObject(object name)
        {
            return json[name];
        }

        public object GetReferenceObject(object name, Type type, DTopConvert convert)
        {
            IDictionary djson = json[name] as IDictionary;
            if (djson != null && djson.Count > 0)
            {
                // The nested object is read with TopJsonSimplifyReader, so any list inside it uses
                // the plain array form.
                return convert(new TopJsonSimplifyReader(djson), type);
            }
            return null;
        }

        /// <summary>
        /// Here the list is a plain array under listName, for example {"users":[{...},{...}]}, and
        /// itemName is not used. Elements are handled as in TopJsonReader.GetListObjects.
        /// </summary>
        public IList GetListObjects(string listName, string itemName, Type type, DTopConvert convert)
        {
            IList objValue = null;
            IList ujson = json[listName] as IList;

            if (ujson != null && ujson.Count > 0)
            {
                Type listType = typeof(List<>).MakeGenericType(new Type[] { type });
                objValue = Activator.CreateInstance(listType) as IList;
                foreach (var jo in ujson)
                {
                    if (typeof(IDictionary).IsAssignableFrom(jo.GetType()))
                    {
                        var item = jo as IDictionary;
                        var obj = convert(new TopJsonSimplifyReader(item), type);
                        if (obj != null)
                        {
                            objValue.Add(obj);
                        }
                    }
                    else if (!typeof(IList).IsAssignableFrom(jo.GetType()))
                    {
                        objValue.Add(jo);
                    }
                }
            }
            return objValue;
        }

    }
}
