using System;
using System.Text;
using System.Text.RegularExpressions;

namespace TELLAVEL.DotNetUtils
{
    /// <summary>
    /// Every member only builds pattern text. Nothing is checked or compiled until the result is
    /// passed to Regex, so errors surface there.
    /// </summary>
    public static class RegexHelper
    {
        #region Character classes
        /// <summary>
        /// Matches any character except a newline.
        /// To match an actual period, use RegexHelper.Text(".")
        /// </summary>
        public const string AnyCharacter = ".";
        /// <summary>
        /// Matches any single word character (letter, digit or underscore).
        /// </summary>
        public const string LetterOrDigit = @"\w";
        /// <summary>
        /// Matches any single decimal digit.
        /// </summary>
        public const string Digit = @"\d";
        /// <summary>
        /// Matches any whitespace character, including tabs and line breaks.
        /// </summary>
        public const string WhiteSpace = @"\s";
        /// <summary>
        /// Matches any character other than a word character.
        /// </summary>
        public const string NotLetterOrDigit = @"\W";
        /// <summary>
        /// Matches any character other than a digit.
        /// </summary>
        public const string NotDigit = @"\D";
        /// <summary>
        /// Matches any character other than whitespace.
        /// </summary>
        public const string NotWhiteSpace = @"\S";
        #endregion
        #region Anchors
        /// <summary>
        /// Matches at the start of a line.
        /// </summary>
        public const string Start = @"^";
        /// <summary>
        /// Matches at the end of a line.
        /// </summary>
        public const string End = @"$";
        /// <summary>
        /// Matches at the beginning of the entire input, regardless of line breaks.
        /// </summary>
        public const string StringStart = @"\A";
        /// <summary>
        /// Matches at the end of the entire input, or before a final line break.
        /// </summary>
        public const string StringEnd = @"\Z";
        #endregion
        #region Multipliers
        /// <summary>
        /// Attempts to match the regular expression once or not at all.
        /// </summary>
        public static string ZeroOrOne(string regex)
        {
            // The quantifier binds only to the last element of regex, so ZeroOrOne("ab") gives
            // "ab?". Wrap multi-element input in Group first to get "(?:ab)?".
            return regex + "?";
        }

        /// <summary>
        /// Greedy. It takes as many repetitions as possible and then backtracks.
        /// </summary>
        public static string ZeroOrMore(string regex)
        {
            return regex + "*";
        }

        /// <summary>
        /// Greedy like ZeroOrMore, but requires at least one repetition.
        /// </summary>
        public static string OneOrMore(string regex)
        {
            return regex + "+";
        }

        /// <summary>
        /// Matches as few times as possible, expanding as needed.
        /// </summary>
        public static string ZeroOrMoreLazy(string regex)
        {
            return regex + "*?";
        }

        /// <summary>
        /// Matches as few times as possible, expanding as needed, but at least once.
        /// </summary>
        public static string OneOrMoreLazy(string regex)
        {
            return regex + "+?";
        }
        #endregion
        /// <summary>
        /// Matches only where the following text matches regex.
        /// Does not include the regex in the match itself.
        /// </summary>
        public static string PositiveLookAhead(string regex)
        {
            return "(?=" + regex + ")";
        }

        /// <summary>
        /// Matches only where the preceding text matches regex.
        /// Does not include the regex in the match itself.
        /// </summary>
        public static string PositiveLookBehind(string regex)
        {
            return "(?<=" + regex + ")";
        }

        /// <summary>
        /// Matches only where the following text does not match regex.
        /// Does not include the regex in the match itself.
        /// </summary>
        public static string NegativeLookAhead(string regex)
        {
            return "(?!" + regex + ")";
        }

        /// <summary>
        /// Matches only where the preceding text does not match regex.
        /// Does not include the regex in the match itself.
        /// </summary>
        public static string NegativeLookBehind(string regex)
        {
            return "(?<!" + regex + ")";
        }

        /// <summary>
        /// Once matched, the group is not backtracked into.
        /// The regex engine cannot try different routes through this group to complete the entire pattern.
        /// </summary>
        public static string AtomicGroup(string regex)
        {
            return "(?>" + regex + ")";
        }

        /// <summary>
        /// Matches the same text that was last captured by the named group.
        /// </summary>
        public static string BackReference(string groupName)
        {
            return @"\k<" + groupName + ">";
        }

        /// <summary>
        /// Matches the same text that was last captured by the numbered group (1 to 9).
        /// </summary>
        public static string BackReference(int groupNumber)
        {
            // Only one digit is accepted, so 3 always yields the two-character "\3".
            if (groupNumber < 1 || groupNumber > 9)
            {
                throw new ArgumentOutOfRangeException("groupNumber");
            }

            return @"\" + groupNumber;
        }
        /// <summary>
        /// When group is true, regex is first wrapped in a non-capturing group so the postfix
        /// applies to all of it. For example, "ab" with "+" gives "(?:ab)+".
        /// </summary>
        static string GroupedPostfix(string regex, bool group, string postfix)
        {
            if (group)
            {
                return GroupedPostfix(Group(regex), false, postfix);
            }

            return regex + postfix;
        }
        /// <summary>
        /// Groups a regular expression. Without names the group does not capture;
        /// with a single null name it captures in an unnamed group; otherwise it captures in each named group.
        /// </summary>
        public static string Group(string regex, params string[] names)
        {
            if (names == null || names.Length == 0)
            {
                return "(?:" + regex + ")";
            }
            else if (names.Length == 1 && names[0] == null)
            {
                return "(" + regex + ")";
            }

            // Each name opens one more nested group, and close collects the same number of ")".
            // For example, names "a" and "b" around "x" give "(?<a>(?<b>x))", so both groups
            // capture the same text.
            var result = new StringBuilder();
            var close = new StringBuilder();
            foreach (var name in names)
            {
                result.Append("(?<");
                result.Append(name);
                result.Append(">");
                close.Insert(0, ")");
            }
            result.Append(regex);
            result.Append(close.ToString());

            return result.ToString();
        }
        /// <summary>
        /// Returns a regular expression that matches any one of the given regular expressions.
        /// </summary>
        public static string OR(params string[] regexes)
        {
            // Each alternative gets its own non-capturing group, for example "(?:a)|(?:b)". The
            // alternation as a whole is not grouped, so it must be wrapped in Group before other
            // parts are concatenated onto it.
            return string.Concat(@"(?:", regexes.GetJoinedString(@")|(?:", false, s => s), ")");
        }

        /// <summary>
        /// Escapes a string so that it is matched literally.
        /// </summary>
        public static string Text(string text)
        {
            // Metacharacters are escaped, so "." becomes "\." and matches only a period.
            return Regex.Escape(text);
        }
    }
}
