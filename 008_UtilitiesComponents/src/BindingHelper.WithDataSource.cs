/*
 * Connects a WinForms control property to a typed value by binding it to this helper's Value.
 * Going out, the Format handler turns the value into text with the display format and the current
 * culture. While the control has focus, the text is shown with the edit format. Coming back, the
 * Parse handler trims the text, maps empty input to EmptyValue, and calls the type's static Parse
 * by reflection. It then runs OnCheckValue and throws if the value is rejected. Options, fixed at
 * construction, supply both formats, the empty value and whether empty input is allowed.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Security.Permissions;
using System.Windows.Forms;

using Diagnostics = System.Diagnostics;

#endregion

namespace Utilities.Components
{
public class BindingHelper<TDataSource, TValue> : BindingHelperBase<TDataSource, TValue>
{
#region Properties

  /// <summary>
  /// Values equal to this field are shown as an empty string, and empty input is parsed back to it.
  /// </summary>
  private TValue mEmptyValue;
  public  BindingHelperOptions<TValue>         Options                               { get ; }

  public TValue EmptyValue
  {
    get { return mEmptyValue; }
    set
    {
      // Re-reads only on a real change; CtrlBinding is still null before binding, so the
      // null-conditional call is needed.
      if (!Equals(mEmptyValue, value))
      {
        mEmptyValue = value;
        // ReadValue runs the current value through OnFormatText again, so a value that now equals
        // EmptyValue shows as blank at once.
        CtrlBinding?.ReadValue();
      }
    }
  }

  /// <summary>
  /// Extra arguments passed after the text to the reflected Parse call; null or an empty list means
  /// Parse is called with the text alone.
  /// </summary>
  public IImmutableList<object> ParseParameters { get ; set ; }

  public string EditFormat => Options.EditFormat ;

  public string DisplayFormat => Options.DisplayFormat ;

#endregion

#region Methods

  /// <summary>
  /// Bindet das Control an eine zweiseitige Eigenschaft (lesen und bearbeiten) und setzt
  /// den Wert des Datenobjektes. Die Formatierung wird mit dem 'Modus'-Enumerator 
  /// angegeben, der auch bestimmt, wann die Form auf Fehler geprüft wird.
  /// </summary>
  /// <param name="ctrl">Control, das angebunden werden soll</param>
  /// <param name="ctrlPropertyName">Control-Eigenschaft, an die gebunden werden soll</param>
  /// <param name="mode">Bearbeitungsmodus.</param>
  protected override void BindControl(IBindableComponent ctrl , string ctrlPropertyName , DataSourceUpdateMode mode)
  {
    if ( ctrl == null )
    {
      throw new ArgumentNullException(nameof(ctrl)) ;
    }
    // The data member is this helper's Value, so the Format and Parse events see TValue rather
    // than the raw data-source property.
    CtrlBinding = new ( ctrlPropertyName, this , nameof(Value), true, mode ) { FormattingEnabled = true }; // Mono drops the constructor's formattingEnabled
    CtrlBinding.Format          += OnFormatText ;
    CtrlBinding.Parse           += OnParseText ;
    CtrlBinding.BindingComplete += OnBindingComplete ;
    // The handlers are attached before Add, so the first read into the control already goes
    // through OnFormatText.
    ctrl.DataBindings.Add(CtrlBinding);
    {
      // Only a Control raises Enter; other bindable components never switch to the edit format.
      if (ctrl is Control control)
      {
        control.Enter += OnEnter ;
      }
    }
  }

  [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
  protected override void UnBindControl()
  {
    // Detaches the Enter handler added in BindControl, but only while the binding still has a
    // control to detach it from.
    if (CtrlBinding is { Control: not null } )
    {
      CtrlBinding.Control.Enter -= OnEnter ;
    }
    base.UnBindControl();
  }
  /// <summary>
  ///   Konstruktion mit einfacher Bindung.
  /// </summary>
  /// <param name="ctrl"> Steuerelement, das gebunden werden soll</param>
  /// <param name="ctrlPropertyName"> Steuerelement-Eigenschaft</param>
  /// <param name="data"> Datenobjekt das gebunden werden soll</param>
  /// <param name="dataPropertyName"> Datenobjekt-Eigenschaft</param>
  /// <param name="options"> Optionen für die Bindung</param>
  [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
  public BindingHelper(IBindableComponent            ctrl                , string                     ctrlPropertyName ,
                       TDataSource                   data                , string                     dataPropertyName , int dataPropertyIndex ,  BindingHelperOptions<TValue> options ,
                       Func<TDataSource , TValue> getter         = null , Action<TDataSource , TValue> setter           = null )
    : base( ctrl , ctrlPropertyName , DataSourceUpdateMode.OnValidation , data , dataPropertyName , dataPropertyIndex , getter , setter )
  {
    // The options argument must not be null, because the next lines read AllowEmpty and EmptyValue
    // from it.
    Options  = options ;
    // This replaces any previous flags, so TrimStart and TrimEnd stay off unless they are set
    // later.
    Flags    = BindingHelperFlags.PropagateOnValidation |  BindingHelperFlags.PropagateOnValidate | ( options.AllowEmpty ? BindingHelperFlags.AllowEmtpy : 0 ) ;
    ParseParameters = null ;
    // Sets the field rather than the property, so construction does not trigger ReadValue.
    mEmptyValue   = options.EmptyValue ;
  }

  [SecurityPermission(SecurityAction.LinkDemand , Flags = SecurityPermissionFlag.UnmanagedCode)]
  public BindingHelper(IBindableComponent                   ctrl , string                      ctrlPropertyName , TDataSource          data ,
                       System.Linq.Expressions.Expression<Func<TValue>> dataPropertyLambda , int              dataPropertyIndex , BindingHelperOptions<TValue> options ,
                       Func<TDataSource , TValue>         getter         = null ,
                       Action<TDataSource , TValue>       setter         = null )
    : this(ctrl, ctrlPropertyName , data , Reflection.ReflectionUtils.GetPropertyName(dataPropertyLambda) , dataPropertyIndex , options , getter , setter)
  {
  }

  [SecurityPermission(SecurityAction.LinkDemand , Flags = SecurityPermissionFlag.UnmanagedCode)]
  public BindingHelper(IBindableComponent                            ctrl , System.Linq.Expressions.Expression<Func<object>> ctrlPropertyLambda , TDataSource data ,
                       System.Linq.Expressions.Expression<Func<TValue>> dataPropertyLambda , int                       dataPropertyIndex , BindingHelperOptions<TValue> options ,
                       Func<TDataSource , TValue>         getter         = null ,
                       Action<TDataSource , TValue>       setter         = null )
    : this(ctrl, Reflection.ReflectionUtils.GetPropertyName(ctrlPropertyLambda) , data , Reflection.ReflectionUtils.GetPropertyName(dataPropertyLambda) ,
           dataPropertyIndex, options,  getter , setter)
  {
  }

  /// <summary>
  /// Methode ist aktiv wenn das Control den Fokus erhält.
  /// </summary>
  [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
  protected virtual void OnEnter(object sender , EventArgs e)
  {
    // Does nothing if there is no binding or it has no component.
    if (CtrlBinding is not { BindableComponent: not null })
    {
      return ;
    }
    // Switches to the edit format only when no validation or unparsed edit is pending, the bound
    // property is Text, and the two formats differ. For example, 1234.5 shown as "1,234.50" with
    // N2 becomes "1234.50" with F2 in an en-US culture.
    if ( ( Status & ( BindingHelperStates.IsValidating | BindingHelperStates.IsDirty) ) == 0 && CtrlBinding.PropertyName == "Text" && EditFormat != DisplayFormat )
    {
      int selectionStart  = 0 ;
      int selectionLength = 0 ;
      // The selection is saved here because assigning Text below resets it; it is restored
      // afterwards.
      if (CtrlBinding.BindableComponent is TextBox textBox)
      {
        selectionStart  = textBox.SelectionStart;
        selectionLength = textBox.SelectionLength;
      }
      else if (CtrlBinding.BindableComponent is ComboBox comboBox)
      {
        selectionStart  = comboBox.SelectionStart;
        selectionLength = comboBox.SelectionLength;
      }
      if (CtrlBinding.BindableComponent is Control control)
      {
        control.Text = Format(Value , EditFormat) ;
      }
      if (CtrlBinding.BindableComponent is TextBox box)
      {
        box.SelectionStart  = selectionStart;
        box.SelectionLength = selectionLength;
      }
      else if ( CtrlBinding.BindableComponent is ComboBox comboBox )
      {
        comboBox.SelectionStart  = selectionStart ;
        comboBox.SelectionLength = selectionLength ;
      }
    }
  }

  /// <summary>
  /// Parsen des String 
  /// </summary>
  /// <param name="text"></param>
  protected virtual TValue ParseText(string text)
  {
    // For a nullable type such as int?, the underlying type is used, so Int32.Parse is found.
    var type = typeof(TValue) ;
    var ut   = Nullable.GetUnderlyingType(type) ;
    if ( ut != null )
    {
      type = ut;
    }
    // With ParseParameters [NumberStyles.Any], the array becomes { text, NumberStyles.Any }, and
    // InvokeMember picks the Parse overload that matches those argument types.
    object[] parameters = ParseParameters is null || ParseParameters.Count == 0 ?
                            new object[]{ text } :
                            new object[ ParseParameters.Count + 1 ] ;
    if ( ParseParameters is { Count: not 0 } list )
    {
      parameters[ 0 ] = text;

      for ( int i = 0 ; i < list.Count ; i++ )
      {
        parameters[ i + 1 ] = list[ i ] ;
      }
    }
    try
    {
     // The culture argument is what InvokeMember uses to coerce arguments; it is not added to
     // Parse's own argument list.
     return (TValue) type.InvokeMember("Parse" , System.Reflection.BindingFlags.Static
                                                    |System.Reflection.BindingFlags.Public |System.Reflection.BindingFlags.InvokeMethod
                                           , null , null , parameters , System.Globalization.CultureInfo.CurrentCulture) ;
    }
    catch ( Exception ex)
    {
      // Reflection wraps exceptions thrown by Parse, so the inner exception is rethrown and the
      // binding receives the original error, such as a FormatException.
      if ( ex.InnerException != null )
      {
        throw ex.InnerException ;
      }
      throw ;
    }
  }

  /// <summary>
  /// Wandelt den eingegebenen Text in den Wert um und prüft ihn.
  /// </summary>
  /// <param name="e"> Formatierungswert des Bindings</param>
  public virtual void OnParseText(object sender , ConvertEventArgs e)
  {
    if (e == null)
    {
      return ;
    }
    // A null reference value of a non-string type is passed through unchanged.
    if ( e.Value == null && typeof(TValue).IsClass && typeof(TValue) != typeof(string) )
    {
      return;
    }

    // A value that already has type TValue did not come from text and needs no parsing.
    if (e.Value != null && e.Value is TValue && typeof(TValue) != typeof(string))
    {
      return;
    }
    // IsDirty stays set if any step below throws, which stops OnEnter from reformatting text that
    // the user has not yet corrected.
    Status |= BindingHelperStates.IsDirty ;
    // A value that is not a string is treated as empty input.
    var s = e.Value as string ?? string.Empty;
    if ((Flags & BindingHelperFlags.TrimStart) != 0)
    {
      s = s.TrimStart() ;
    }
    if ( ( Flags & BindingHelperFlags.TrimEnd ) != 0 )
    {
      s = s.TrimEnd() ;
    }
    if (string.IsNullOrEmpty(s))
    {
      if ((Flags & BindingHelperFlags.AllowEmtpy) == 0)
      {
        throw new FormatException("Sie müssen einen Wert eingeben") ;
      }
      // For example, with AllowEmpty set and EmptyValue 0, clearing the box stores 0, which Format
      // then shows as blank.
      e.Value = EmptyValue ;
      Status &= ~BindingHelperStates.IsDirty ;
      return;
    }

    // When TValue is string, the trimmed text is the value itself and Parse is skipped.
    var value  = typeof(TValue) == typeof(string) ? (TValue) (object) s : ParseText(s);

    CheckValueEventArgs<TValue> cea = new ( value ) ;

    Diagnostics.Trace.WriteLine( "calling OnCheckValue" ) ;
    OnCheckValue(this , cea) ;
    // Setting Cancel without an exception produces a generic ArgumentException; an exception
    // supplied by the check is thrown as is.
    if ( cea.Cancel || cea.Exception != null )
    {
      if (cea.Exception == null)
      {
        throw new ArgumentException("Wert entspricht nicht den Eingabekriterien") ;
      }
      else
      {
        throw cea.Exception;
      }
    }
    e.Value =  value ;
    Status &= ~BindingHelperStates.IsDirty ;
  }

  protected virtual string Format(TValue data, string fmt)
  {
    if (data == null)
    {
      return string.Empty ;
    }
    // Matching EmptyValue returns empty text, which mirrors how OnParseText turns empty input back
    // into EmptyValue.
    if ( EqualityComparer<TValue>.Default.Equals(data , EmptyValue ))
    {
      return string.Empty ;
    }
    // The format string is used only for IFormattable values; any other value falls back to
    // ToString and ignores it.
    if (data is System.IFormattable formattable)
    {
      return formattable.ToString(fmt, System.Globalization.CultureInfo.CurrentCulture) ;
    }
    return data.ToString() ;
  }

  public virtual void OnFormatText(object sender , ConvertEventArgs e)
  {
    if ( e == null )
    {
      return ;
    }

    // e.Value must be a TValue; a null here throws on the cast when TValue is a non-nullable value
    // type.
    e.Value =  Format( (TValue) e.Value , DisplayFormat ) ;
  }

#endregion
}
}
