using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Globalization;
using Utilities.Collections;

//-------------------------------------------------------------------------------------
namespace Utilities.Reflection
{
    #region BindingUtils
    /// <summary>
    /// class that offers information about how an object is bound, by value, 
    /// for ReactiveChanger functionality
    /// </summary>
    public static class BindingUtils
    {
        #region public	--->	CAST

        /// <summary>
        /// upcast the property from IBindingInfo&lt;object&gt; to IBindingInfo&lt;Dest&gt;
        /// this could fail, if the result has a different BoundObject type than Source
        /// </summary>
        /// <typeparam name="TTarget">the new BoundObject type</typeparam>
        /// <param name="src">the source property to upcast</param>
        /// <exception cref="ArgumentException">
        /// if any member or entity doesn't have the type or the type is null
        /// </exception>
        /// <returns>returns the upcasted DataProperty</returns>
        public static IBindingInfo<TTarget> Cast<TTarget>(this IBindingInfo<object> src)
        {
            // The check runs before the cast so a mismatched or null BoundObject is reported as an
            // ArgumentException rather than an InvalidCastException.
            if (src.BoundObject is not TTarget)
            {
                throw new ArgumentException("wrong type of BoundObject", nameof(src));
            }

            var data = (TTarget)src.BoundObject;
            // The name and index are carried over unchanged; only the bound object is retyped.
            return new BindingInfo<TTarget>(data, src.PropertyName, src.PropertyIndex);
        }
        #endregion

        #region public	--->	GetBindings
        /// <summary>
        /// Gets all bindings in a lambda
        /// e.g.: ()=>Foo.Bar
        /// or: ()=>Foo.Bar[index]
        /// or: ()=>Foo.Bar.Baz
        /// or: ()=>Foo.Bar.Baz[index].Name
        /// or: ()=>Foo.Bar[index].Baz.Name[index]
        /// or: ()=>Foo.Bar[index].Baz      [index] .   Name[index][4].x.y.z
        /// </summary>
        /// <typeparam name="T">the type of the entity's value</typeparam>
        /// <param name="property">the lambda</param>
        /// <exception cref="ArgumentNullException">if property is null</exception>
        /// <returns>all bindings for that property</returns>
        public static IEnumerable<IBindingInfo<object>> GetBindingInfos<T>(this Expression<Func<T>> property)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            object obj = null;
            // The overload with ref obj does the work; the root object it reports is discarded
            // here.
            return GetBindingInfos(property, ref obj); // we don't need obj
        }

        /// <summary>
        /// Gets all bindings in a lambda
        /// e.g.: ()=>Foo.Bar
        /// or: ()=>Foo.Bar[index]
        /// or: ()=>Foo.Bar.Baz
        /// or: ()=>Foo.Bar.Baz[index].Name
        /// or: ()=>Foo.Bar[index].Baz.Name[index]
        /// or: ()=>Foo.Bar[index].Baz      [index] .   Name[index][4].x.y.z
        /// </summary>
        /// <typeparam name="T">the type of the entity's value</typeparam>
        /// <param name="property">the lambda</param>
        /// <param name="obj">the bound object</param>
        /// <exception cref="ArgumentNullException">if property is null</exception>
        /// <returns>all bindings for that property</returns>
        public static IEnumerable<IBindingInfo<object>> GetBindingInfos<T>(this Expression<Func<T>> property, ref object obj)
        {
            if (property == null)
            {
                throw new ArgumentNullException(nameof(property));
            }

            // Reset first so a body that matches none of the shapes below leaves obj null.
            obj = null;

            var lst = new List<BindingInfo<object>>();
            // The body shapes are tested one after another; a plain member access, an indexer call
            // and a converted member or call are the accepted forms, so any other body yields an
            // empty list.
            if (property.Body is MemberExpression mex)
            {
                lst.AddRange(GetBindingInfos(mex, ref obj, 0));
            }

            if (property.Body is MethodCallExpression)
            {
                lst.AddRange(GetBindingInfos((MethodCallExpression)property.Body, ref obj, 0));
            }

            // A conversion node wraps the real access when the lambda's result is boxed or
            // converted, so the walk continues on its operand.
            if (property.Body is UnaryExpression)
            {
                UnaryExpression ue = (UnaryExpression)property.Body;
                if (ue.Operand is MemberExpression)
                {
                    lst.AddRange(GetBindingInfos((MemberExpression)ue.Operand, ref obj, 0));
                }

                if (ue.Operand is MethodCallExpression)
                {
                    lst.AddRange(GetBindingInfos((MethodCallExpression)ue.Operand, ref obj, 0));
                }
            }

            // The recursive walk returns members outermost first, each holding its own value;
            // shifting every entry to take the next entry's value makes each binding point at the
            // object that owns its member. For ()=>Foo.Bar.Baz the list is Baz, Bar, Foo, so Baz
            // ends up bound to the Bar object and Bar to the Foo object.
            for (int i = 0; i < lst.Count - 1; i++)
            {
                lst[i].BoundObject = lst[i + 1].BoundObject;
            }
            // The last entry is the root member, which has no owner left to receive, so it is
            // bound to null. An empty list (no recognised body shape) throws
            // ArgumentOutOfRangeException here.
            lst[lst.Count - 1].BoundObject = null;

            // A materialised copy is returned so callers never see the mutable BindingInfo list.
            return lst.Cast<IBindingInfo<object>>().ToList();
        }

        #region private	--->	GetBindings<MEMBER_EXPRESSION>

        /// <summary>
        /// Get all bindings in a MemberExpression.
        /// This does a recursion.
        /// </summary>
        /// <param name="mex">the MemberExpression</param>
        /// <param name="obj">the this-object</param>
        /// <param name="depth">the depth of recursion</param>
        /// <returns>bindings for that member expression</returns>
        private static IEnumerable<BindingInfo<object>> GetBindingInfos(MemberExpression mex, ref object obj, int depth)
        {
            // Returning an empty list for null lets the callers pass "as" casts of every shape and
            // keep only the one that matches.
            var lstColl = new List<BindingInfo<object>>(8);
            if (mex is null)
            {
                return lstColl;
            }

            var prd = new BindingInfo<object>(mex.Member.Name);
            lstColl.Add(prd);
            // A constant or missing owner ends the recursion: a constant holds a captured closure
            // or instance, null means a static member.
            if (mex.Expression is ConstantExpression || mex.Expression is null)
            {
                obj = mex.Expression is not null ? ((ConstantExpression)mex.Expression).Value : null;
                if (mex.Member is MemberInfo member)
                {
                    obj = member.GetMemberValue(obj);
                    prd.BoundObject = obj;
                }
            }
            else
            {
                // Only one of the three casts is non-null, so exactly one branch contributes; the
                // others add nothing.
                lstColl.AddRange(GetBindingInfos(mex.Expression as MemberExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as BinaryExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as MethodCallExpression, ref obj, depth + 1));

                // After the recursion obj holds the object that owns this member, so its value can
                // be read from it by name.
                if (obj is not null)
                {
                    // Looked up by name on the runtime type, so a member hidden by a derived type
                    // resolves to whichever GetMember lists first.
                    var mbr = obj.GetType().GetMember(prd.PropertyName)[0];
                    prd.BoundObject = mbr.GetMemberValue(obj);

                    // if this isn't the last property (it has an index and thus is not the last)
                    // then the identity of "this" is the value of the last lookup
                    if (depth > 0)
                    {
                        // At depth 0 obj is left as the owner, so the caller receives the object
                        // holding the outermost member.
                        obj = prd.BoundObject;
                    }
                }
            }

            return lstColl;
        }

        /// <summary>
        /// Get all bindings in a BinaryExpression.
        /// This does a recursion.
        /// </summary>
        /// <param name="bex">the BinaryExpression</param>
        /// <param name="obj">the this-object</param>
        /// <param name="depth">the depth of recursion</param>
        /// <returns>bindings for that binary expression</returns>
        private static IEnumerable<BindingInfo<object>> GetBindingInfos(BinaryExpression bex, ref object obj, int depth)
        {
            var lstColl = new List<BindingInfo<object>>(8);
            if (bex is null)
            {
                return lstColl;
            }

            // An array-index node always has the array access on the left and, for the shapes
            // handled here, a constant index on the right; any other operand makes these casts
            // throw.
            var mex = (MemberExpression)bex.Left;
            var cst = (ConstantExpression)bex.Right;
            // The index is stored as read from the lambda; Reduce(-1) is applied only when the
            // element is fetched.
            var prd = new BindingInfo<object>(mex.Member.Name, (int)cst.Value);
            lstColl.Add(prd);
            if (mex.Expression is ConstantExpression || mex.Expression is null)
            {
                var mbr = mex.Member;
                obj = mex.Expression is not null ? ((ConstantExpression)mex.Expression).Value : null;
                obj = mbr.GetMemberValue(obj);
                if (obj is not null)
                {
                    // A non-array value leaves BoundObject unset instead of failing.
                    if (obj is Array arr)
                    {
                        obj = arr.GetValue(prd.PropertyIndex.Reduce(-1));
                        prd.BoundObject = obj;
                    }
                }
            }
            else
            {
                lstColl.AddRange(GetBindingInfos(mex.Expression as MemberExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as BinaryExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as MethodCallExpression, ref obj, depth + 1));

                if (obj is not null)
                {
                    var mbr = obj.GetType().GetMember(prd.PropertyName)[0];
                    prd.BoundObject = mbr.GetMemberValue(obj);
                    if (prd.BoundObject is Array arr)
                    {
                        prd.BoundObject = arr.GetValue(prd.PropertyIndex.Reduce(-1));

                        // if this isn't the last property (it has an index and thus is not the last)
                        // then the identity of "this" is the value of the last lookup
                        if (depth > 0)
                        {
                            obj = prd.BoundObject;
                        }
                    }
                }
            }

            return lstColl;
        }

        /// <summary>
        /// Get all bindings in a MethodExpression --> get_Item
        /// This does a recursion.
        /// </summary>
        /// <param name="mcex">the MethodExpression</param>
        /// <param name="obj">the this-object</param>
        /// <param name="depth">the depth of recursion</param>
        /// <returns>bindings for that method expression</returns>
        private static IEnumerable<BindingInfo<object>> GetBindingInfos(MethodCallExpression mcex, ref object obj, int depth)
        {
            var lstColl = new List<BindingInfo<object>>(8);
            // Only indexer reads (get_Item) are followed; any other method call contributes
            // nothing to the chain.
            if (mcex is null || mcex.Method.Name != "get_Item")
            {
                return lstColl;
            }

            // The index must be a literal integer in the lambda: its text form is parsed, so a
            // captured variable or computed index makes int.Parse throw.
            string idx = mcex.Arguments[0].ToString();
            var mex = (MemberExpression)mcex.Object;
            var prd = new BindingInfo<object>(mex.Member.Name, int.Parse(idx, CultureInfo.InvariantCulture));
            lstColl.Add(prd);
            if (mex.Expression is ConstantExpression || mex.Expression is null)
            {
                var mbr = mex.Member;
                obj = mex.Expression is not null ? ((ConstantExpression)mex.Expression).Value : null;
                obj = mbr.GetMemberValue(obj);
                if (obj is not null)
                {
                    // The indexer is resolved by name on the runtime type, so a type with
                    // overloaded get_Item methods makes GetMethod throw AmbiguousMatchException.
                    var mth = obj.GetType().GetMethod(mcex.Method.Name);
                    obj = mth.Invoke(obj, new object[] { prd.PropertyIndex.Reduce(-1) });
                    prd.BoundObject = obj;
                }
            }
            else
            {
                lstColl.AddRange(GetBindingInfos(mex.Expression as MemberExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as BinaryExpression, ref obj, depth + 1));
                lstColl.AddRange(GetBindingInfos(mex.Expression as MethodCallExpression, ref obj, depth + 1));

                if (obj is not null)
                {
                    var mbr = obj.GetType().GetMember(prd.PropertyName)[0];
                    prd.BoundObject = mbr.GetMemberValue(obj);
                    // An indexer cannot be called on a missing collection, so a null member is
                    // reported by name instead of surfacing as a NullReferenceException from
                    // Invoke.
                    if (prd.BoundObject is null)
                    {
                        throw new MemberNotInitializedException(prd.PropertyName);
                    }

                    var mth = prd.BoundObject.GetType().GetMethod(mcex.Method.Name);
                    prd.BoundObject = mth.Invoke(prd.BoundObject, new object[] { prd.PropertyIndex.Reduce(-1) });

                    // if this isn't the last property (it has an index and thus is not the last)
                    // then the identity of "this" is the value of the last lookup
                    if (depth > 0)
                    {
                        obj = prd.BoundObject;
                    }
                }
            }

            return lstColl;
        }
        #endregion

        #endregion
    }
    #endregion
}
