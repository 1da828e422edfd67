using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;
using Utilities.Collections;
using Utilities.Conversions;
using Utilities.Optional;

//-------------------------------------------------------------------------------------
namespace Utilities.Reflection
{
    /// <summary>
    /// Add here everything related to reflection
    /// </summary>
    public static class ReflectionUtils
    {
        #region internal
        /// <summary>
        /// Keyed by type only, so it holds only the lists for public instance members; other
        /// BindingFlags are not cached. The dictionary is not synchronised, so
        /// concurrent first calls can race on Add.
        /// </summary>
        private static readonly Dictionary<Type, IImmutableList<MemberInfo>> MemberInfoCache
            = new Dictionary<Type, IImmutableList<MemberInfo>>();

        /// <summary>
        /// Init-only setters carry this type as a required modifier on their return parameter; it
        /// is how they are told apart from ordinary setters.
        /// </summary>
        private static Type ExternalInitType { get; } = typeof(IsExternalInit);
        #endregion

        #region public --> various

        /// <summary>
        /// returns the PropertyInfo or FieldInfo for the name given
        /// </summary>
        /// <param name="type">the type to resolve the member from</param>
        /// <param name="name">the name of the member</param>
        /// <returns>returns the PropertyInfo or FieldInfo matching the name given, null otherwise</returns>
        public static MemberInfo GetMemberInfo(this Type type, string name)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // Properties win over fields when both share the name.
            MemberInfo retval = type.GetProperty(name);
            if (retval is null)
            {
                retval = type.GetField(name);
            }
            if (retval is null)
            {
                throw new InvalidOperationException(type.Name + " has neither a property nor a field named " + name);
            }

            return retval;
        }


        /// <summary>
        /// returns the type of the member
        /// </summary>
        /// <param name="info">the member</param>
        /// <returns>returns the type</returns>
        public static Type GetMemberType(this MemberInfo info)
        {
            if (info is null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            if (info is FieldInfo fieldInfo)
            {
                return fieldInfo.FieldType;
            }

            if (info is PropertyInfo propertyInfo)
            {
                return propertyInfo.PropertyType;
            }

            throw new InvalidOperationException(info.Name + " is neither a property nor a field");
        }

        /// <summary>
        /// indicates whether the set method is actually an init method
        /// from: https://stackoverflow.com/questions/64749385/predicate-to-mark-a-member-as-init-only-in-c-sharp-9-0
        /// </summary>
        public static bool IsInitOnly(this PropertyInfo propertyInfo)
        {
            MethodInfo? setMethod = propertyInfo.SetMethod;
            if (setMethod is null)
            {
                return false;
            }

            // A setter with this modifier can be called through reflection but is meant only for
            // object initialisation.
            return setMethod.ReturnParameter.GetRequiredCustomModifiers().Contains(ExternalInitType);
        }

        /// <summary>
        /// set the value of the member
        /// </summary>
        /// <param name="info">the member to set the value for</param>
        /// <param name="data">the instance to set the value for</param>
        /// <param name="value">the value</param>
        /// <param name="nonPublic">set the value even if the setter is not public</param>
        public static void SetMemberValue<TValue>(this MemberInfo info, object data, TValue value, bool nonPublic = false)
        {
            // Readonly fields are refused here; init-only properties are not, since they still
            // have a set method.
            if (info is FieldInfo fieldInfo && !fieldInfo.IsInitOnly)
            {
                fieldInfo.SetValue(data, value);
                return;
            }

            // With nonPublic false only a public setter qualifies; a private setter makes the call
            // fall through to the exception.
            if (info is PropertyInfo propertyInfo && propertyInfo.GetSetMethod(nonPublic) is not null)
            {
                propertyInfo.SetValue(data, value, null);
                return;
            }

            throw new ArgumentException("failed to set " + info.DeclaringType.FullName + "." + info.Name + "; you can only set values for non-readonly Fields or Properties with a public " + (nonPublic ? "or non-public " : "") + " setter");
        }

        /// <summary>
        /// set the value of the member
        /// </summary>
        /// <param name="info">the member to set the value for</param>
        /// <param name="data">the instance to set the value for</param>
        /// <param name="value">the value</param>
        /// <param name="options">type conversions options for value</param>
        /// <param name="nonPublic">set the value even if the setter is not public</param>
        public static void SetMemberValue<TValue>(this MemberInfo info, object data, TValue value, TypeConversionOptions options, bool nonPublic = false)
        {
            if (info is FieldInfo fieldInfo && !fieldInfo.IsInitOnly)
            {
                // The value is converted to the member's declared type first, so a string can be
                // assigned to an int member if the options allow it.
                fieldInfo.SetValue(data, ConversionUtils.ChangeType(value, fieldInfo.FieldType, options));
                return;
            }

            if (info is PropertyInfo propertyInfo && propertyInfo.GetSetMethod(nonPublic) is not null)
            {
                propertyInfo.SetValue(data, ConversionUtils.ChangeType(value, propertyInfo.PropertyType, options));
                return;
            }

            throw new ArgumentException("you can only set values for not-readonly Fields or Properties with a public " + (nonPublic ? "or non-public " : "") + " setter");
        }

        /// <summary>
        /// get the value of the member
        /// </summary>
        /// <param name="info">the member to set the value for</param>
        /// <param name="data">the instance to set the value for</param>
        /// <returns>returns the member's value</returns>
        public static object GetMemberValue(this MemberInfo info, object data)
        {
            if (info is FieldInfo fieldInfo)
            {
                return fieldInfo.GetValue(data);
            }

            if (info is PropertyInfo propertyInfo)
            {
                return propertyInfo.GetValue(data, null);
            }
            throw new ArgumentException("you can only get values for Fields and Properties");
        }

        /// <summary>
        /// get the value of the member
        /// </summary>
        /// <param name="info">the member to set the value for</param>
        /// <param name="data">the instance to set the value for</param>
        /// <returns>returns the member's value</returns>
        public static TValue GetMemberValue<TValue>(this MemberInfo info, object data)
        {
            // The cast is a direct unboxing, so TValue must match the stored type exactly for
            // value types; an int member read as long throws.
            return (TValue)GetMemberValue(info, data);
        }

        /// <summary>
        /// returns the default value for TValue
        /// that is: default(TValue) or a new instance,
        /// for value types and pseudo value types (like string)
        /// this assumes that "new TValue" works, without Invoker.CreateInstance
        /// </summary>
        /// <returns>returns the default value for TValue</returns>
        public static TValue GetDefaultValue<TValue>()
        {
            var dataType = typeof(TValue);
            // String has no parameterless constructor, so it is special-cased to give an empty
            // string rather than null.
            if (dataType == typeof(string))
            {
                return (TValue)Convert.ChangeType(string.Empty, typeof(string), CultureInfo.InvariantCulture);
            }
            else if (dataType.IsValueType || dataType.GetConstructor(Type.EmptyTypes) is not null)
            {
                return (TValue)Activator.CreateInstance(dataType);
            }

            return default(TValue);
        }

        /// <summary>
        /// get the default value for the type dataType
        /// this assumes that dataType provides a parameterless (even private) ctor
        /// </summary>
        /// <param name="dataType">the type to create an instance for</param>
        /// <exception cref="ArgumentNullException">if dataType is null</exception>
        /// <returns>returns the default value for the type</returns>
        public static object GetDefaultValue(Type dataType)
        {
            if (dataType is null)
            {
                throw new ArgumentNullException(nameof(dataType));
            }

            if (dataType == typeof(string))
            {
                return string.Empty;
            }
            else if (dataType.IsValueType || dataType.GetConstructor(Type.EmptyTypes) is not null)
            {
                return Activator.CreateInstance(dataType);
            }

            return null;
        }

        /// <summary>
        /// Creates a default value for the member's underlying type.
        /// doesn't work for properties without backing members (i.e. constructed properties)
        /// the underlying member must have a parameterless (even private) ctor
        /// </summary>
        /// <param name="memberInfo">the MemberInfo</param>
        /// <returns>returns the default value</returns>
        public static object GetDefaultValue(this MemberInfo memberInfo)
        {
            if (memberInfo is FieldInfo fieldInfo)
            {
                return GetDefaultValue(fieldInfo.FieldType);
            }

            if (memberInfo is PropertyInfo propertyInfo)
            {
                return GetDefaultValue(propertyInfo.PropertyType);
            }

            // Members other than fields and properties have no default value and give null.
            return null;
        }

        /// <summary>
        /// Returns the TValue Attribute if the Field or the Property of the Object have Attributes set
        /// or the defaultValue otherwise.
        /// </summary>
        /// <param name="memberInfo">The member to check</param>
        /// <param name="defaultValue">the default value to return if no attribute exists</param>
        /// <exception cref="ArgumentNullException">if memberInfo is null</exception>
        /// <returns>returns the attribute from the member</returns>
        public static TValue GetAttribute<TValue>(this MemberInfo memberInfo, TValue defaultValue = default)
        {
            if (memberInfo is null)
            {
                throw new ArgumentNullException(nameof(memberInfo));
            }

            var attr = memberInfo.GetCustomAttributes(typeof(TValue), false);
            if (attr.Length == 0)
            {
                return defaultValue;
            }

            // Only the first matching attribute is returned when several are applied; inherited
            // attributes are not considered.
            return (TValue)attr[0];
        }

        /// <summary>
        /// Returns the TValue Attribute if the Field or the Property of the Object have Attributes set
        /// or the defaultValue otherwise.
        /// </summary>
        /// <param name="memberInfo">The member to check</param>
        /// <exception cref="ArgumentNullException">if memberInfo is null</exception>
        /// <returns>returns the attribute or none from the member</returns>
        public static Option<TValue> GetAttributeOrNone<TValue>(this MemberInfo memberInfo)
        {
            if (memberInfo is null)
            {
                throw new ArgumentNullException(nameof(memberInfo));
            }

            var attr = memberInfo.GetCustomAttributes(typeof(TValue), false);
            if (attr.Length == 0)
            {
                // Absence is reported as None instead of null so callers need not pick a
                // placeholder value.
                return None.Value;
            }

            return (TValue)attr[0];
        }

        /// <summary>
        /// gets the DataMembers for a type
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="flags">the BindingFlags</param>
        /// <exception cref="ArgumentNullException">if type is null</exception>
        /// <returns>returns the DataMembers for a type</returns>
        public static IImmutableList<MemberInfo> GetDataMembers(this Type type, BindingFlags flags)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // The list for public instance members is built once per type and reused; it holds
            // fields first, then properties.
            if (flags != (BindingFlags.Public | BindingFlags.Instance))
            {
                return ImmutableList<MemberInfo>.Empty.
                     AddRange(type.GetFields(flags)).
                     AddRange(type.GetProperties(flags));
            }
            if (!MemberInfoCache.TryGetValue(type, out var list))
            {
                list = ImmutableList<MemberInfo>.Empty.
                     AddRange(type.GetFields(flags)).
                     AddRange(type.GetProperties(flags));
                MemberInfoCache.Add(type, list);
            }

            return list;
        }

        /// <summary>
        /// gets the DataMembers for a type
        /// </summary>
        /// <param name="type">the type</param>
        /// <exception cref="ArgumentNullException">if type is null</exception>
        /// <returns>returns the DataMembers for a type</returns>
        public static IImmutableList<MemberInfo> GetDataMembers(this Type type)
        {
            return GetDataMembers(type, BindingFlags.Public | BindingFlags.Instance);
        }

        /// <summary>
        /// returns the types' generic parameters or empty, if type is NOT a generic type
        /// </summary>
        /// <param name="type">the type</param>
        /// <exception cref="ArgumentNullException">if type is null</exception>
        public static Type[] GetGenericTypeArguments(this Type type)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            // An open generic definition is treated like a non-generic type and yields no
            // arguments.
            if (type.IsGenericType && !type.IsGenericTypeDefinition)
            {
                return type.GetGenericArguments();
            }

            return Type.EmptyTypes;
        }

        /// <summary>
        /// returns true if type is a (subclass of) typeOrInterface
        /// simple "is" is not sufficient in reflection land
        /// this works for typeOrInterface and type having generic type parameters
        /// </summary>
        /// <param name="type">the type to check</param>
        /// <param name="typeOrInterface">the type or interface</param>
        /// <returns>returns true if type is a (subclass of) typeOrInterface, false otherwise</returns>
        public static bool IsInstanceOfGenericType(this Type type, Type typeOrInterface)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (typeOrInterface is null)
            {
                throw new ArgumentNullException(nameof(typeOrInterface));
            }

            var genericArguments = GetGenericTypeArguments(type);
            // The type's own generic arguments are plugged into typeOrInterface, so a match needs
            // the same arity and arguments. For List<int> against IEnumerable<> this tests
            // IEnumerable<int>; a non-generic type or a different arity gives false.
            if (genericArguments.Length == 0 || genericArguments.Length != typeOrInterface.GetGenericArguments().Length)
            {
                return false;
            }
            return typeOrInterface.MakeGenericType(genericArguments).IsAssignableFrom(type);
        }

        /// <summary>
        /// returns true if type is a (subclass of) typeOrInterface
        /// simple "is" is not sufficient in reflection land
        /// this works for typeOrInterface and type NOT having generic type parameters
        /// </summary>
        /// <param name="type">the type</param>
        /// <param name="typeOrInterface">the base type to check</param>
        /// <exception cref="ArgumentNullException">type or typeOrInterface is null</exception>
        public static bool IsInstanceOfNonGenericType(this Type type, Type typeOrInterface)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (typeOrInterface is null)
            {
                throw new ArgumentNullException(nameof(typeOrInterface));
            }

            return typeOrInterface.IsAssignableFrom(type);
        }


        /// <summary>
        /// returns true if type is a (subclass of) typeOrInterface
        /// simple "is" is not sufficient in reflection land
        /// </summary>
        /// <param name="type">the type to check</param>
        /// <param name="typeOrInterface">the type or interface</param>
        /// <returns>returns true if type is a (subclass of) typeOrInterface, false otherwise</returns>
        public static bool IsInstanceOfAnyType(this Type type, Type typeOrInterface)
        {
            if (type is null)
            {
                throw new ArgumentNullException(nameof(type));
            }

            if (typeOrInterface is null)
            {
                throw new ArgumentNullException(nameof(typeOrInterface));
            }

            // Open generic targets go through argument substitution; closed or plain targets use a
            // direct assignability test.
            if (typeOrInterface.IsGenericTypeDefinition)
            {
                return type.IsInstanceOfGenericType(typeOrInterface);
            }

            return type.IsInstanceOfNonGenericType(typeOrInterface);
        }

        /// <summary>
        /// gets the name of the property's referenced
        /// </summary>
        /// <typeparam name="T">the type of the expression returned by the lambda</typeparam>
        /// <param name="propertyLambda">the lambda</param>
        /// <returns>returns the name of the property's referenced</returns>
        public static string GetPropertyName<T>(this Expression<Func<T>> propertyLambda)
        {
            if (propertyLambda is null)
            {
                throw new ArgumentNullException(nameof(propertyLambda));
            }

            if (propertyLambda.Body is MemberExpression memberExpr)
            {
                return memberExpr.Member.Name;
            }

            if (propertyLambda.Body is BinaryExpression binaryExpr
                && binaryExpr.NodeType == ExpressionType.ArrayIndex)
            {
                // The index is written as the expression text, so a constant gives "Bar[2]" while
                // a variable gives its expression form.
                return ((MemberExpression)binaryExpr.Left).Member.Name + "[" + binaryExpr.Right.ToString() + "]";
            }

            if (propertyLambda.Body is MethodCallExpression methodExpr
                 && methodExpr.Method.Name == "get_Item")
            {
                return ((MemberExpression)methodExpr.Object).Member.Name + "[" + methodExpr.Arguments[0].ToString() + "]";
            }

            throw new ArgumentException("You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'")
            { Data = { ["propertyLambda"] = propertyLambda.ToString() } };
        }

        /// <summary>
        /// gets the MemberInfo of the member referenced in the lambda
        /// </summary>
        /// <typeparam name="T">the type of the expression returned by the lambda</typeparam>
        /// <param name="memberLambda">the lambda</param>
        /// <returns>returns the MemberInfo of the member referenced in the lambda</returns>
        public static MemberInfo GetMemberInfo<T>(this Expression<Func<T>> memberLambda)
        {
            if (memberLambda is null)
            {
                throw new ArgumentNullException(nameof(memberLambda));
            }

            if (memberLambda.Body is MemberExpression memberExpr)
            {
                return memberExpr.Member;
            }

            if (memberLambda.Body is BinaryExpression binaryExpr
                && binaryExpr.NodeType == ExpressionType.ArrayIndex)
            {
                return ((MemberExpression)binaryExpr.Left).Member;
            }

            if (memberLambda.Body is MethodCallExpression methodExpr
                 && methodExpr.Method.Name == "get_Item")
            {
                return ((MemberExpression)methodExpr.Object).Member;
            }

            throw new ArgumentException("You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'")
            { Data = { ["memberLambda"] = memberLambda.ToString() } };
        }

        /// <summary>
        /// returns the member referenced in the lambda and sets the index, if the member is indexable
        /// </summary>
        /// <typeparam name="T">the type of the expression returned by the lambda</typeparam>
        /// <param name="memberLambda">the lambda</param>
        /// <param name="index">the index of the member or -1</param>
        /// <returns>returns the MemberInfo of the member referenced in the lambda</returns>
        public static MemberInfo GetMemberInfo<T>(this Expression<Func<T>> memberLambda, out int index)
        {
            if (memberLambda is null)
            {
                throw new ArgumentNullException(nameof(memberLambda));
            }

            index = -1;
            if (memberLambda.Body is MemberExpression memberExpr)
            {
                return memberExpr.Member;
            }

            if (memberLambda.Body is BinaryExpression binaryExpr
                && binaryExpr.NodeType == ExpressionType.ArrayIndex)
            {
                // A non-literal index does not parse and is reported as -1, the same as no index.
                if (!int.TryParse(binaryExpr.Right.ToString(), out index))
                {
                    index = -1;
                }
                return ((MemberExpression)binaryExpr.Left).Member;
            }

            if (memberLambda.Body is MethodCallExpression methodExpr
                 && methodExpr.Method.Name == "get_Item")
            {
                if (!int.TryParse(methodExpr.Arguments[0].ToString(), out index))
                {
                    index = -1;
                }
                return ((MemberExpression)methodExpr.Object).Member;
            }

            throw new ArgumentException("You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'")
            { Data = { ["memberLambda"] = memberLambda.ToString() } };
        }

        /// <summary>
        /// get the names of the property's referenced
        /// <example>
        /// the count is 3
        /// and it's a method body
        /// return will be SomeProperty.SomeProperty.SomeProperty
        /// </example>
        /// </summary>
        /// <typeparam name="T">the type of the expression returned by the lambda </typeparam>
        /// <param name="propertyLambda">the lambda</param>
        /// <param name="count">the number of calls</param>
        /// <returns>returns the name of the property's referenced</returns>
        public static string GetPropertyNames<T>(Expression<Func<T>> propertyLambda, int count)
        {
            if (propertyLambda is null)
            {
                throw new ArgumentNullException(nameof(propertyLambda));
            }

            if (propertyLambda.Body is not MemberExpression memberExpr)
            {
                throw new ArgumentException("You must pass a lambda of the form: '() => Class.Property' or '() => object.Property'");
            }
            // For count 1 only the last member name is returned, without walking the chain.
            if (count == 1)
            {
                return memberExpr.Member.Name;
            }

            memberExpr = (MemberExpression)propertyLambda.Body;
            string res = string.Empty;
            // Names are prepended while walking outward, so ()=>a.B.C with count 2 gives "B.C";
            // the walk stops early at the first node that is not a member access.
            while (memberExpr is not null && count > 0)
            {
                res = memberExpr.Member.Name + (string.IsNullOrEmpty(res) ? "" : ".") + res;
                memberExpr = memberExpr.Expression as MemberExpression;
                count--;
            }

            return res;
        }

        /// <summary>
        /// returns the name of the member based on the types
        /// </summary>
        /// <param name="propertyRefExpr">the expression</param>
        /// <param name="types">the allowed types of the MemberInfo being returned</param>
        /// <exception cref="ArgumentNullException">if propertyRefExpr is null</exception>
        /// <exception cref="ArgumentException">thrown if propertyRefExpr is no expression that resolves to a property or field of T</exception>
        /// <returns>the name of the member</returns>
        public static string GetMemberName(Expression propertyRefExpr, MemberTypes types)
        {
            if (propertyRefExpr is null)
            {
                throw new ArgumentNullException(nameof(propertyRefExpr));
            }

            var memberInfo = propertyRefExpr as MemberExpression;
            if (memberInfo is null)
            {
                // Enums are implicitly converted to Objects which insert an UnaryExpression that
                // we need to check.
                if (propertyRefExpr is UnaryExpression unaryExprs)
                {
                    // Only Convert is unwrapped; other unary nodes such as negation lead to the
                    // exception below.
                    if (unaryExprs.NodeType == ExpressionType.Convert)
                    {
                        memberInfo = unaryExprs.Operand as MemberExpression;
                    }
                }
            }

            // The member kind must match one of the flags in types; a property reference with
            // MemberTypes.Field is rejected.
            if (memberInfo is not null && (memberInfo.Member.MemberType & types) != 0)
            {
                return memberInfo.Member.Name;
            }

            throw new ArgumentException("No property reference expression was found.", nameof(propertyRefExpr));
        }

        /// <summary>
        /// assign the IList sourceValue to the IList targetValue
        /// the targetValue will have the amount of elements sourceValue has, but at most as much as it has himself
        /// </summary>
        /// <param name="targetValue">the IList to assigned to</param>
        /// <param name="sourceValue">the IList to assign</param>
        /// <exception cref="ArgumentException">if sourceValue or targetValue is no IList</exception>
        public static void AssignIList(this object targetValue, object sourceValue)
        {
            if (targetValue is not IList target)
            {
                throw new ArgumentException("targetValue is null or not derived from IList", nameof(targetValue));
            }

            if (sourceValue is not IList source)
            {
                throw new ArgumentException("sourceValue is null or not derived from IList", nameof(sourceValue));
            }

            int count1 = target.Count;
            int count2 = source.Count;

            // The target is never resized: extra source items are dropped and extra target items
            // keep their values. Source 5 items, target 3: items 0 to 2 are copied.
            for (int i = 0; i < Math.Min(count1, count2); i++)
            {
                target[i] = source[i];
            }
        }

        /// <summary>
        /// assign the IList sourceValue to the IList targetValue
        /// the targetValue will have the amount of elements sourceValue has or defaultValue is sourceValue has less
        /// the defaultValue will be assigned to remaining items in the case the sourceValue has less elements then targetValue
        /// </summary>
        /// <param name="targetValue">the IList to assigned to</param>
        /// <param name="sourceValue">the IList to assign</param>
        /// <param name="defaultValue">the value to use for remaining items</param>
        /// <exception cref="ArgumentException">if sourceValue or targetValue is no IList</exception>
        public static void AssignIList(this object targetValue, object sourceValue, object defaultValue)
        {
            if (targetValue is not IList target)
            {
                throw new ArgumentException("targetValue is null or not derived from IList", nameof(targetValue));
            }

            if (sourceValue is not IList source)
            {
                throw new ArgumentException("sourceValue is null or not derived from IList", nameof(sourceValue));
            }

            int count1 = target.Count;
            int count2 = source.Count;

            for (int i = 0; i < Math.Min(count1, count2); i++)
            {
                target[i] = source[i];
            }

            // Starts at the source count, so target items beyond the source are overwritten with
            // defaultValue; source 2 items, target 5: items 2 to 4 get defaultValue.
            for (int i = count2; i < count1; i++)
            {
                target[i] = defaultValue;
            }
        }

        /// <summary>
        /// always returns types, even if an assembly fails to be loaded
        /// <see href="https://stackoverflow.com/a/7889280"/>
        /// </summary>
        /// <param name="assembly">the assembly to enumerate types for</param>
        /// <exception cref="ArgumentNullException">if assembly is null</exception>
        /// <returns>returns loaded types</returns>
        public static IEnumerable<Type> GetLoadableTypes(this Assembly assembly)
        {
            if (assembly is null)
            {
                throw new ArgumentNullException(nameof(assembly));
            }

            try
            {
                // When some types fail to load, GetTypes throws and the exception carries the
                // partial list with null holes for the failed types.
                return assembly.GetTypes();
            }
            catch (ReflectionTypeLoadException ex)
            {
                // The nulls stand for types that could not be loaded and are removed.
                return ex.Types.WhereNotNull();
            }
        }

        /// <summary>
        /// copy all events from src to dest
        /// if overwrite is true, the events are replaced, otherwise appended
        /// </summary>
        /// <typeparam name="T">the target type with events</typeparam>
        /// <param name="dest">the destination for the events</param>
        /// <param name="src">the source of the events</param>
        /// <param name="overwrite">overwrite existing events or not?</param>
        public static void CopyEvents<T>(this T dest, T src, bool overwrite = false)
        {
            // yeah, only the classes type is important; and the instances
            var cls = typeof(T);
            // The event's backing field is assumed to share the event's name, which holds for
            // field-like events on T itself; events declared on a base type or with custom
            // accessors have no such field on T, and those events are skipped.
            foreach (var eventInfo in cls.GetEvents())
            {
                var mdl = (MulticastDelegate)cls.
                        GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic)?.
                        GetValue(src);
                if (mdl is not null)
                {
                    // Overwrite replaces dest's whole invocation list with src's; otherwise each
                    // handler is added through the public add accessor, keeping dest's own
                    // handlers and any logic in add.
                    if (overwrite)
                    {
                        cls.GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(dest, mdl);
                    }
                    else
                    {
                        var addMethod = eventInfo.AddMethod;
                        // Handlers are added one by one so a handler that src holds twice is also
                        // added twice.
                        foreach (var item in mdl.GetInvocationList())
                        {
                            addMethod.Invoke(dest, new object[] { item });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// clears all events on the object
        /// </summary>
        /// <typeparam name="T">the target type with events</typeparam>
        /// <param name="classInstance">the instance</param>
        public static void ClearEvents<T>(this T classInstance)
        {
            // yeah, only the classes type is important; and the instances
            var cls = typeof(T);
            foreach (var eventInfo in cls.GetEvents())
            {
                var mdl = (MulticastDelegate)cls.
                        GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic)?.
                        GetValue(classInstance);
                if (mdl is not null)
                {
                    // Setting the backing field to null removes every subscriber at once without
                    // calling the remove accessor.
                    cls.GetField(eventInfo.Name, BindingFlags.Instance | BindingFlags.NonPublic)?.SetValue(classInstance, null);
                }
            }
        }

        /// <summary>
        /// copy all events from src to dest and clear source events
        /// if overwrite is true, the events are replaced, otherwise appended
        /// source events are always cleared
        /// </summary>
        /// <typeparam name="T">the target type with events</typeparam>
        /// <param name="dest">the destination for the events</param>
        /// <param name="src">the source of the events</param>
        /// <param name="overwrite">overwrite existing events or not?</param>
        public static void MoveEvents<T>(this T dest, T src, bool overwrite = false)
        {
            // Copying must precede clearing; in the reverse order src would already be empty and
            // nothing would move. Passing the same object as dest and src leaves it with no
            // handlers.
            CopyEvents(dest, src, overwrite);
            ClearEvents(src);
        }
        #endregion
    }
}
