/*
 * Maps an object's public fields to and from a Url by reflection. ReadClass names the Url after
 * the runtime type and adds one pair per field; WriteClass looks up each public field name as a
 * key and converts the child back. Both cover float, int, bool, string, their arrays and Url
 * directly. Other field types are nested Urls, which ReadClass builds only when asked and
 * WriteClass always writes into.
 */
using System;
using System.Reflection;
namespace Meltenix.Transcoding
{
    public class UrlUtility
    {
        /// <summary>
        /// Non-recursive form: fields of types outside the supported set are left out.
        /// </summary>
        public static Url ReadClass(object In)
        {
            return ReadClass(In, false);
        }

        /// <summary>
        /// The type name becomes the Url name and each supported public field that is not null becomes a
        /// pair. Other field types are skipped unless isReadClass is true, in which case they are
        /// serialized recursively as nested Urls.
        /// </summary>
        public static Url ReadClass(object In, bool isReadClass)
        {
            // GetFields with no binding flags returns every public field, static ones included; In
            // must not be null, since GetType is called on it.
            Type InType = In.GetType();
            Url url = new Url(InType.Name);  //以类型名为name
            FieldInfo[] menberList = InType.GetFields();
            foreach (FieldInfo eachMenber in menberList)
            {
                object ob = eachMenber.GetValue(In);
                if (ob == null)
                {
                    continue;
                }
                if (eachMenber.FieldType == typeof(float))
                {
                    // Each assignment converts the value through Url's implicit operator, and the
                    // indexer setter makes it a child and rebuilds the whole text, so every field
                    // costs one rebuild.
                    url[eachMenber.Name] = (float)ob;
                }
                else if (eachMenber.FieldType == typeof(int))
                {
                    url[eachMenber.Name] = (int)ob;
                }
                else if (eachMenber.FieldType == typeof(bool))
                {
                    url[eachMenber.Name] = (bool)ob;
                }
                else if (eachMenber.FieldType == typeof(string))
                {
                    url[eachMenber.Name] = (string)ob;
                }
                else if (eachMenber.FieldType == typeof(float[]))
                {
                    url[eachMenber.Name] = (float[])ob;
                }
                else if (eachMenber.FieldType == typeof(int[]))
                {
                    url[eachMenber.Name] = (int[])ob;
                }
                else if (eachMenber.FieldType == typeof(bool[]))
                {
                    url[eachMenber.Name] = (bool[])ob;
                }
                else if (eachMenber.FieldType == typeof(string[]))
                {
                    url[eachMenber.Name] = (string[])ob;
                }
                else if (eachMenber.FieldType == typeof(Url))    //无测试
                {
                    url[eachMenber.Name] = (Url)ob;
                }
                else       //无测试
                {
                    if (isReadClass)
                    {
                        // The nested Url is named after the field value's runtime type, and its
                        // own unsupported fields are read the same way.
                        url[eachMenber.Name] = ReadClass(eachMenber.GetValue(In), isReadClass);
                    }
                    else
                    {
                        continue;
                    }
                }
            }
            return url;
        }

        /// <summary>
        /// Fields with no matching key keep their current values. Conversions follow ValueBase's
        /// rules on the child's text: "abc" becomes 0 in an int field, and "[1,2]" becomes {1,2} in
        /// an int[] field.
        /// </summary>
        public static void WriteClass(object obj, Url url)
        {
            Type objType = obj.GetType();
            FieldInfo[] menberList = objType.GetFields();
            foreach (FieldInfo eachFields in menberList)
            {
                if (url.ContainsKey(eachFields.Name))
                {
                    if (eachFields.FieldType == typeof(float))
                    {
                        // A child text of "3.5" gives 3.5; text that does not parse gives 0 rather
                        // than throwing.
                        eachFields.SetValue(obj, (float)(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(int))
                    {
                        eachFields.SetValue(obj, (int)(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(bool))
                    {
                        eachFields.SetValue(obj, (bool)(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(string))
                    {
                        eachFields.SetValue(obj, (string)(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(float[]))
                    {
                        eachFields.SetValue(obj, (float[])(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(int[]))
                    {
                        eachFields.SetValue(obj, (int[])(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(bool[]))
                    {
                        eachFields.SetValue(obj, (bool[])(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(string[]))
                    {
                        eachFields.SetValue(obj, (string[])(url[eachFields.Name]));
                    }
                    else if (eachFields.FieldType == typeof(Url))    //无测试
                    {
                        eachFields.SetValue(obj, url[eachFields.Name]);
                    }
                    else      //无测试
                    {
                        // Writes into the object the field already holds rather than creating one,
                        // so that field must already hold an instance.
                        WriteClass(eachFields.GetValue(obj), url[eachFields.Name]);
                    }
                }
            }
        }

    }
}
