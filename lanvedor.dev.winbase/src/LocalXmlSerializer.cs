/*
 * Serializes an object graph to XML by reflection. The root element takes the object's type name.
 * Every public property that can be both read and written and has no XmlIgnore becomes a child
 * element. Leaf values are formatted by _to_string, lists become a wrapper element with one child
 * per item, and other objects are serialized recursively. Nulls, empty lists and values that
 * format to an empty string (zero, false, the default date) are left out, so the output holds only
 * values that are set. The text is tab-indented, uses CRLF line breaks and starts with a
 * hand-built utf-8 declaration.
 */
using Galaxy.Core;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Xml;

namespace lanvedor.dev.winbase
{
    public class LocalXmlSerializer
    {
        /// <summary>
        /// Creates the root element from objType.Name with no namespace, fills it through
        /// _serialize_inner and returns the formatted text.
        /// </summary>
        public string Serialize(object obj)
        {
            Type objType = obj.GetType();

            XmlDocument xmlDoc = new XmlDocument();
            XmlNode node = xmlDoc.CreateNode(XmlNodeType.Element, objType.Name, string.Empty);
            xmlDoc.AppendChild(node);

            _serialize_inner(xmlDoc, node, obj);

            var xml = _get_xml(xmlDoc);
            return xml;
        }

        /// <summary>
        /// The writer's own declaration is omitted because an XmlWriter backed by a StringBuilder
        /// would declare utf-16. A utf-8 declaration is prepended instead, to match the UTF-8 text
        /// that SaveDesignerData writes.
        /// </summary>
        string _get_xml(XmlDocument doc)
        {
            StringBuilder sb = new StringBuilder();

            XmlWriterSettings settings = new XmlWriterSettings
            {
                Indent = true,
                IndentChars = "\t",
                NewLineChars = "\r\n",
                OmitXmlDeclaration = true
            };

            using (XmlWriter writer = XmlWriter.Create(sb, settings))
            {
                doc.Save(writer);
            }
            var xml = sb.ToString();
            xml = $@"<?xml version=""1.0"" encoding=""utf-8""?>" + Environment.NewLine + xml;
            return xml;
        }

        private void _serialize_inner(XmlDocument doc, XmlNode parNode, object obj)
        {
            Type objType = obj.GetType();

            var props = objType
                .GetProperties()
                .Where(x => x.CanWrite && x.CanRead)
                .ToList();

            foreach (var propInfo in props)
            {
                // Only XmlIgnoreAttribute from System.Xml.Serialization excludes a property.
                // Element names come from XmlArray and XmlArrayItem only for non-string lists.
                var isAnnotation = propInfo.GetCustomAttributes(true)
                    .OfType<System.Xml.Serialization.XmlIgnoreAttribute>()
                    .FirstOrDefault() is not null;

                if (isAnnotation)
                {
                    // annotations skipped
                }
                else
                {
                    var value = propInfo.GetValue(obj, null);

                    if (value is null) { continue; }
                    else if (value is System.Collections.IList list)
                    {
                        // Empty lists, and lists holding only nulls, produce no element.
                        if (list.Count == 0) continue;

                        string arrName = "";
                        string arrItemName = "";

                        // The first non-null item decides the names for the whole list. For
                        // strings, the property name becomes the wrapper name and "string" the
                        // item name. Anything else needs both an XmlArray and an XmlArrayItem
                        // element name, or an ArgumentException naming the property is thrown.
                        var firstItem = _get_first_item(list);
                        if (firstItem is null) continue;
                        if (firstItem.GetType() == typeof(string))
                        {
                            arrName = propInfo.Name;
                            arrItemName = "string";
                        }
                        else
                        {
                            arrName = propInfo.GetCustomAttributes(true)
                                .OfType<System.Xml.Serialization.XmlArrayAttribute>()
                                .FirstOrDefault()?.ElementName ?? "";
                            arrItemName = propInfo.GetCustomAttributes(true)
                                .OfType<System.Xml.Serialization.XmlArrayItemAttribute>()
                                .FirstOrDefault()?.ElementName ?? "";

                            if (arrName.IsInitial() || arrItemName.IsInitial())
                                throw new ArgumentException("arrName or arrItemName could not be calculated - " + propInfo.Name);
                        }

                        var child = doc.CreateNode(XmlNodeType.Element, arrName, "");
                        parNode.AppendChild(child);

                        // Null items are skipped. Each remaining item is checked on its own: a
                        // string item gets text content, and any other item is serialized
                        // recursively inside its item element.
                        foreach (object itemObj in list)
                        {
                            if (itemObj is null) continue;

                            var itemChild = doc.CreateNode(XmlNodeType.Element, arrItemName, "");
                            child.AppendChild(itemChild);

                            if (itemObj.GetType() == typeof(string))
                            { // only if string
                                itemChild.InnerText = (string)itemObj;
                            }
                            else
                            {
                                _serialize_inner(doc, itemChild, itemObj);
                            }
                        }
                    }
                    else if (_is_primative_type(value))
                    {
                        // A leaf whose text comes out empty is not written, so an int 0 or a false
                        // bool leaves no element.
                        var v = _to_string(value);
                        if (v.IsNotInitial())
                        {
                            XmlNode childNode = doc.CreateNode(XmlNodeType.Element, propInfo.Name, string.Empty);
                            childNode.InnerText = v;
                            parNode.AppendChild(childNode);
                        }
                    }
                    else
                    {
                        // Any non-null value that is neither a list nor a leaf type becomes an
                        // element named after the property, filled with that value's own
                        // properties.
                        var child = doc.CreateNode(XmlNodeType.Element, propInfo.Name, "");
                        parNode.AppendChild(child);

                        _serialize_inner(doc, child, value);
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first non-null item, or null when every item is null.
        /// </summary>
        private object _get_first_item(System.Collections.IList list)
        {
            foreach (var item in list) if (item != null) return item;
            return null;
        }

        /// <summary>
        /// Only these types count as leaf values; any other non-list value is serialized as a
        /// nested element.
        /// </summary>
        bool _is_primative_type(object obj)
        {
            Type valueType = obj.GetType();
            if (valueType == typeof(string)) return true;
            else if (valueType == typeof(decimal) || valueType == typeof(decimal?) ||
                valueType == typeof(int) || valueType == typeof(int?) || valueType == typeof(long)) return true;
            else if (valueType == typeof(double) || valueType == typeof(float) || valueType.IsEnum) return true;
            else if (valueType == typeof(bool) || valueType == typeof(bool?)) return true;
            else if (valueType == typeof(DateTime) || valueType == typeof(DateTime?)) return true;
            else return false;
        }

        /// <summary>
        /// Formats leaf values so that defaults turn into empty strings: any number equal to zero,
        /// false and CoreFuncs.DefDate all return empty, which makes the caller leave them out.
        /// Enums are written by name, even at their zero value.
        /// </summary>
        string _to_string(object value)
        {
            if (value == null) return "";

            Type valueType = value.GetType();
            if (valueType == typeof(string))
            {
                return Convert.ToString(value);
            }
            else if (valueType == typeof(decimal) || valueType == typeof(decimal?) ||
                valueType == typeof(int) || valueType == typeof(int?) || valueType == typeof(long))
            {
                // int, long and decimal all go through decimal with the invariant culture, so 5
                // gives "5" and 12.50m keeps its scale as "12.50".
                var vn = Convert.ToDecimal(value);
                if (vn == 0.0m) return "";

                var result = vn.ToString(System.Globalization.CultureInfo.InvariantCulture);
                return result;
            }
            else if (valueType == typeof(double) || valueType == typeof(float))
            {
                var vn = Convert.ToDouble(value);
                // XmlConvert writes the number in culture-independent form, so 1.5 always has a
                // dot as its decimal separator.
                return vn == 0.0 ? "" : XmlConvert.ToString(vn);
            }
            else if (valueType.IsEnum) return value.ToString();
            else if (valueType == typeof(bool) || valueType == typeof(bool?))
            {
                var vn = Convert.ToBoolean(value);
                var result = vn == true ? "true" : "";
                return result;
            }
            else if (valueType == typeof(DateTime) || valueType == typeof(DateTime?))
            {
                var vn = Convert.ToDateTime(value);
                if (vn == CoreFuncs.DefDate) return "";

                // Dates use the invariant culture, millisecond precision and no time-zone suffix.
                var result = vn.ToString("yyyy-MM-ddTHH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture);
                return result;
            }
            else throw new ArgumentException($"Type is not known-{value.GetType()}");
        }
    }
}
