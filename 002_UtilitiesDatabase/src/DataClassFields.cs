using ActiveSharp.PropertyMapping;
using log4net;
using Newtonsoft.Json;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using Utilities.Collections;
using Utilities.Optional;
using Utilities.Reflection;
using Utilities.RevisionControl;
using Utilities.Strings;

namespace Utilities.Database;

/// <summary>
/// Contains the fields that correspond to a data row from a Sql Server table.
/// </summary>
[JsonObject(MemberSerialization.OptIn)]
public class DataClassFields : IDataClassFields, IAssignable, INotifyPropertyChanged, IHasRaisePropertyChangedForAll
{
    private static readonly ILog log = LogManager.GetLogger(MethodBase.GetCurrentMethod().DeclaringType);

    /// <summary>
    /// Contains a count of how many times a client has asked to SuspendPropertyChanged().
    /// When the count is equal to zero or less, property change events will be raised.
    /// </summary>
    private int suspendingPropertyChanged = 0;

    /// <summary>
    /// Contains the cached hash code.
    /// </summary>
    protected int? cachedHashCode;

    /// <summary>
    /// Prevents the PropertyChanged event from being raised.  Must be balanced with
    /// a call to ResumePropertyChanged() in order for the event to be raised again.
    /// </summary>
    public void SuspendPropertyChanged()
    {
        // Calls nest: after two suspends, the event is raised again only after two resumes.
        ++suspendingPropertyChanged;
    }

    /// <summary>
    /// Enables the PropertyChanged event to be raised again (if there have been no additional calls to SuspendPropertyChanged() )
    /// </summary>
    public void ResumePropertyChanged()
    {
        // Nothing stops the count going below zero. After an extra resume, the next suspend only
        // brings it back to zero, and events are still raised.
        --suspendingPropertyChanged;
    }

    /// <summary>
    /// Returns an instance variable so that subclasses can check if event raising is suspended.
    /// </summary>
    protected bool SuspendingPropertyChanged => 0 < suspendingPropertyChanged;

    /// <summary>
    /// Occurs when a member value has been changed.
    /// </summary>
    public event PropertyChangedEventHandler? PropertyChanged;

    /// <summary>
    /// Triggers the PropertyChanged event.
    /// </summary>
    /// <param name="sender">The object that raised the event.</param>
    /// <param name="args">Information about the event.</param>
    protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs args)
    {
	    // The cache is dropped on every notification, even while notifications are suspended, so a
	    // later GetHashCode recomputes from the current column values.
	    if (cachedHashCode is not null)
		    log.Warn("cachedHashCode was reset because " + args.PropertyName + " was changed!");

		cachedHashCode = null;
        if (SuspendingPropertyChanged)
        {
            return;
        }

        PropertyChanged?.Invoke(sender, args);
    }

    /// <summary>
    /// Triggers the PropertyChanged event.
    /// </summary>
    /// <param name="propertyName">The name of the member that changed.</param>
    protected void OnPropertyChanged(string propertyName)
    {
	    // The hash cache is cleared here as well, because the suspended path returns before the
	    // virtual overload would clear it.
	    cachedHashCode = null;
        if (SuspendingPropertyChanged)
        {
            return;
        }

        PropertyChangedEventArgs args = new(propertyName);
        OnPropertyChanged(this, args);
    }

    /// <summary>
    /// Cycles through all the members of this class and causes the PropertyChanged event
    /// to be raised for each member. The caller can use this to force the UI to update.
    /// </summary>
    public virtual void RaisePropertyChangedForAll()
    {
        if (SuspendingPropertyChanged)
        {
            return;
        }

        try
        {
            // Each member is announced before its value is descended into. A nested value gets its
            // own RaisePropertyChangedForAll, which also stops early if that object is suspended.
            IImmutableList<MemberInfo> memberInfos = ReflectionUtils.GetDataMembers(this.GetType());
            foreach (MemberInfo mi in memberInfos)
            {
                OnPropertyChanged(mi.Name);

                if (ReflectionUtils.GetMemberValue(mi, this) is IHasRaisePropertyChangedForAll ha)
                {
                    ha.RaisePropertyChangedForAll();
                }
            }
        }
        catch (Exception e)
        {
            log.Error(e.Message, e);
            throw;
        }
    }

    /// <summary>
    /// Resets all of the component's modified members back to default values.
    /// </summary>
    public virtual void CommitChanges()
    {
        ModifiedMembers.Clear();
    }

    /// <summary>
    /// Gets the list of members that have changed since the last refresh by
    /// iterating though ModifiedMembers and yielding each string.
    /// </summary>
    /// <returns>Collection of modified members.</returns>
    public virtual IEnumerable<string> GetModifiedMembers()
    {
	    foreach (string str in ModifiedMembers)
		    yield return str;
    }

    /// <summary>
    /// Sets the value to the specified field. If the field has changed, PropertyChanged
    /// is raised.
    /// </summary>
    /// <typeparam name="T">The field's type.</typeparam>
    /// <param name="field">The field to set.</param>
    /// <param name="value">The new value to set.</param>
    /// <param name="onValueChanged">An optional method to execute when the property has changed.</param>
    protected void SetValue<T>(ref T field, T value, Action? onValueChanged = null)
    {
        if (!Equals(field, value))
        {
            // The property is looked up from the field reference before the field is overwritten.
            // PropertyMap needs the field that belongs to this instance to find the owning
            // property.
            PropertyInfo pi = PropertyMap.GetProperty(this, ref field);
            field = value;
            // The member is recorded as modified even while notifications are suspended. Only the
            // event and the onValueChanged callback are skipped.
            ModifiedMembers.Add(pi.Name);

            if (!SuspendingPropertyChanged)
            {
                OnPropertyChanged(pi.Name);

                onValueChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Sets the value to the specified field. If the field has changed, PropertyChanged
    /// is raised.
    /// </summary>
    /// <param name="field">The field to set.</param>
    /// <param name="value">The new value to set.</param>
    /// <param name="maxLength">The maximum length the value can be.</param>
    /// <param name="onValueChanged">An optional method to execute when the property has changed.</param>
    protected void SetValue(ref string field, string? value, int maxLength, Action? onValueChanged = null)
    {
        // Null is stored as an empty string, so setting null on a field that already holds ""
        // counts as no change.
        value ??= string.Empty;

        if (!string.Equals(field, value, StringComparison.Ordinal))
        {
            PropertyInfo pi = PropertyMap.GetProperty(this, ref field);
            // Overlong text is logged and cut, not rejected. With maxLength 5, "abcdefgh" is
            // stored as "abcde".
            if (value.Length > maxLength)
            {
                string message = string.Format(
                    CultureInfo.CurrentCulture,
                    "{0}.{1} must be {2} characters or less; {3} characters were assiged",
                    this.GetType().Name,
                    pi.Name,
                    maxLength,
                    value.Length);
                log.Error(message);

                value = value.SafeSubstring(0, maxLength);
            }

            field = value;
            ModifiedMembers.Add(pi.Name);

            if (!SuspendingPropertyChanged)
            {
                OnPropertyChanged(pi.Name);

                onValueChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Sets the value to the specified field. If the field has changed, PropertyChanged
    /// is raised.
    /// </summary>
    /// <param name="field">The field to set.</param>
    /// <param name="value">The new value to set.</param>
    /// <param name="onValueChanged">An optional method to execute when the property has changed.</param>
    protected void SetValue(ref string field, string? value, Action? onValueChanged = null)
    {
        // Null is stored as an empty string here too, and compared ordinally, so a change in case
        // counts as a change.
        value ??= string.Empty;

        if (!string.Equals(field, value, StringComparison.Ordinal))
        {
            PropertyInfo pi = PropertyMap.GetProperty(this, ref field);
            field = value;
            ModifiedMembers.Add(pi.Name);

            if (!SuspendingPropertyChanged)
            {
                OnPropertyChanged(pi.Name);

                onValueChanged?.Invoke();
            }
        }
    }

    /// <summary>
    /// Contains the name of the members that have been modified.
    /// </summary>
    protected HashSet<string> ModifiedMembers { get; } = new HashSet<string>();

    /// <summary>
    /// Determines if two DataClassFields are equal.
    /// </summary>
    /// <param name="obj">The other object.</param>
    /// <returns>True if the two object's properties are equal; false otherwise.</returns>
    public override bool Equals(object? obj)
    {
        // This is reference equality on object. Anything else is compared by database column
        // values.
        if (this == obj)
        {
            return true;
        }

        return (obj is IDataClassFields x) && ValuesEqual(this, x);
    }

    /// <summary>
    /// Gets the hash code of this instance.
    /// </summary>
    /// <returns>A hash code.</returns>
    public override int GetHashCode()
    {
        // The hash is computed once and reused until a property change clears it.
        if (cachedHashCode is null)
        {
            IImmutableList<MemberInfo> mis = ReflectionUtils.GetDataMembers(this.GetType());
            int hc = 0;
            foreach (MemberInfo mi in mis)
            {
                if (IsDatabaseColumn(mi, 0, 0))
                {
                    object? v = ReflectionUtils.GetMemberValue(mi, this);
                    if (v is not null)
                    {
						// Hashes of non-null column values are XORed together, and null values are
						// skipped. Hashes 5 and 3 give 6, while two equal hashes cancel: 5 and 5
						// give 0.
						hc = hc == 0 ? v.GetHashCode() : hc ^ v.GetHashCode();
                    }
                }
            }

			cachedHashCode = hc;
        }

        return cachedHashCode!.Value;
    }

    protected BindingList<TItem> InitArray<TItem>(int count, TItem defaultValue, Expression<Func<IList<TItem>>> propertyLambda)
    {
        // Change events are off while the initial items are added, so filling the list raises no
        // PropertyChanged. Items can't be removed.
        BindingList<TItem> list = new AssignableBindingList<TItem>()
        {
            RaiseListChangedEvents = false,
            AllowRemove = false
        };

        for (int i = 0; i < count; i++)
        {
            list.Add(defaultValue);
        }

        // Events are switched on only after the fill. AllowNew is off so bound controls can't
        // append rows.
        list.RaiseListChangedEvents = true;
        list.AllowNew = false;

        string name = ReflectionUtils.GetPropertyName(propertyLambda);
        list.ListChanged += (sender, e) =>
		{
			if (SuspendingPropertyChanged)
			{
				return;
			}

			if (e.ListChangedType == ListChangedType.ItemAdded || e.ListChangedType == ListChangedType.ItemDeleted || e.ListChangedType == ListChangedType.Reset)
			{
				OnPropertyChanged(name);
			}
			else if (e.ListChangedType == ListChangedType.ItemChanged)
			{
				// A single item change is reported with its index, e.g. "Values[2]". Adds, deletes
				// and resets report the whole property name.
				OnPropertyChanged(name + "[" + e.NewIndex.ToString(CultureInfo.InvariantCulture) + "]");
			}
		};

        return list;
    }

    /// <summary>
    /// Initializes the array given and ensures that PropertyChanged events are handled correctly.
    /// </summary>
    /// <typeparam name="TItem">The type of the array.</typeparam>
    /// <param name="values">The values to add to the array.</param>
    /// <param name="propertyLambda">The property lambda that <see cref="OnPropertyChanged"/></param>
    /// <returns>A new <see cref="BindingList{TItem}"/> that contains the given values as its initial value.</returns>
    protected BindingList<TItem> InitArray<TItem>(IEnumerable<TItem> values, Expression<Func<IList<TItem>>> propertyLambda)
    {
        if (values is null)
        {
            throw new ArgumentNullException(nameof(values));
        }

        if (propertyLambda is null)
        {
            throw new ArgumentNullException(nameof(propertyLambda));
        }

        // The list is filled with events off, as in the count-based overload, so the initial
        // values raise nothing.
        BindingList<TItem> list = new AssignableBindingList<TItem>()
        {
            RaiseListChangedEvents = false,
            AllowRemove = false
        };

        foreach (var value in values)
        {
            list.Add(value);
        }

        list.RaiseListChangedEvents = true;
        list.AllowNew = false;

        string name = ReflectionUtils.GetPropertyName(propertyLambda);
        list.ListChanged += (sender, e) =>
        {
            if (this.SuspendingPropertyChanged)
            {
                return;
            }

            switch (e.ListChangedType)
            {
                case ListChangedType.ItemAdded:
                case ListChangedType.ItemDeleted:
                case ListChangedType.Reset:
                    OnPropertyChanged(name);
                    break;
                case ListChangedType.ItemChanged:
                    OnPropertyChanged(name + "[" + e.NewIndex.ToString(CultureInfo.InvariantCulture) + "]");
                    break;
            }
        };

        return list;
    }

    protected VersionedArray<TItem> InitVersionedArray<TItem>(int count, TItem defaultValue, Expression<Func<IList<TItem>>> propertyLambda)
    {
        return new VersionedArray<TItem>(this, count, defaultValue, ReflectionUtils.GetPropertyName(propertyLambda));
    }

    protected VersionedStringArray InitVersionedStringArray(int count, string defaultValue, Expression<Func<IList<string>>> propertyLambda, bool allowNull)
    {
        return new VersionedStringArray(this, count, defaultValue, ReflectionUtils.GetPropertyName(propertyLambda), allowNull);
    }

    /// <summary>
    /// Determines if two objects' database fields are equal.
    /// </summary>
    /// <param name="class1">The first object.</param>
    /// <param name="class2">The second object.</param>
    /// <returns>True if the database fields are equal; false otherwise.</returns>
    public static bool ValuesEqual(IDataClassFields class1, IDataClassFields class2)
    {
        if (ReferenceEquals(class1, class2))
        {
            return true;
        }

        if ((class1 is null) || (class2 is null))
        {
            return false;
        }

        // Records of different runtime types are never equal, even if their column values match.
        if (!class1.GetType().Equals(class2.GetType()))
        {
            return false;
        }

        foreach (MemberInfo mi in ReflectionUtils.GetDataMembers(class1.GetType()))
        {
            // Only members that count as columns for version 0 and flags 0 are compared, which
            // keeps this consistent with GetHashCode.
            if (class1.IsDatabaseColumn(mi, 0, 0))
            {
                object? v1 = ReflectionUtils.GetMemberValue(mi, class1);
                object? v2 = ReflectionUtils.GetMemberValue(mi, class2);
                if (!Equals(v1, v2))
                {
                    return false;
                }
            }
        }

        return true;
    }

    public virtual bool IsDatabaseColumn(MemberInfo mi, int version, int flags)
    {
        return DBUtils.IsDatabaseColumn(mi, version, flags);
    }

    public virtual bool IsAssignable(MemberInfo mi)
    {
        if (mi is null)
        {
            throw new ArgumentNullException(nameof(mi));
        }

        if (DBUtils.IsDatabaseColumn(mi, 0, 0))
        {
            return true;
        }

        // Non-column members are copied only when they carry JsonProperty.
        object[] atts = mi.GetCustomAttributes(typeof(JsonPropertyAttribute), true);
        return (atts is not null) && (0 < atts.Length);
    }

    /// <summary>
    /// Assigns the public fields of an instance of this class with the fields of another.  Used to make copies
    /// of this instance.
    /// </summary>
    /// <param name="src">The instance to copy from.</param>
    public virtual void Assign(object? src, bool invokePropertyChanged)
    {
        if (src is null)
        {
            throw new ArgumentNullException(nameof(src));
        }

        if (!invokePropertyChanged)
        {
            // When the caller doesn't want events, they are suspended for the whole copy. The
            // finally block resumes them even if the copy throws.
            SuspendPropertyChanged();
        }

        MemberInfo? curMember = null;
        try
        {
            Type destType = this.GetType();
            Type srcType = src.GetType();
            // The source may be the same type or a subclass of this type. Members are enumerated
            // from this type, so extra subclass members are not copied.
            if (!(destType.Equals(srcType) || srcType.IsSubclassOf(destType)))
            {
                throw new InvalidCastException(srcType.Name + " can not be assigned to " + destType.Name);
            }

            foreach (MemberInfo mi in ReflectionUtils.GetDataMembers(destType))
            {
                curMember = mi;

                if (!IsAssignable(mi))
                {
                    continue;
                }

                object? value = ReflectionUtils.GetMemberValue(mi, src);
                Type mt = ReflectionUtils.GetMemberType(mi);

                object? curVal = ReflectionUtils.GetMemberValue(mi, this);
                // Nested assignable objects are copied into the existing instance rather than
                // replaced, so references held elsewhere stay valid.
                if (curVal is IAssignable ca && value is IAssignable)
                {
                    ca.Assign(value, invokePropertyChanged);
                    continue;
                }

                // List members are filled in place. When either side is null, the member is left
                // as it is.
                if (mt.GetInterfaces().Contains(typeof(IList)))
                {
                    if (curVal is not null && value is not null)
                    {
                        curVal.AssignIList(value);
                    }

                    continue;
                }

                if (mt.GetInterfaces().Contains(typeof(IDictionary)))
                {
                    // The existing dictionary is kept and cleared first. If the source value is
                    // not a dictionary, this one ends up empty.
                    if (curVal is IDictionary curDict)
                    {
                        curDict.Clear();
						if (value is IDictionary valDict)
						{
							foreach (object? key in valDict.Keys)
							{
								curDict[key] = valDict[key];
							}
						}
                    }

					continue;
				}

                // Cloneable values are cloned so the two records don't share one mutable object.
                if (value is ICloneable c)
                {
                    value = c.Clone();
                }

                // Properties without a setter and readonly fields fall through to the trace
                // message and are not copied.
                if (mi is PropertyInfo pi && pi.CanWrite)
                {
                    ReflectionUtils.SetMemberValue(mi, this, value, false);
                }
                else if (mi is FieldInfo fi && (!fi.IsInitOnly))
                {
                    // (!fi.IsInitOnly) included to skip readonly fields.
                    ReflectionUtils.SetMemberValue(mi, this, value, false);
                }
                else
                {
					Trace.WriteLine("skipping " + mi.Name + " because it is readonly");
				}
            }
        }
        catch (Exception)
        {
            throw;
        }
        finally
        {
            if (!invokePropertyChanged)
            {
                ResumePropertyChanged();
            }
        }
    }

    /// <summary>
    /// Outputs JSON that represents the entity.
    /// </summary>
    /// <param name="indent">True if the output should be indented; false if it should all be on one line.</param>
    /// <returns>A JSON string.</returns>
    public virtual string ToJson(bool indent)
    {
        return JsonConvert.SerializeObject(this, indent ? Formatting.Indented : Formatting.None);
    }

    public virtual Dictionary<string, object?> ToDictionary()
    {
        Dictionary<string, object?> dict = new();
        foreach (MemberInfo member in ReflectionUtils.GetDataMembers(this.GetType()))
        {
            // Only members that are not version-0 database columns are put into the dictionary,
            // keyed by member name.
            if (!DBUtils.IsDatabaseColumn(member, 0, 0))
            {
                string key = member.Name;
                object? value = ReflectionUtils.GetMemberValue(member, this);
                dict.Add(key, value);
            }
        }

        return dict;
    }

    /// <summary>
    /// Reads values from the provided data reader and assigns the columns 
    /// values from the relational database to our members in the same sequence 
    /// as the columns were used to create the reader. Advances pos to 1 past 
    /// what was used. 
    /// </summary>
    /// <param name="reader">The IDataRecord to read from.</param>
    /// <param name="dc">The data class that is reading their fields.</param>
    /// <param name="members">The members to read; should come from either EnumDataMembers() or EnumPrimaryKeyMembers().</param>
    /// <param name="pos">The position to read from.</param>
    public virtual void ReadValues(IDataRecord reader, IDataClassBase dc, IEnumerable<MemberInfo>? members, ref int pos)
    {
        if (members == null)
            return;

        // The current member and start position are kept for the error message, so a failure names
        // the member and the first column it read.
        Option<MemberInfo> curMember = None.Value;
        int curPos = 0;
        try
        {
            IGetAvailableColumns? gac = dc as IGetAvailableColumns;
            foreach (MemberInfo mi in members)
            {
                curMember = mi;
                curPos = pos;

                DatabaseColumnAttribute? dca = ReflectionUtils.GetAttribute<DatabaseColumnAttribute>(mi);
                // A column attribute with ReadValueFromReader replaces the default read. It must
                // advance pos past every column it consumes.
                if (dca is not null && dca.ReadValueFromReader is not null)
                {
                    object? value = dca.ReadValueFromReader(reader, ref pos, gac, dc.ColumnNamePrefix, dc.ColumnNamePostfix);
                    ReflectionUtils.SetMemberValue(mi, this, value, false);
                    continue;
                }

                if (dca is not null && dca.ModifyValueFromReader is not null)
                {
                    object? curValue = ReflectionUtils.GetMemberValue(mi, this);
                    object? value = curValue;
					dca.ModifyValueFromReader(reader, ref pos, ref value, gac, dc.ColumnNamePrefix, dc.ColumnNamePostfix);

					// This compares references: the setter runs only when the callback put a
					// different object into value.
					if (curValue != value)
					{
						ReflectionUtils.SetMemberValue(mi, this, value, false);
					}

					continue;
				}

                Type mt = ReflectionUtils.GetMemberType(mi);
                // Strings and byte arrays use reader helpers that advance pos themselves.
                if (mt.Equals(typeof(string)))
                {
                    ReflectionUtils.SetMemberValue(mi, this, reader.GetAsString(ref pos), false);
                    continue;
                }

                if (mt.IsArray && mt.GetElementType() == typeof(byte))
                {
                    ReflectionUtils.SetMemberValue(mi, this, reader.GetByteArray(ref pos), false);
					continue;
                }

				object? rValue = reader.GetValue(pos);
				// Every other member consumes exactly one column, so pos moves on by one.
				++pos;

				if (DBNull.Value.Equals(rValue))
				{
					rValue = null;
				}

				// DBNull on a value-type member becomes its default value, e.g. 0 for int, false
				// for bool. This check runs before the enum branch, so a null enum becomes its
				// default value too.
				if (rValue is null && mt.IsValueType)
				{
					// setting the value type to null won't work, so set it to its default value.
					rValue = Activator.CreateInstance(mt);
				}
				else if ((Nullable.GetUnderlyingType(mt) ?? mt).IsEnum)
				{
					// Enums are read through int: the column value is converted to int first, then
					// to the enum.
					rValue = Convert.ChangeType(rValue, typeof(int), CultureInfo.InvariantCulture);
					rValue = Enum.ToObject(Nullable.GetUnderlyingType(mt) ?? mt, rValue);
				}
				else
				{
					// we should be able to cast rValue to mt but since interfaces can't inherit from other
					// interfaces, we can't cast out interface boolean valued row to a AssignableBool
					// so we have to use Convert.ChangeType(...) to call these properly...
					rValue = Convert.ChangeType(rValue, Nullable.GetUnderlyingType(mt) ?? mt, CultureInfo.InvariantCulture);
				}

                ReflectionUtils.SetMemberValue(mi, this, rValue, false);
            }
        }
        catch (Exception e)
        {
            string message = " >>";
            // Building the message may itself fail, for example if curPos is out of range. That
            // failure is ignored so the original exception is still reported.
            try
            {
                message += " member = " + curMember.MapAndReduce(
                    cmi => cmi.Name + " (" + ReflectionUtils.GetMemberType(cmi).ToString() + ")",
                    "<no member info>");

                message += " table-col = " + reader.GetName(curPos);
                object value = reader.GetValue(curPos);

                if (DBNull.Value.Equals(value))
                {
                    message += " value = DBNull.Value";
                }
                else if (value is null)
                {
                    message += " value = <null>";
                }
                else
                {
                    message += value.ToString() + " (" + value.GetType().ToString() + ")";
                }
            }
            catch
            {
                // already in an exception. just chomp it and go on...
            }

            message = string.Format(CultureInfo.CurrentCulture, "{0} pos = {1}, {2}", e.Message, curPos, message);
            log.Error(message, e);
            // The original exception is wrapped with member, column and position details.
            throw new Exception(message, e);
        }
    }

    /// <summary>
    /// Set the members of a supplied command or procedure. This should follow the same order as ReadValues().
    /// </summary>
    /// <param name="cmd">A SQL command object.</param>
    /// <param name="dc">The data class whose column prefix and postfix are used.</param>
    /// <param name="members">IEnumerable of members from EnumDataMembers() or EnumPrimaryKeys().</param>
    /// <param name="pos">The ordinal position to write.</param>
    public virtual void SetParameters(IDbCommand cmd, IDataClassBase dc, IEnumerable<MemberInfo> members, ref int pos)
    {
        if (cmd is null)
        {
            throw new ArgumentNullException(nameof(cmd));
        }

        if (members is null)
        {
            throw new ArgumentNullException(nameof(members));
        }

        try
        {
            IGetAvailableColumns? gac = dc as IGetAvailableColumns;
            foreach (MemberInfo mi in members)
            {
                object? Value = ReflectionUtils.GetMemberValue(mi, this);

                DatabaseColumnAttribute? dca = ReflectionUtils.GetAttribute<DatabaseColumnAttribute>(mi);
                // A column attribute with SetCommandParameters writes its own parameters and must
                // advance pos by as many as it writes.
                if (dca is not null && dca.SetCommandParameters is not null)
                {
                    dca.SetCommandParameters(Value, cmd, ref pos, gac, dc.ColumnNamePrefix, dc.ColumnNamePostfix);
                }
                else
                {
                    // Parameters already on the command are overwritten by position, and new ones
                    // are appended. The member order must therefore match ReadValues and the
                    // command text.
                    if (pos < cmd.Parameters.Count)
                    {
                        DataParameterUtils.SetParameterValue(cmd, pos, Value);
                        ++pos;
                    }
                    else
                    {
                        DataParameterUtils.AddParameter(cmd, Value);
                        ++pos;
                    }
                }
            }
        }
        catch (Exception e)
        {
            log.Error(e.Message, e);
            throw;
        }
    }
}
