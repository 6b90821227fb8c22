/*
 * Copies and compares objects by reflection over their instance properties, public and non-public
 * alike. CheckIsChanged compares only the writable primitive, enum and string properties of two
 * objects. The three clone methods each build a new instance through its public parameterless
 * constructor and then walk every writable property. They copy plain values, rebuild generic
 * collections, dictionaries and arrays, and recurse into nested reference objects. CloneObject and
 * CloneObjectSetFlag recurse into themselves, while CloneAllObject handles its own top level and
 * hands every nested object to CloneObject.
 */
namespace MIDEVO.Framework.Common.Utilities
{
    using System;
    using System.Collections;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;

    public sealed class CloneUtil
    {
        /// <summary>
        /// Returns false at the first writable primitive, enum or string property whose value
        /// differs between the two objects, and true when none differs. True therefore means no
        /// tracked change. Properties of any other type, such as decimal, DateTime, classes and
        /// collections, are never compared. Both arguments must be non-null, and each compared
        /// property of the old value's type must also exist, by name, on the new value's type.
        /// </summary>
        public static bool CheckIsChanged<T>(T OldValue, T NewValue)
        {
            Type oldType = OldValue.GetType();
            PropertyInfo[] oldPropertys = oldType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // The new value's type is read on its own, so the two arguments may have different
            // runtime types. Only the old type's properties drive the loop.
            Type NewType = NewValue.GetType();
            PropertyInfo[] NewPropertys = NewType.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);



            // Read-only properties are skipped, so computed values take no part in the comparison.
            // A property with a private setter still reports CanWrite and is compared.
            foreach (PropertyInfo property in oldPropertys)
            {
                // 检查属性是否可写
                if (!property.CanWrite)
                {
                    continue;
                }
                // The exact, case-sensitive name match means a change to IsNotifying alone never
                // counts as a difference.
                if (property.Name == "IsNotifying")
                {
                    continue; //不复制IsNotijfy属性
                }
                // 检查属性类型是否为基本类型或字符串
                if (property.PropertyType.IsPrimitive || property.PropertyType.IsEnum)
                {
                    PropertyInfo NewProperty = NewPropertys.Where(x => x.Name == property.Name).FirstOrDefault();
                    // Equals on the boxed values compares by value and by type. For example, int 5
                    // and int 5 match, but int 5 and long 5 do not.
                    if (!Equals(property.GetValue(OldValue, null), NewProperty.GetValue(NewValue, null)))
                    {
                        return false;
                    }
                }
                else if (property.PropertyType == typeof(string))
                {
                    // Null is mapped to the empty string on both sides, so null and "" count as
                    // equal. "a" and "A" still differ, because string equality is ordinal.
                    object OldValuee = property.GetValue(OldValue, null) == null ? "" : property.GetValue(OldValue, null);
                    PropertyInfo NewProperty = NewPropertys.Where(x => x.Name == property.Name).FirstOrDefault(); ;
                    object NewValuee = NewProperty.GetValue(NewValue, null) == null ? "" : NewProperty.GetValue(NewValue, null); ;
                    if (!Equals(OldValuee, NewValuee))
                    {
                        return false;
                    }
                }
                // 忽略其他复杂类型
            }

            // Also reached when the type has no writable primitive, enum or string property to
            // compare.
            return true;
        }

        /// <summary>
        /// Makes a deep copy. Plain values are copied, generic collections and arrays are rebuilt
        /// with cloned elements, and nested reference objects are cloned by recursion into this
        /// method. The source must be non-null. Every type that gets cloned needs a public
        /// parameterless constructor for Activator.CreateInstance. StepNo is not copied at any
        /// depth, so the copy keeps whatever its constructor sets. Each reference is cloned on its
        /// own: two properties sharing one object end up with two objects, and a graph that refers
        /// back to itself recurses without end.
        /// </summary>
        public static object CloneObject(object objSource)
        {
            //step 1 取的要拷贝的对象的类型
            Type type = objSource.GetType();

            //step 2 创建此类型的实例
            object objTarget = Activator.CreateInstance(type);

            // 获取源对象的所有属性
            PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // 遍历所有属性并克隆
            foreach (PropertyInfo property in propertyInfos)
            {
                // 检查属性是否可写
                if (!property.CanWrite)
                {
                    continue;
                }
                if (property.Name == "StepNo")
                {
                    continue; //不复制StepNo属性
                }
                // 检查属性类型是否为基本类型或字符串
                if (property.PropertyType.IsPrimitive || property.PropertyType.IsEnum || property.PropertyType == typeof(string))
                {
                    // Primitive, enum and string values are shared as they are, since none of them
                    // can be changed in place. This test must come before the IEnumerable test,
                    // because string also implements IEnumerable.
                    property.SetValue(objTarget, property.GetValue(objSource, null), null);
                }
                else if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    // 处理集合和字典
                    if (property.PropertyType.IsGenericType)
                    {
                        // The new collection is built from the property's declared type, so that
                        // type must be concrete and have a parameterless constructor. It is
                        // created before the source is read, so it is thrown away when the source
                        // collection is null.
                        object objTargetCollection = Activator.CreateInstance(property.PropertyType);
                        // Add is looked up by name on the declared type. It is later invoked with
                        // two arguments for dictionaries and with one for every other collection.
                        MethodInfo addMethod = property.PropertyType.GetMethod("Add", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        Debug.Assert(null != addMethod);

                        IEnumerable collection = property.GetValue(objSource, null) as IEnumerable;
                        if (null == collection)
                        {
                            property.SetValue(objTarget, null, null);
                            continue;
                        }

                        // IDictionary is tested on the new target, not on the source. The source's
                        // entries, such as KeyValuePair values, are read through their Key and
                        // Value properties by reflection.
                        if (objTargetCollection is IDictionary)
                        {
                            foreach (var item in collection)
                            {
                                // KeyValuePair
                                var keyProp = item.GetType().GetProperty("Key");
                                var valueProp = item.GetType().GetProperty("Value");
                                // An entry that lacks a Key or a Value property is skipped without
                                // error.
                                if (keyProp != null && valueProp != null)
                                {
                                    var key = keyProp.GetValue(item, null);
                                    var value = valueProp.GetValue(item, null);
                                    // Keys and values must be non-null, because GetType is called
                                    // on each. A primitive, enum or string is reused, and anything
                                    // else is cloned by recursion.
                                    Type keyType = key.GetType();
                                    object keyValue = null;
                                    if (keyType.IsPrimitive || keyType.IsEnum || keyType == typeof(string))
                                    {
                                        keyValue = key;
                                    }
                                    else
                                    {
                                        keyValue = CloneObject(key);
                                    }
                                    Type valueType = value.GetType();
                                    object valueValue = null;
                                    if (valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(string))
                                    {
                                        valueValue = value;
                                    }
                                    else
                                    {
                                        valueValue = CloneObject(value);
                                    }
                                    addMethod.Invoke(objTargetCollection, new object[] { keyValue, valueValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }
                        else
                        {
                            // Items are added in enumeration order, and each must be non-null for
                            // GetType. A List<int> holding 1, 2, 3 gets the same three numbers,
                            // while a list of class objects gets a fresh clone of each one.
                            foreach (var item in collection)
                            {
                                Type itemType = item.GetType();
                                if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                                {
                                    addMethod.Invoke(objTargetCollection, new object[] { item });
                                }
                                else
                                {
                                    var itemValue = CloneObject(item);
                                    addMethod.Invoke(objTargetCollection, new object[] { itemValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }


                    }
                    else
                    {
                        // Any non-generic IEnumerable lands here. An array is copied into a new
                        // array of the same length, and each element must be non-null; another
                        // collection, such as an ArrayList, is copied by its own Clone.
                        Array ss = property.GetValue(objSource, null) as Array;
                        if (null == ss)
                        {
                            // The ICloneable copy decides its own depth; an ArrayList's Clone is
                            // shallow, so its elements stay shared with the source. A null value,
                            // or one that is not ICloneable, leaves the target property null.
                            property.SetValue(objTarget, (property.GetValue(objSource, null) as ICloneable)?.Clone(), null);
                            continue;
                        }
                        // The array is created with the declared array type and the source length.
                        // For example, a three-element int[] source gives a new int[3].
                        Array objTargetCollection = Activator.CreateInstance(property.PropertyType, new object[] { ss.Length }) as Array;

                        // Elements are gathered in an ArrayList first. CopyTo then puts them into
                        // the typed array at the same indexes, from 0 to Length-1.
                        ArrayList temp = new ArrayList();

                        for (int i = 0; i < ss.Length; ++i)
                        {
                            Type itemType = ss.GetValue(i).GetType();
                            if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                            {
                                temp.Add(ss.GetValue(i));
                            }
                            else
                            {
                                var itemValue = CloneObject(ss.GetValue(i));
                                temp.Add(itemValue);
                            }
                        }
                        temp.CopyTo(objTargetCollection, 0);
                        property.SetValue(objTarget, objTargetCollection, null);
                    }
                }
                else
                {
                    // Every other property type lands here. The runtime type of the value is
                    // tested, not the declared type, so an object-typed property holding an int or
                    // a string is copied directly.
                    object tmpValue = property.GetValue(objSource, null);
                    if (tmpValue == null)
                    {
                        property.SetValue(objTarget, null, null);
                        continue;
                    }

                    Type f = tmpValue.GetType();
                    // Structs such as DateTime or decimal are copied through boxing, which gives
                    // the target its own copy. Any other class instance is cloned by recursion.
                    if (f.IsPrimitive || f.IsEnum || f == typeof(string) || f.IsValueType)
                    {
                        property.SetValue(objTarget, tmpValue, null);
                    }
                    else
                    {
                        property.SetValue(objTarget, CloneObject(tmpValue), null);
                    }
                }
            }

            return objTarget;
        }


        /// <summary>
        /// Works like CloneObject, except that primitive, enum and string properties whose name
        /// contains flag are not copied and keep their constructor value. Collection and class
        /// properties are copied even when their name contains flag. Nested objects, collection
        /// items, dictionary keys and values, and array elements all recurse into this method, so
        /// the rule holds at every depth. flag must be non-null for Contains.
        /// </summary>
        public static object CloneObjectSetFlag(object objSource, string flag, bool setValue)
        {
            //step 1 取的要拷贝的对象的类型
            Type type = objSource.GetType();

            //step 2 创建此类型的实例
            object objTarget = Activator.CreateInstance(type);

            // 获取源对象的所有属性
            PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // 遍历所有属性并克隆
            foreach (PropertyInfo property in propertyInfos)
            {
                // 检查属性是否可写
                if (!property.CanWrite)
                {
                    continue;
                }
                // StepNo is skipped here as well, whatever flag is.
                if (property.Name == "StepNo")
                {
                    continue; //不复制StepNo属性
                }
                // 检查属性类型是否为基本类型或字符串
                if (property.PropertyType.IsPrimitive || property.PropertyType.IsEnum || property.PropertyType == typeof(string))
                {
                    // Contains is an ordinal, case-sensitive substring test. With flag "Id", the
                    // properties Id, ParentId and Identity are all left uncopied, but ID is
                    // copied.
                    if (property.Name.Contains(flag))
                    {
                        //不复制名称包含flag的属性
                    }
                    else
                    property.SetValue(objTarget, property.GetValue(objSource, null), null);
                }
                else if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    // 处理集合和字典
                    if (property.PropertyType.IsGenericType)
                    {
                        // The collection handling matches CloneObject, but each recursion goes
                        // through CloneObjectSetFlag, so the flag also applies inside cloned
                        // items.
                        object objTargetCollection = Activator.CreateInstance(property.PropertyType);
                        MethodInfo addMethod = property.PropertyType.GetMethod("Add", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        Debug.Assert(null != addMethod);

                        IEnumerable collection = property.GetValue(objSource, null) as IEnumerable;
                        if (null == collection)
                        {
                            property.SetValue(objTarget, null, null);
                            continue;
                        }

                        if (objTargetCollection is IDictionary)
                        {
                            foreach (var item in collection)
                            {
                                // KeyValuePair
                                var keyProp = item.GetType().GetProperty("Key");
                                var valueProp = item.GetType().GetProperty("Value");
                                if (keyProp != null && valueProp != null)
                                {
                                    var key = keyProp.GetValue(item, null);
                                    var value = valueProp.GetValue(item, null);
                                    Type keyType = key.GetType();
                                    object keyValue = null;
                                    if (keyType.IsPrimitive || keyType.IsEnum || keyType == typeof(string))
                                    {
                                        keyValue = key;
                                    }
                                    else
                                    {
                                        keyValue = CloneObjectSetFlag(key, flag, setValue);
                                    }
                                    Type valueType = value.GetType();
                                    object valueValue = null;
                                    if (valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(string))
                                    {
                                        valueValue = value;
                                    }
                                    else
                                    {
                                        valueValue = CloneObjectSetFlag(value, flag, setValue);
                                    }
                                    addMethod.Invoke(objTargetCollection, new object[] { keyValue, valueValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }
                        else
                        {
                            foreach (var item in collection)
                            {
                                Type itemType = item.GetType();
                                if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                                {
                                    addMethod.Invoke(objTargetCollection, new object[] { item });
                                }
                                else
                                {
                                    var itemValue = CloneObjectSetFlag(item, flag, setValue);
                                    addMethod.Invoke(objTargetCollection, new object[] { itemValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }


                    }
                    else
                    {
                        Array ss = property.GetValue(objSource, null) as Array;
                        if (null == ss)
                        {
                            // As in CloneObject, a non-array value is copied by its own Clone, or
                            // set to null when it is not ICloneable.
                            property.SetValue(objTarget, (property.GetValue(objSource, null) as ICloneable)?.Clone(), null);
                            continue;
                        }
                        Array objTargetCollection = Activator.CreateInstance(property.PropertyType, new object[] { ss.Length }) as Array;

                        ArrayList temp = new ArrayList();

                        for (int i = 0; i < ss.Length; ++i)
                        {
                            Type itemType = ss.GetValue(i).GetType();
                            if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                            {
                                temp.Add(ss.GetValue(i));
                            }
                            else
                            {
                                var itemValue = CloneObjectSetFlag(ss.GetValue(i), flag, setValue);
                                temp.Add(itemValue);
                            }
                        }
                        temp.CopyTo(objTargetCollection, 0);
                        property.SetValue(objTarget, objTargetCollection, null);
                    }
                }
                else
                {
                    // Null stays null, and structs are copied through boxing. Classes recurse with
                    // the same flag and setValue.
                    object tmpValue = property.GetValue(objSource, null);
                    if (tmpValue == null)
                    {
                        property.SetValue(objTarget, null, null);
                        continue;
                    }

                    Type f = tmpValue.GetType();
                    if (f.IsPrimitive || f.IsEnum || f == typeof(string) || f.IsValueType)
                    {
                        property.SetValue(objTarget, tmpValue, null);
                    }
                    else
                    {
                        property.SetValue(objTarget, CloneObjectSetFlag(tmpValue, flag, setValue), null);
                    }
                }
            }

            return objTarget;
        }



        /// <summary>
        /// Copies like CloneObject, but does not skip StepNo on the top-level object. Every nested
        /// object, collection item, dictionary key or value, and array element is cloned through
        /// CloneObject instead. StepNo is therefore still dropped everywhere below the top level,
        /// where it keeps the nested object's constructor value.
        /// </summary>
        public static object CloneAllObject(object objSource)
        {
            //step 1 取的要拷贝的对象的类型
            Type type = objSource.GetType();

            //step 2 创建此类型的实例
            object objTarget = Activator.CreateInstance(type);

            // 获取源对象的所有属性
            PropertyInfo[] propertyInfos = type.GetProperties(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);

            // 遍历所有属性并克隆
            foreach (PropertyInfo property in propertyInfos)
            {
                // 检查属性是否可写
                if (!property.CanWrite)
                {
                    continue;
                }
                // 检查属性类型是否为基本类型或字符串
                if (property.PropertyType.IsPrimitive || property.PropertyType.IsEnum || property.PropertyType == typeof(string))
                {
                    // No StepNo check comes before this, so StepNo is copied here along with every
                    // other primitive, enum or string property.
                    property.SetValue(objTarget, property.GetValue(objSource, null), null);
                }
                else if (typeof(IEnumerable).IsAssignableFrom(property.PropertyType))
                {
                    // 处理集合和字典
                    if (property.PropertyType.IsGenericType)
                    {
                        object objTargetCollection = Activator.CreateInstance(property.PropertyType);
                        MethodInfo addMethod = property.PropertyType.GetMethod("Add", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance);
                        Debug.Assert(null != addMethod);

                        IEnumerable collection = property.GetValue(objSource, null) as IEnumerable;
                        if (null == collection)
                        {
                            property.SetValue(objTarget, null, null);
                            continue;
                        }

                        if (objTargetCollection is IDictionary)
                        {
                            foreach (var item in collection)
                            {
                                // KeyValuePair
                                var keyProp = item.GetType().GetProperty("Key");
                                var valueProp = item.GetType().GetProperty("Value");
                                if (keyProp != null && valueProp != null)
                                {
                                    var key = keyProp.GetValue(item, null);
                                    var value = valueProp.GetValue(item, null);
                                    Type keyType = key.GetType();
                                    object keyValue = null;
                                    if (keyType.IsPrimitive || keyType.IsEnum || keyType == typeof(string))
                                    {
                                        keyValue = key;
                                    }
                                    else
                                    {
                                        // The nested clone goes through CloneObject, not
                                        // CloneAllObject, so a key object loses its StepNo.
                                        keyValue = CloneObject(key);
                                    }
                                    Type valueType = value.GetType();
                                    object valueValue = null;
                                    if (valueType.IsPrimitive || valueType.IsEnum || valueType == typeof(string))
                                    {
                                        valueValue = value;
                                    }
                                    else
                                    {
                                        valueValue = CloneObject(value);
                                    }
                                    addMethod.Invoke(objTargetCollection, new object[] { keyValue, valueValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }
                        else
                        {
                            foreach (var item in collection)
                            {
                                Type itemType = item.GetType();
                                if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                                {
                                    addMethod.Invoke(objTargetCollection, new object[] { item });
                                }
                                else
                                {
                                    // List items are also cloned through CloneObject and lose
                                    // their StepNo, like dictionary keys and values.
                                    var itemValue = CloneObject(item);
                                    addMethod.Invoke(objTargetCollection, new object[] { itemValue });
                                }
                            }
                            property.SetValue(objTarget, objTargetCollection, null);
                        }


                    }
                    else
                    {
                        Array ss = property.GetValue(objSource, null) as Array;
                        if (null == ss)
                        {
                            property.SetValue(objTarget, (property.GetValue(objSource, null) as ICloneable)?.Clone(), null);
                            continue;
                        }
                        Array objTargetCollection = Activator.CreateInstance(property.PropertyType, new object[] { ss.Length }) as Array;

                        ArrayList temp = new ArrayList();

                        for (int i = 0; i < ss.Length; ++i)
                        {
                            Type itemType = ss.GetValue(i).GetType();
                            if (itemType.IsPrimitive || itemType.IsEnum || itemType == typeof(string))
                            {
                                temp.Add(ss.GetValue(i));
                            }
                            else
                            {
                                var itemValue = CloneObject(ss.GetValue(i));
                                temp.Add(itemValue);
                            }
                        }
                        temp.CopyTo(objTargetCollection, 0);
                        property.SetValue(objTarget, objTargetCollection, null);
                    }
                }
                else
                {
                    object tmpValue = property.GetValue(objSource, null);
                    if (tmpValue == null)
                    {
                        property.SetValue(objTarget, null, null);
                        continue;
                    }

                    Type f = tmpValue.GetType();
                    if (f.IsPrimitive || f.IsEnum || f == typeof(string) || f.IsValueType)
                    {
                        property.SetValue(objTarget, tmpValue, null);
                    }
                    else
                    {
                        // A nested class instance is likewise cloned through CloneObject, which
                        // drops its StepNo.
                        property.SetValue(objTarget, CloneObject(tmpValue), null);
                    }
                }
            }

            return objTarget;
        }
    }
}
