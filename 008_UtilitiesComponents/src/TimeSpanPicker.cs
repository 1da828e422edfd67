using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using Utilities.Collections;

namespace Utilities.Components;

/// <summary>
/// Control for entering a time span as hours, minutes and seconds.
/// </summary>
public sealed class TimeSpanPicker : UserControl, INotifyPropertyChanged {
    private void InitControls() {
        edHours = new TextBox {
            TabIndex = 0,
            Name = nameof(edHours),
            Location = new System.Drawing.Point(0, 0),
            Size = new System.Drawing.Size(25, 20),
            TextAlign = HorizontalAlignment.Right,
            AutoSize = true,
            Dock = DockStyle.Fill
        };
        // The right margin of half the box height leaves the gap where OnPaint draws the spin
        // arrows; with a 20 pixel box that is 10 pixels.
        edHours.Margin = new System.Windows.Forms.Padding(0, 0, edHours.Height/2, 0);
        edMinutes = new TextBox {
            TabIndex = 1,
            Name = nameof(edMinutes),
            Location = new System.Drawing.Point(53, 0),
            Size = new System.Drawing.Size(25, 20),
            TextAlign = HorizontalAlignment.Right,
            AutoSize = true
        };
        edMinutes.Margin = new System.Windows.Forms.Padding(0, 0, edMinutes.Height/2, 0);
        edSeconds = new TextBox {
            TabIndex = 2,
            Name = nameof(edSeconds),
            Location = new System.Drawing.Point(88, 0),
            Size = new System.Drawing.Size(25, 20),
            TextAlign = HorizontalAlignment.Right,
            AutoSize = true
        };
        edSeconds.Margin = new System.Windows.Forms.Padding(0, 0, edSeconds.Height/2, 0);
        tlpTimeSpanPicker = new TableLayoutPanel {
            TabIndex = 0,
            Name = nameof(tlpTimeSpanPicker),
            Location = new System.Drawing.Point(0, 0),
            Size = new System.Drawing.Size(123, 20),
            AutoSize = true,
            AutoSizeMode = AutoSizeMode.GrowAndShrink,
            Dock = DockStyle.Fill
        };
        // Layout is suspended while the three boxes are placed so the table is measured once at
        // the end.
        SuspendLayout();
        tlpTimeSpanPicker.SuspendLayout();
        tlpTimeSpanPicker.ColumnCount = 3;
        // The first column takes the spare width; minutes and seconds keep their own size.
        tlpTimeSpanPicker.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
        tlpTimeSpanPicker.ColumnStyles.Add(new ColumnStyle());
        tlpTimeSpanPicker.ColumnStyles.Add(new ColumnStyle());
        tlpTimeSpanPicker.RowCount = 1;
        tlpTimeSpanPicker.RowStyles.Add(new RowStyle());
        tlpTimeSpanPicker.Controls.Add(edHours, 0, 0);
        tlpTimeSpanPicker.Controls.Add(edMinutes, 1, 0);
        tlpTimeSpanPicker.Controls.Add(edSeconds, 2, 0);
        this.Name = "TimeSpanPicker";
        this.Size = new System.Drawing.Size(123, 20);
        this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
        this.AutoScaleMode = AutoScaleMode.Font;
        this.AutoSize = true;
        this.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        this.Controls.Add(this.tlpTimeSpanPicker);
        tlpTimeSpanPicker.ResumeLayout(false);
        tlpTimeSpanPicker.PerformLayout();
        ResumeLayout(false);
        PerformLayout();
    }
    private bool updateValue = true;
    private readonly Timer mouseDownTimer = new();
    private readonly Dictionary<TextBox, IPair<int, int>> Selections = new();

    /// <summary>
    /// Initializes a new instance of the <see cref="TimeSpanPicker"/> class.
    /// </summary>
    public TimeSpanPicker() {
        InitControls();
        InitBindings();
        // These checks run after InitBindings, which already used the boxes; they only guard
        // against InitControls leaving a field unset.
        if(this.edHours == null)
            throw new InvalidOperationException("edHours was not initialized in InitControls()");
        if(this.edMinutes == null)
            throw new InvalidOperationException("edMinutes was not initialized in InitControls()");
        if(this.edSeconds == null)
            throw new InvalidOperationException("edSeconds was not initialized in InitControls()");
        if(this.tlpTimeSpanPicker == null)
            throw new InvalidOperationException("tlpTimeSpanPicker was not initialized in InitControls()");
        // Setting Value fills Hours, Minutes and Seconds, so the boxes show 00 from the start.
        Value = new TimeSpan(0);
        ShowSeconds = true;
        // Zeichnet die UpDown-Buttons neu, wenn sich der Button neu rendert.
        this.tlpTimeSpanPicker.MouseMove += (sender, e) => this.Invalidate();

        // Wird die Maustaste losgelassen, wird der Timer, der ggf. 
        // beim Mouse-Down fortlaufende Click's simuliert, beendet;
        // dieser Mechanismus soll Ereignisse liefern, solange die
        // Maustaste gedrückt ist.
        this.tlpTimeSpanPicker.MouseUp += (sender, e) => this.mouseDownTimer.Enabled = false;

        // Wird die Maustaste verlassen, wird der Timer, der ggf. 
        // beim Mouse-Down fortlaufende Click's simuliert, beendet;
        // dieser Mechanismus soll Ereignisse liefern, solange die
        // Maustaste gedrückt ist.
        this.tlpTimeSpanPicker.MouseLeave += (sender, e) => this.mouseDownTimer.Enabled = false;

        // Die Maustasten-verfolgung-Countmechanismus wurde implementiert, um
        // zwischen den simulierten Mausklicks beim "Gedrückt-halten" einen
        // kleinen Intervall zu haben, bzw. diesen zu verlängern.
        // Ist der Intervall klein, werden zu viele Mausklick-Ereignisse aufs
        // mal ausgelöst.
        this.mouseDownTimer.Tick += (sender, e) => {
            // Each tick repeats the click at the current cursor position, so moving along the
            // arrows while holding changes the target field.
            this.MouseClickOrHold();
            this.mouseTimerCount++;
            // After three slow repeats the interval drops from 400 to 200 ms, so holding speeds
            // up.
            if(this.mouseTimerCount >= 3) {
                this.mouseDownTimer.Interval = fastTimerIntervall;
            }
        };
        this.tlpTimeSpanPicker.MouseDown += (sender, e) => {
            if(e.Button != MouseButtons.Left) {
                return;
            }
            // The first step happens at once on press; the timer only supplies the repeats while
            // the button is held.
            this.mouseTimerCount = 0;
            this.mouseDownTimer.Interval = slowTimerIntervall;
            this.mouseDownTimer.Enabled = true;
            this.MouseClickOrHold();
        };
        this.tlpTimeSpanPicker.Paint += this.OnPaint;
    }

    private void OnPaint(object? sender, PaintEventArgs e) {
        /* Zeichnet die Up/Down Buttons neben den Textbox-Controls.
         * Dieser Abschnitt wird bei jedem Paint ausgeführt.
         */
        var stdorg = new System.Drawing.Rectangle(this.edHours.Right + 1, 1, this.edHours.Height / 2 - 1 - 2, this.edHours.Height / 2 - 1 - 2); // Standard up
        var stdurg = new System.Drawing.Rectangle(this.edHours.Right + 1, this.edHours.Height / 2 + 1, this.edHours.Height / 2 - 1 - 2, this.edHours.Height / 2 - 1 - 2); // Standard down

        var midOrg = new System.Drawing.Rectangle(this.edMinutes.Right + 1, 1, this.edMinutes.Height / 2 - 1 - 2, this.edMinutes.Height / 2 - 1 - 2); // Mid up
        var midUrg = new System.Drawing.Rectangle(this.edMinutes.Right + 1, this.edMinutes.Height / 2 + 1, this.edMinutes.Height / 2 - 1 - 2, this.edMinutes.Height / 2 - 1 - 2); // Mid down


        var endOrg = new System.Drawing.Rectangle(this.edSeconds.Right + 1, 1, this.edSeconds.Height / 2 - 1 - 2, this.edSeconds.Height / 2 - 1 - 2);// Seconds up
        var endUrg = new System.Drawing.Rectangle(this.edSeconds.Right + 1, this.edSeconds.Height / 2 + 1, this.edSeconds.Height / 2 - 1 - 2, this.edSeconds.Height / 2 - 1 - 2);// Seconds down

        //Zeichnet die Standard Buttons
        DrawButtons(e.Graphics, stdorg, stdurg);// Stunden
        //Zeichnet die Mid Buttons
        DrawButtons(e.Graphics, midOrg, midUrg); // Minuten
        //Zeichnet die End Buttons
        if(this.ShowSeconds)
            DrawButtons(e.Graphics, endOrg, endUrg); // Sekunden
    }

    /// <summary>
    /// Gets or sets a value indicating whether the modified flag should be set or reset
    /// on load/save - and, during this call, also be returned.
    /// </summary>
    public bool Modified {
        // The picker counts as modified as soon as any one of the three boxes is.
        get {
            return this.edHours.Modified
                || this.edMinutes.Modified
                || this.edSeconds.Modified;
        }
        set {
            this.edHours.Modified = value;
            this.edMinutes.Modified = value;
            this.edSeconds.Modified = value;
        }
    }

    /// <summary>
    /// Ermöglicht das wiederherstellen der Selection im Falle eines update
    /// also am Beispiel: BackupSelections() erstellt Backup der Selection der Textboxen
    /// die UpDown Buttons werden bewegt(geklickt) und danach wird die Selection der Textboxen
    /// wiederhergestellt.
    /// </summary>
    private void BackupSelections() {
        // Legt die Selection der Textboxen im Falle eines Update wiederher
        // also am Beispiel: die Selection der Textboxen soll nach dem
        // Button-click oder Mausrad-Drehung nicht beeinträchtigt sein

        Selections[this.edHours] = new ImmutablePair<int, int>(this.edHours.SelectionStart, this.edHours.SelectionLength);
        Selections[this.edMinutes] = new ImmutablePair<int, int>(this.edMinutes.SelectionStart, this.edMinutes.SelectionLength);
        Selections[this.edSeconds] = new ImmutablePair<int, int>(this.edSeconds.SelectionStart, this.edSeconds.SelectionLength);
    }

    private void RestoreSelections() {
        foreach(var pair in this.Selections) {
            pair.Key.SelectionStart = pair.Value.First;
            pair.Key.SelectionLength = pair.Value.Second;
        }
    }

    /// <summary>
    /// Commits values - because they are not committed immediately
    /// once data binding is set to OnValidation.
    /// </summary>
    private void CommitValues() {
        // Bindings update the source only on validation, so typed but unvalidated text is written
        // first; otherwise a step would start from the old number and lose the typing.
        if(this.ActiveControl != null) {
            foreach(Binding? i in this.ActiveControl.DataBindings)
                i.WriteValue();
        }
    }

    private void MouseClickOrHold() {
        System.Drawing.Point ptCursor;
        ptCursor = this.PointToClient(Control.MousePosition);

        // wurde der obere Teil geklickt? Ja (top), Nein (bottom)
        bool top = ptCursor.Y < this.tlpTimeSpanPicker.GetRowHeights()[0] / 2;// true- wenn obere Hälfte, false- wenn untere Hälfte

        BackupSelections();
        CommitValues();
        // The arrows sit in the margin gap right of each box, so X between one box's right edge
        // and the next box's left edge selects that field.
        if(ptCursor.X > this.edHours.Right && ptCursor.X < this.edMinutes.Left) {
            if(top) //Überprüft die obere Hälfte
                this.IncHours();
            else
                this.DecHours();
        } else if(ptCursor.X > this.edMinutes.Right && ptCursor.X < this.edSeconds.Left) {
            //Überprüft die obere Hälfte
            if(top)
                this.IncMinutes();
            else
                this.DecMinutes();
        } else if(ptCursor.X > this.edSeconds.Right) {
            //Überprüft die obere Hälfte
            if(top)
                this.IncSeconds();
            else
                this.DecSeconds();
        }
        RestoreSelections();
    }

    public void IncHours() {
        this.Hours++;
    }

    public void DecHours() {
        // Hours never go below zero.
        if(this.Hours > 0)
            this.Hours--;
    }

    public void IncMinutes() {
        this.Minutes++;
    }

    public void DecMinutes() {
        if(this.Minutes > 0)
            this.Minutes--;
        else if(this.Hours > 0) {
            this.Minutes = 59;
            this.Hours--;
        }
    }

    public void IncSeconds() {
        this.Seconds++;
    }

    /// <summary>
    /// Borrows from minutes, then hours: 1:00:00 becomes 0:59:59, and 0:00:00 stays as it is.
    /// </summary>
    public void DecSeconds() {
        if(this.Seconds > 0) {
            this.Seconds--;
            return;
        }

        if(this.Minutes > 0) {
            this.Seconds = 59;
            this.Minutes--;
            return;
        }

        if(this.Hours > 0) {
            this.Seconds = 59;
            this.Minutes = 59;
            this.Hours--;
            return;
        }
    }

    public bool ShowSeconds {
        get { return this.mShowSeconds; }
        set {
            this.mShowSeconds = value;
            // Hiding seconds only hides the box; the seconds value still counts in Value.
            this.edSeconds.Visible = value;
        }
    }//end ShowSeconds

    public TimeSpan Value {
        get { return this.mValue; }
        set {
            // The equality check ends the recursion, since Hours, Minutes and Seconds write Value
            // back while updateValue is true.
            if(!this.mValue.Equals(value) == true) {
                //Verhindert Aktualisierung von Value (schlaufe) via Hours, Minutes und Seconds.
                this.updateValue = false;
                try {
                    this.mValue = value;
                    // Days are folded into hours, so 1 day 2 hours shows as 26; Math.Abs makes
                    // negative spans show as their size.
                    this.Hours = Math.Abs(this.mValue.Days * 24 + this.mValue.Hours);
                    this.Minutes = Math.Abs(this.mValue.Minutes);
                    this.Seconds = Math.Abs(this.mValue.Seconds);
                    OnPropertyChanged("Value");
                } finally {
                    this.updateValue = true;
                }
            }
        }//end Set
    }//end Value

    public int Hours {
        get { return this.mHours; }
        set {
            if(this.mHours != value) {
                this.mHours = value;
                if(this.updateValue == true)
                    this.Value = this.GetValue();
                OnPropertyChanged("Hours");
            }
        }//end set
    }//end Hour

    public int Minutes {
        get { return this.mMinutes; }
        set {
            if(this.mMinutes != value) {
                // Overflow carries into hours: 135 minutes gives 2 hours more and 15 minutes.
                if(value >= 60) {
                    this.Hours = this.Hours + (value / 60);
                    this.mMinutes = value % 60;
                } else {
                    this.mMinutes = value;
                }

                if(this.updateValue == true)
                    this.Value = this.GetValue();
                OnPropertyChanged("Minutes");
            }
        }//end set
    }//end Minutes

    public int Seconds {
        get { return this.mSeconds; }
        set {
            if(this.mSeconds != value) {
                // Overflow carries into minutes, which may carry on into hours: 3725 seconds gives
                // 62 more minutes and 5 seconds.
                if(value >= 60) {
                    this.Minutes = this.Minutes + (value / 60);
                    this.mSeconds = value % 60;
                } else {
                    this.mSeconds = value;
                }

                if(this.updateValue == true)
                    this.Value = this.GetValue();
                OnPropertyChanged("Seconds");
            }
        }//end set
    }//end Seconds

    private void OnPropertyChanged(object sender, PropertyChangedEventArgs args) {
        PropertyChanged?.Invoke(sender, args);
    }

    private void OnPropertyChanged(string name) {
        PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));
    }

    public event PropertyChangedEventHandler? PropertyChanged;

    private void InitBindings() {
        /* Init: 00:00:00 */
        var hoursBinding = this.edHours.DataBindings.Add(nameof(this.edHours.Text), this, nameof(this.Hours), true, DataSourceUpdateMode.OnValidation, 0, "00", System.Globalization.CultureInfo.CurrentCulture);
        var minBinding = this.edMinutes.DataBindings.Add(nameof(this.edMinutes.Text), this, nameof(this.Minutes), true, DataSourceUpdateMode.OnValidation, 0, "00", System.Globalization.CultureInfo.CurrentCulture);
        var secBinding = this.edSeconds.DataBindings.Add(nameof(this.edSeconds.Text), this, nameof(this.Seconds), true, DataSourceUpdateMode.OnValidation, 0, "00", System.Globalization.CultureInfo.CurrentCulture);
        // After each write to the source the box is read back, so a carried or normalized value
        // such as 75 minutes shows as 15. Mono raises BindingComplete again from inside ReadValue
        // (.NET skips that nested raise), so there only a write to the source is read back.
        bool mono = Type.GetType("Mono.Runtime") != null;
        hoursBinding.BindingComplete += (sender, e) => { if(!mono || e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate) e.Binding.ReadValue(); };
        minBinding.BindingComplete += (sender, e) => { if(!mono || e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate) e.Binding.ReadValue(); };
        secBinding.BindingComplete += (sender, e) => { if(!mono || e.BindingCompleteContext == BindingCompleteContext.DataSourceUpdate) e.Binding.ReadValue(); };
        // Mono's bindings do not follow PropertyChanged, so there each change reads the boxes anew.
        if(mono) PropertyChanged += (sender, e) => { hoursBinding.ReadValue(); minBinding.ReadValue(); secBinding.ReadValue(); };
    }

    protected override void Dispose(bool disposing) {
        try {
            // The timer is disposed on the first call or any disposing call, and the base always
            // runs, even if that throws.
            if(disposing || !this.isDisposed) {
                this.mouseDownTimer?.Dispose();
            }
            this.isDisposed = true;
        } finally {
            base.Dispose(disposing);
        }
    }

    private TextBox edHours;
    private TextBox edMinutes;
    private TextBox edSeconds;
    private TableLayoutPanel tlpTimeSpanPicker;
    private int mouseTimerCount;
    private bool mShowSeconds;
    private TimeSpan mValue;
    private int mHours;
    private int mMinutes;
    private int mSeconds;
    private const Int32 slowTimerIntervall = 400; // zieht 400ms für den langsamen Intervall bei langem Mausklick (z.B. Max/Min)
    private const Int32 fastTimerIntervall = 200; // zieht 200ms für den schnellen Intervall bei langem Mausklick (z.B. Max/Min)
    private bool isDisposed = false;

    private static void DrawButtons(System.Drawing.Graphics graphics, System.Drawing.Rectangle btUp, System.Drawing.Rectangle btDown) {
        if(graphics == null)
            throw new ArgumentNullException("graphics");
        //Zeichnet die "Up"-Buttons (als schwarze Dreiecke!) für die TextBoxen an der richtigen Stelle
        System.Drawing.Brush brush = System.Drawing.Brushes.Black;

        //Zeichnet die obere Hälfte des Dreiecks
        using(var bUp = new System.Drawing.Bitmap(btUp.Width, btUp.Height, graphics)) {
            using(var gUp = System.Drawing.Graphics.FromImage(bUp)) {
                //Erstellt ein virtuelles Dreieck "up" im Ram fliest es in die Grafik dann -
                gUp.FillPolygon(brush, new System.Drawing.Point[]{
                new System.Drawing.Point(0, bUp.Height),
                new System.Drawing.Point(bUp.Width / 2, 0),
                new System.Drawing.Point(bUp.Width, bUp.Height)
                });

                //Zeichnet die obere Hälfte des Dreiecks (fall pfeil hoch)
                graphics.DrawImage(bUp, btUp.Location);

                //Zeichnet die untere Hälfte des Dreiecks (fall pfeil runter)
                bUp.RotateFlip(System.Drawing.RotateFlipType.Rotate180FlipX);
                graphics.DrawImage(bUp, btDown.Location);
            }
        }
    }

    private static void DrawMinus(System.Drawing.Graphics graphics, System.Drawing.Pen pen, System.Drawing.Rectangle rect) {
        if(graphics == null)
            throw new ArgumentNullException("graphics");
        //fügt ein grafischen Minuszeichen
        graphics.DrawLine(pen,
            rect.Left,
            rect.Top + rect.Height / 2,
            rect.Right,
            rect.Top + rect.Height / 2
            );
    }

    private static void DrawPlus(System.Drawing.Graphics graphics, System.Drawing.Pen pen, System.Drawing.Rectangle rect) {
        if(graphics == null)
            throw new ArgumentNullException("graphics");
        //fügt ein grafischen Pluszeichen
        DrawMinus(graphics, pen, rect);
        graphics.DrawLine(pen,
            rect.Left + rect.Width / 2, rect.Top,
            rect.Left + rect.Width / 2, rect.Bottom
        );
    }

    [System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
        this.ActiveControl.BackColor = System.Drawing.Color.White;

        if(keyData == Keys.Right) {
            if(this.ActiveControl == this.edHours ||
                (this.ActiveControl == this.edMinutes && this.ShowSeconds)
            ) {
                if(this.ActiveControl is TextBox tb) {
                    // Right moves to the next box only with the caret at the end and nothing
                    // selected; otherwise it moves the caret normally.
                    if(tb.SelectionStart == tb.Text.Length
                    && tb.SelectionLength == 0) {
                        /* Select next */
                        this.SelectNextControl(this.ActiveControl, true, true, true, true);
                        return true;
                    }
                }
            }
        } else if(keyData == Keys.Left) {
            if(this.ActiveControl == this.edMinutes || this.ActiveControl == this.edSeconds) {
                if(this.ActiveControl is TextBox tb) {
                    // Left moves back only with the caret at position 0 and nothing selected.
                    if(tb.SelectionStart == 0
                    && tb.SelectionLength == 0) {
                        /* Select previous */
                        this.SelectNextControl(this.ActiveControl, false, true, true, true);
                        return true;
                    }
                }
            }
        } else if(keyData == Keys.Up) {
            // Up and Down do not reach the base handler, so the text box does not also act on
            // them.
            BackupSelections();
            this.CommitValues();
            if(this.ActiveControl == this.edHours)
                this.IncHours();
            else if(this.ActiveControl == this.edMinutes)
                this.IncMinutes();
            else if(this.ActiveControl == this.edSeconds)
                this.IncSeconds();
            RestoreSelections();
        } else if(keyData == Keys.Down) {
            BackupSelections();
            this.CommitValues();
            if(this.ActiveControl == this.edHours)
                this.DecHours();
            else if(this.ActiveControl == this.edMinutes)
                this.DecMinutes();
            else if(this.ActiveControl == this.edSeconds)
                this.DecSeconds();
            RestoreSelections();
        } else {
            base.ProcessCmdKey(ref msg, keyData);
        }
        // Returns false even after handling a key, so the key message still goes on to the focused
        // control.
        return false;
    }

    private TimeSpan GetValue() {
        // Hours over 23 are split into days: 26 hours gives 1 day 2 hours.
        return new TimeSpan(this.Hours / 24, this.Hours % 24, this.Minutes, this.Seconds);
    }
}
