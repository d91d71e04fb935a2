namespace TELLAVEL.Turbo
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Drawing;
    using TELLAVEL.DotNetUtils;
    using TELLAVEL.JSON;

    public class CaptchaSettings
    {
        static readonly Size DefaultImageSize = new Size(150, 50);
        static readonly IEnumerable<Range<char>> DefaultCharRanges = new[] { new Range<char>('0', '9') };
        const int DefaultKeyLength = 10;

        public CaptchaSettings()
        {
            KeyLength = DefaultKeyLength;
            ImageSize = DefaultImageSize;
            // Every default-built instance shares this one sequence, so they compare equal.
            CharRanges = DefaultCharRanges;
        }

        public CaptchaSettings(int keyLength, Size imageSize, IEnumerable<Range<char>> charRanges)
        {
            KeyLength = keyLength;
            ImageSize = imageSize;
            CharRanges = charRanges;
        }

        /// <summary>
        /// A null source leaves zero length, an empty size and null ranges, not the defaults.
        /// </summary>
        public CaptchaSettings(CaptchaSettings source)
        {
            if (source != null)
            {
                KeyLength = source.KeyLength;
                ImageSize = source.ImageSize;
                // The copy shares the source's range sequence, so the two compare equal.
                CharRanges = source.CharRanges;
            }
        }

        public int KeyLength { get; set; }

        public Size ImageSize { get; set; }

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
}
