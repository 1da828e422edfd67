/*
 * A user control for a rental-contract attachment sheet. It shows a read-only contract date, an
 * embedded read-only address control, a checkbox for printing the house rules, a multiline
 * inventory box, and a date and place. The address properties pass straight through to the
 * embedded control. The date properties parse and format the text boxes. XmlSyncFields moves the
 * values between these controls and an XML node in the given direction, handing the address to the
 * embedded control through a child part.
 */
using System;
using System.Windows.Forms;
using System.Xml;

namespace Cylanor
{
  //-------------------------------------------------------------------------
  public partial class CtrlBeiblatt : CtrlBase, IReadOnlyBeiblatt
  {
    public CtrlBeiblatt ()
    {
    InitializeComponent ();

    // Both date boxes get the same validator. edMietvertragGeschlossenAm is read-only in the
    // designer, so its text normally arrives through the property setter or XML sync rather than
    // typing.
    SetDateValidator (edDatum, "ein gültiges Datum", null, null);
    SetDateValidator (edMietvertragGeschlossenAm, "ein gültiges Datum", null, null);

    // The house-rules box starts ticked; set here, so a value loaded before the control is first
    // shown stays.
    cbHausordnung.Checked = true;
    }
    //-----------------------------------------------------------------------
    protected override void OnLoad (EventArgs e)
    {
    base.OnLoad (e);
    }
    //-----------------------------------------------------------------------
    protected override void Dispose (bool disposing)
    {
    // components is only set by designer code, so it may be null and is checked before disposal.
    if (disposing && (components != null))
    {
      components.Dispose();
    }
    base.Dispose (disposing);
    }
    //-----------------------------------------------------------------------
    public string                 Strasse1
    {
    // Each address property stores nothing itself; it reads and writes the embedded Objektadresse
    // control, whose fields are read-only here.
    get { return Objektadresse.Strasse1; }
    set { Objektadresse.Strasse1 = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Strasse2
    {
    get { return Objektadresse.Strasse2; }
    set { Objektadresse.Strasse2 = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Hausnummer
    {
    get { return Objektadresse.Hausnummer; }
    set { Objektadresse.Hausnummer = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Stiege
    {
    get { return Objektadresse.Stiege; }
    set { Objektadresse.Stiege = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Stock
    {
    get { return Objektadresse.Stock; }
    set { Objektadresse.Stock = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Tuernummer
    {
    get { return Objektadresse.Tuernummer; }
    set { Objektadresse.Tuernummer = value; }
    }
    //-----------------------------------------------------------------------
    [System.ComponentModel.Browsable (false)]
    public DateTime?              MietvertragGeschlossenAm
    {
    get
    {
      DateTime d;
      // TryParse uses the current culture and does not throw, so empty or unparseable text yields
      // null instead of an error.
      if (DateTime.TryParse (edMietvertragGeschlossenAm.Text, out d))
      {
      return d;
      }
      return null;
    }
    set
    {
      // The date is written in dd.MM.yyyy form using the current culture; the last argument is
      // what NullableUtils gets for a null value.
      edMietvertragGeschlossenAm.Text = Utilities.NullableUtils.ToString (value, "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture, "");
    }
    }
    //-----------------------------------------------------------------------
    public bool                   HausordnungDrucken
    {
    // The checkbox state is the value itself, so it starts true from the constructor until set or
    // loaded.
    get { return cbHausordnung.Checked; }
    set { cbHausordnung.Checked = value; }
    }
    //-----------------------------------------------------------------------
    public string                 Inventar
    {
    get { return edInventar.Text; }
    set { edInventar.Text = value; }
    }
    //-----------------------------------------------------------------------
    [System.ComponentModel.Browsable (false)]
    public DateTime?              Datum
    {
    get
    {
      DateTime d;
      // Same parsing as MietvertragGeschlossenAm: invalid or blank text in edDatum gives null.
      if (DateTime.TryParse (edDatum.Text, out d))
      {
      return d;
      }
      return null;
    }
    set
    {
      edDatum.Text = Utilities.NullableUtils.ToString (value, "dd.MM.yyyy", System.Globalization.CultureInfo.CurrentCulture, "");
    }
    }
    //-----------------------------------------------------------------------
    public string                 Ort
    {
      get { return edOrt.Text; }
      set { edOrt.Text = value; }
    }
    //-----------------------------------------------------------------------
    public void                   XmlSyncFields (XmlNode part, XmlDirection direction)
    {
      // Beiblatt
      Utils.XmlSyncFields (part, direction, new TextBox[] {
        edDatum, 
        edInventar, 
        edMietvertragGeschlossenAm, 
        edOrt });
      // Text boxes and the checkbox are synced by separate overloads of one routine, each with the
      // same direction, so the node and the controls stay matched field by field.
      Utils.XmlSyncFields (part, direction, new CheckBox[] { 
        cbHausordnung});
      // The address fields live in a child part named "Adresse" found among part's child parts,
      // and the embedded control syncs them itself.
      Objektadresse.XmlSyncFields (Utils.XmlGetPart (Utils.XmlGetParts (part), "Adresse"), direction);
    }
  //-----------------------------------------------------------------------
  }
}
