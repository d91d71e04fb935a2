/*
 * Holds the options for a captcha (key length, image size and the character ranges its key is
 * drawn from), defaulting to 10 characters, 150 by 50 pixels and the digits '0' to '9'. Settings
 * compare and hash by value so equal settings find the same entry. The converter turns the ranges
 * to and from comma-separated text.
 */
namespace TELLAVEL.Turbo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using TELLAVEL.DotNetUtils;
    using TELLAVEL.JSON;

    public class CaptchaSettings
    {
        static readonly Size DefaultImageSize = new Size(150, 50);
        /// <summary>
        /// The one array is shared by every instance built with the default constructor, so two
        /// default settings compare equal even though CharRanges is compared by reference.
        /// </summary>
        static readonly IEnumerable<Range<char>> DefaultCharRanges = new[] { new Range<char>('0', '9') };
        const int DefaultKeyLength = 10;

        public CaptchaSettings()
        {
            KeyLength = DefaultKeyLength;
            ImageSize = DefaultImageSize;
            CharRanges = DefaultCharRanges;
        }

        public CaptchaSettings(int keyLength, Size imageSize, IEnumerable<Range<char>> charRanges)
        {
            KeyLength = keyLength;
            ImageSize = imageSize;
            CharRanges = charRanges;
        }

        /// <summary>
        /// With a null source nothing is assigned, so the result holds 0, Size.Empty and null
        /// rather than the defaults.
        /// </summary>
        public CaptchaSettings(CaptchaSettings source)
        {
            if (source != null)
            {
                KeyLength = source.KeyLength;
                ImageSize = source.ImageSize;
                CharRanges = source.CharRanges;
            }
        }

        public int KeyLength { get; set; }

        public Size ImageSize { get; set; }

        [TypeConverter(typeof(CharRangesConverter))]
        public IEnumerable<Range<char>> CharRanges { get; set; }

        public override bool Equals(object obj)
        {
            return Equals(obj as CaptchaSettings);
        }

        public bool Equals(CaptchaSettings that)
        {
            if (that == null)
            {
                return false;
            }

            // CharRanges uses reference equality here, so two lists each parsed from "0-9" are not
            // equal; Size compares width and height.
            return 
                KeyLength == that.KeyLength &&
                ImageSize == that.ImageSize &&
                CharRanges == that.CharRanges;
        }

        public override int GetHashCode()
        {
            // Equal settings must land on the same key in CaptchaManager's maps.
            return KeyLength ^ ImageSize.GetHashCode() ^ (CharRanges == null ? 0 : CharRanges.GetHashCode());
        }
    }

    /// <summary>
    /// Character ranges from markup: "A-Z,0-9"; a part of one character is a range of that one.
    /// The page compiler writes them as a call of Parse with their text.
    /// </summary>
    public class CharRangesConverter : Turbo.BaseMultiPartConverter<Range<char>>
    {
        public static List<Range<char>> Parse(string text)
        {
            return (List<Range<char>>)new CharRangesConverter().ConvertFrom(text);
        }

        protected override string CreateStringFromCollection(IList<Range<char>> value)
        {
            // Each range is written as start, hyphen, end, so a one-character range '7' comes back
            // as "7-7".
            return string.Join(",", System.Linq.Enumerable.Select(value, r => r.Start + "-" + r.End));
        }

        protected override Range<char> CreateElementFromString(string part)
        {
            // Only a part's first and last characters count: "A-Z" gives A to Z, and "7" gives 7
            // to 7.
            return new Range<char>(part[0], part[part.Length - 1]);
        }

        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            // The descriptor stands for a call of Parse with the list's string form.
            if (destinationType == typeof(System.ComponentModel.Design.Serialization.InstanceDescriptor) && value is IList<Range<char>>)
                return new System.ComponentModel.Design.Serialization.InstanceDescriptor(GetType().GetMethod("Parse"), new[] { ConvertTo(value, typeof(string)) });
            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
