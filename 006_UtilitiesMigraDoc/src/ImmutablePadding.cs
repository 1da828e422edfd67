/*
 * Holds an immutable four-sided padding in MigraDoc Units, with side-by-side arithmetic and value
 * equality. A value is built either from one Unit applied to every side or from four Units given
 * in left, top, right, bottom order. Addition and subtraction combine two paddings side by side
 * and return a new value. Equality compares all four sides.
 */
using MigraDocCore.DocumentObjectModel;
using System;
using System.Globalization;
using Utilities.Collections;

namespace Utilities.MigraDoc
{
    public readonly struct ImmutablePadding : IRectangleSidesAttribute<Unit>, IEquatable<ImmutablePadding>
    {
        /// <summary>
        /// Every side is Unit.Zero, so Horizontal and Vertical are zero as well.
        /// </summary>
        public static readonly ImmutablePadding Empty = new ImmutablePadding(Unit.Zero);

        public Unit Bottom { get; }

        public Unit Left { get; }

        public Unit Right { get; }

        public Unit Top { get; }

        /// <summary>
        /// Sum of the two side widths; for example, left 1cm and right 2cm give a Horizontal of
        /// 3cm.
        /// </summary>
        public Unit Horizontal => Left + Right;

        public Unit Vertical => Top + Bottom;

        public ImmutablePadding(Unit all)
        {
            this.Bottom = all;
            this.Right = all;
            this.Left = all;
            this.Top = all;
            return;
        }

        /// <summary>
        /// Arguments run left, top, right, bottom, which is not the order the properties are
        /// declared in; the operators below pass sides in this order.
        /// </summary>
        public ImmutablePadding(Unit left, Unit top, Unit right, Unit bottom)
        {
            this.Top = top;
            this.Left = left;
            this.Right = right;
            this.Bottom = bottom;
            return;
        }

        public static ImmutablePadding Add(ImmutablePadding p1, ImmutablePadding p2) => p1 + p2;

        public static ImmutablePadding Subtract(ImmutablePadding p1, ImmutablePadding p2) => p1 - p2;

        /// <summary>
        /// Null and objects of any other type yield false; only an ImmutablePadding with equal
        /// sides matches.
        /// </summary>
        public override bool Equals(object obj)
        {
            var returnValue = false;
            if (obj is ImmutablePadding padding)
            {
                returnValue = this.Equals(padding);
            }

            return returnValue;
        }

        public bool Equals(ImmutablePadding other) =>
                        this.Left == other.Left
                        && this.Top == other.Top
                        && this.Right == other.Right
                        && this.Bottom == other.Bottom;

        public static ImmutablePadding operator +(ImmutablePadding p1, ImmutablePadding p2)
            => new ImmutablePadding(p1.Left + p2.Left, p1.Top + p2.Top, p1.Right + p2.Right, p1.Bottom + p2.Bottom);

        public static ImmutablePadding operator -(ImmutablePadding p1, ImmutablePadding p2)
            => new ImmutablePadding(p1.Left - p2.Left, p1.Top - p2.Top, p1.Right - p2.Right, p1.Bottom - p2.Bottom);

        public static bool operator ==(ImmutablePadding p1, ImmutablePadding p2) => p1.Equals(p2);

        public static bool operator !=(ImmutablePadding p1, ImmutablePadding p2) => !p1.Equals(p2);

        /// <summary>
        /// XOR-ing the side hashes keeps equal paddings hashing alike, but paddings with the same
        /// values on swapped sides also collide.
        /// </summary>
        public override int GetHashCode() => this.Left.GetHashCode()
                                             ^ this.Top.GetHashCode()
                                             ^ this.Right.GetHashCode()
                                             ^ this.Bottom.GetHashCode();

        public override string ToString()
        {
            var culture = CultureInfo.CurrentCulture;
            // Each side is formatted with the current culture, so separators follow the thread's
            // culture setting.
            return "{Left=" + this.Left.ToString((IFormatProvider)culture) + ",Top=" + this.Top.ToString((IFormatProvider)culture) + ",Right=" + this.Right.ToString((IFormatProvider)culture) + ",Bottom=" + this.Bottom.ToString((IFormatProvider)culture) + "}";
        }
    }
}
