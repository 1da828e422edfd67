/*
 * A FlowLayoutPanel that treats its RadioButton children as one choice, exposed both as the
 * checked button's TabIndex and as its Tag value. It raises PropertyChanged for both properties
 * when a child's Checked state changes. Child CheckedChanged events are hooked as buttons are
 * added and unhooked when they are removed. The SelectedValue setter uses a flag to mute these
 * events while it rechecks every button, then raises one notification of its own.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace Utilities.Components
{
    public class RadioButtonsFlowLayoutPanel : FlowLayoutPanel, INotifyPropertyChanged
    {
        /// <summary>
        /// True only while the SelectedValue setter is rewriting Checked states.
        /// </summary>
        private bool settingCheckedStates = false;

        public event PropertyChangedEventHandler PropertyChanged;
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(sender, e);
        }

        [Browsable(false)]
        public IEnumerable<RadioButton> RadioButtons
        {
            get
            {
                return Controls.OfType<RadioButton>();
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public int SelectedTabIndex
        {
            get
            {
                RadioButton checkedRadioButton = RadioButtons.FirstOrDefault(rb => rb.Checked);
                if (checkedRadioButton == null)
                {
                    return -1;
                }
                return checkedRadioButton.TabIndex;
            }
            // Does not set the mute flag, so each button whose Checked state changes raises both
            // notifications.
            set
            {
                foreach (RadioButton radioButton in RadioButtons)
                {
                    radioButton.Checked = (radioButton.TabIndex == value);
                }
            }
        }

        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedValue
        {
            get
            {
                RadioButton checkedRadioButton = RadioButtons.FirstOrDefault(rb => rb.Checked);
                if (checkedRadioButton == null)
                {
                    // The boxed int -1 stands for no selection, and it also comes back when the
                    // checked button's Tag is null.
                    return -1;
                }
                return checkedRadioButton.Tag ?? (object)(-1);
            }
            set
            {
                settingCheckedStates = true;
                foreach (RadioButton radioButton in RadioButtons)
                {
                    // Equals(object, object) treats two nulls as equal; a value that matches no
                    // Tag leaves every button unchecked.
                    radioButton.Checked = Equals(radioButton.Tag, value);
                }
                settingCheckedStates = false;
                OnCheckedChanged(this, EventArgs.Empty);
            }
        }

        public RadioButtonsFlowLayoutPanel() { }
        public void Add(RadioButton radioButton, object value)
        {
            radioButton.Tag = value;
            // TabIndex is the control count before adding, so the first control gets 0; children
            // that are not RadioButtons are counted too.
            radioButton.TabIndex = Controls.Count;
            Controls.Add(radioButton);
        }

        protected override void OnControlAdded(ControlEventArgs e)
        {
            base.OnControlAdded(e);
            if (e.Control is RadioButton radioButton)
            {
                radioButton.CheckedChanged += OnCheckedChanged;
            }
        }
        protected override void OnControlRemoved(ControlEventArgs e)
        {
            base.OnControlRemoved(e);
            if (e.Control is RadioButton radioButton)
            {
                radioButton.CheckedChanged -= OnCheckedChanged;
            }
        }

        protected virtual void OnCheckedChanged(object sender, EventArgs e)
        {
            if (settingCheckedStates)
            {
                return;
            }
            OnPropertyChanged(this, new PropertyChangedEventArgs("SelectedValue"));
            OnPropertyChanged(this, new PropertyChangedEventArgs("SelectedTabIndex"));
        }
    }
}
