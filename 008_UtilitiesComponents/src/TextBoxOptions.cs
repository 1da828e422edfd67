using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities.Optional;

namespace Utilities.Components;

/// <summary>
/// Helper class that makes configuration of TextBoxes and their (optional) label easier.
/// </summary>
public record TextBoxOptions(int MaxLength, bool? Visible = true) {
    /// <summary>
    /// This will be used for <see cref="Label.Text"/>
    /// and <see cref="ToolStripItem.Text"/>
    /// of the statusLabel (see <see cref="Apply"/>).
    /// </summary>
    public Option<string> Label { get; init; } = Optional.None.Value;
    /// <summary>
    /// This will be used for <see cref="ToolTip.SetToolTip"/>
    /// on the textBox, label and statusLabel (see <see cref="Apply"/>).
    /// </summary>
    public Option<string> ToolTip { get; init; } = Optional.None.Value;
    /// <summary>
    /// Initializes a new instance of the <see cref="TextBoxOptions"/> class.
    /// Configures the MaxLength of a TextBox
    /// and optionally its visibility
    /// as well as potential labels.
    /// </summary>
    public TextBoxOptions(int MaxLength, string label, string? toolTip = null, bool? Visible = true) : this(MaxLength, Visible) {
        // A null label keeps Label as None, so Apply will not overwrite an existing caption.
        if(label != null) {
            this.Label = label;
        }
        if(toolTip != null) {
            this.ToolTip = toolTip;
        }
    }
    /// <summary>
    /// Applies the functions described by this instance
    /// to the given controls.
    /// </summary>
    public void Apply(Label label, TextBox textBox, ToolTip toolTip, ToolStripLabel? statusLabel = null, IEnumerable<Control>? controls = null) {
        if(label != null) {
            // A null Visible leaves the label's current visibility untouched; only an explicit
            // true or false is applied.
            if(this.Visible != null) {
                label.Visible = Visible.Value;
            }
            // Without a caption the label keeps the text it already has.
            this.Label.Pipe(l => label.Text = l);
        }
        // Zero or a negative length leaves the text box's existing MaxLength in place.
        if(MaxLength > 0) {
            textBox.MaxLength = MaxLength;
        }
        if(Visible != null) {
            textBox.Visible = Visible.Value;
            // The extra controls follow the same visibility as the text box, so related widgets
            // appear and disappear together.
            if(controls != null && controls.Any()) {
                foreach(Control i in controls)
                    i.Visible = Visible.Value;
            }
        }
        if(toolTip != null) {
            // With no hint text, SetToolTip is never called and any tooltip already on these
            // controls stays.
            this.ToolTip.Pipe(text => {
                toolTip.SetToolTip(textBox, text);
                if(label != null) {
                    toolTip.SetToolTip(label, text);
                }
            });
        }
        // Each call adds another Enter handler; applying the same options twice writes the status
        // text twice per focus.
        if(statusLabel != null && ToolTip.IsSome) {
            textBox.Enter += (sender, e) => statusLabel.Text = ToolTip.Reduce(String.Empty);
        }
    }
    /// <summary>
    /// Applies the functions described by this instance
    /// to the given controls.
    /// </summary>
    public void Apply(Label label, ComboBox comboBox, ToolTip toolTip, ToolStripLabel? statusLabel = null, IEnumerable<Control>? controls = null) {
        if(label != null) {
            if(this.Visible != null) {
                label.Visible = Visible.Value;
            }
            this.Label.Pipe(l => label.Text = l);
        }
        // Same rules as the TextBox overload: only a positive MaxLength is applied.
        if(MaxLength > 0) {
            comboBox.MaxLength = MaxLength;
        }
        if(Visible != null) {
            comboBox.Visible = Visible.Value;
            if(controls != null && controls.Any()) {
                foreach(Control i in controls)
                    i.Visible = Visible.Value;
            }
        }
        if(toolTip != null) {
            this.ToolTip.Pipe(text => {
                toolTip.SetToolTip(comboBox, text);
                if(label != null) {
                    toolTip.SetToolTip(label, text);
                }
            });
        }
        // The handler reads ToolTip at focus time, but the record's init-only properties make that
        // the value held at Apply.
        if(statusLabel != null && ToolTip.IsSome) {
            comboBox.Enter += (sender, e) => statusLabel.Text = ToolTip.Reduce(String.Empty);
        }
    }
}
