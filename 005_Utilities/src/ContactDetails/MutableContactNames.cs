/*
 * Keeps eight contact-name strings that are written to and read from JSON only through their
 * JsonProperty-marked properties, and raises PropertyChanged when a setter changes a value. Each
 * setter passes its backing field by reference to SetValue, which compares old and new, finds
 * which property owns that field through ActiveSharp's PropertyMap, stores the value and then
 * raises the event with that property's name. Assign copies another name set either by handing off
 * to the single-argument Assign or by writing the fields directly.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using ActiveSharp;
using Newtonsoft.Json;

namespace Utilities.ContactDetails
{
    /// <summary>
    /// A set of contact names.
    /// </summary>
    [JsonObject(MemberSerialization.OptIn)]
    public class MutableContactNames : IMutableContactNames
    {
        #region Fields

        /// <summary>
        /// Every field starts as an empty string, so a new instance returns no null names until a
        /// null is set or copied in.
        /// </summary>
        private string mSalutation = string.Empty;
        private string mTitle = string.Empty;
        private string mCredentials = string.Empty;
        private string mFirstName = string.Empty;
        private string mName1 = string.Empty;
        private string mName2 = string.Empty;
        private string mName3 = string.Empty;
        private string mLetterSalutation = string.Empty;

        /// <summary>Set property and raise event.</summary>
        protected void SetValue<T>(ref T field, T value)
        {
            // Equal values return early with no event: setting Title from "Dr" to "Dr" raises
            // nothing, because strings compare by content.
            if (!EqualityComparer<T>.Default.Equals(field, value))
            {
                // The lookup resolves the property from the field reference, so field must be this
                // instance's own backing field. The lookup runs before the write, and the event is
                // raised only after the new value is stored, so handlers read the updated value.
                var property = ActiveSharp.PropertyMapping.PropertyMap.GetProperty<T>(this, ref field);
                field = value;
                OnPropertyChanged(this, new PropertyChangedEventArgs(property.Name));
            }
        }

        #endregion

        #region Events

        /// <summary>
        /// Occurs when a property value changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raise event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        public void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The null-conditional call skips raising when nobody has subscribed.
            this.PropertyChanged?.Invoke(sender, e);
        }

        #endregion

        /// <summary>
        /// Default constructor.
        /// </summary>
        public MutableContactNames()
        {

        }

        /// <inheritdoc />
        public void Assign(IReadOnlyContactNames value, bool invokePropertyChanged)
        {
            // The null check comes before the branch, so both assignment paths reject a null
            // source.
            if (value == null)
            {
                throw new ArgumentNullException(nameof(value));
            }

            if (invokePropertyChanged)
            {
                this.Assign(value);
            }
            else
            {
                // These writes bypass SetValue, so no PropertyChanged is raised even for values
                // that changed, and null names from the source are stored as they are.
                mSalutation = value.Salutation;
                mTitle = value.Title;
                mFirstName = value.FirstName;
                mName1 = value.Name1;
                mName2 = value.Name2;
                mName3 = value.Name3;
                mCredentials = value.Credentials;
                mLetterSalutation = value.LetterSalutation;
            }
        }

        /// <inheritdoc />
        public override string ToString() => this.ToStringDefault();

        #region Salutation

        /// <inheritdoc />
        [JsonProperty]
        public string Salutation
        {
            get => mSalutation;
            // Passing the field by ref lets SetValue compare it, overwrite it and identify the
            // owning property in one call.
            set => this.SetValue(ref mSalutation, value);
        }

        #endregion

        #region Title

        /// <inheritdoc />
        [JsonProperty]
        public string Title
        {
            get => mTitle;
            set => this.SetValue(ref mTitle, value);
        }

        #endregion

        #region FirstName

        /// <inheritdoc />
        [JsonProperty]
        public string FirstName
        {
            get => mFirstName;
            set => this.SetValue(ref mFirstName, value);
        }

        #endregion

        #region Name1

        /// <inheritdoc />
        [JsonProperty]
        public string Name1
        {
            get => mName1;
            set => this.SetValue(ref mName1, value);
        }

        #endregion

        #region Name2

        /// <inheritdoc />

        [JsonProperty]
        public string Name2
        {
            get => mName2;
            set => this.SetValue(ref mName2, value);
        }

        #endregion

        #region Name3

        /// <inheritdoc />
        [JsonProperty]
        public string Name3
        {
            get => mName3;
            set => this.SetValue(ref mName3, value);
        }

        #endregion

        #region Credentials

        /// <inheritdoc />
        [JsonProperty]
        public string Credentials
        {
            get => mCredentials;
            set => this.SetValue(ref mCredentials, value);
        }

        #endregion

        #region LetterSalutation

        /// <inheritdoc />
        [JsonProperty]
        public string LetterSalutation
        {
            // This property has a JsonProperty attribute, so under opt-in serialisation it is
            // written to and read from JSON.
            get => mLetterSalutation;
            set => this.SetValue(ref mLetterSalutation, value);
        }

        #endregion
    }
}
