using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Text;
using TELLAVEL.DotNetUtils;

public static class _StringExtensions {
    private static string[] NounsWithoutPlural = new string[] {"deer", "moose", "sheep", "bison", "salmon", "pike", "trout", "fish", "swine", "samurai",
        "data", "graffiti", "deceit", "information", "cunning", "honesty", "wisdom", "beauty", "intelligence", "stupidity", "curiosity",
        "chemistry", "geometry", "surgery", "blues", "jazz", "impressionism", "surrealism"};
    private static string[] NounsWithoutSingular = new string[] {"cattle", "billiards", "clothes", "measles", "thanks", "pants", "pliers", "scissors", "shorts",
        "tongs", "trousers", "glasses", "species", "series", "blues"};
    /// <summary>
    /// Keys are lower case because lookups use the lowered word.
    /// </summary>
    private static Dictionary<string, string> IrregularPlural = new Dictionary<string, string>();
    private static Dictionary<string, string> IrregularSingular = new Dictionary<string, string>();
    /// <summary>
    /// Group 1 holds "/" for a closing tag and group 2 holds the tag name, which may contain ':'.
    /// Quoted attribute values may contain '&gt;' without ending the tag.
    /// </summary>
    private static Regex rgxTag = new Regex("\\<(/)?([\\w:]+)(?:[^\"'/>]*(?:(?:\"[^\"]*\")|(?:'[^']*')))*[^/>]*\\>");
    private static Regex rgxEndOfSentence = new Regex(@"(?<!Dr|Pres|Mr|Mrs|Ms|e\.g|etc)\.");
    /// <summary>
    /// \w already matches letters, digits and '_' in any script, so those are kept.
    /// </summary>
    private static Regex rgxNonAlphaSymbols = new Regex(@"[^\w_]");

    static _StringExtensions() {
        IrregularPlural["child"] = "children";
        IrregularPlural["foot"] = "feet";
        IrregularPlural["goose"] = "geese";
        IrregularPlural["louse"] = "lice";
        IrregularPlural["man"] = "men";
        IrregularPlural["mouse"] = "mice";
        IrregularPlural["tooth"] = "teeth";
        IrregularPlural["woman"] = "women";

        IrregularSingular["movies"] = "movie";
        IrregularSingular["children"] = "child";
        IrregularSingular["feet"] = "foot";
        IrregularSingular["geese"] = "goose";
        IrregularSingular["lice"] = "louse";
        IrregularSingular["men"] = "man";
        IrregularSingular["mice"] = "mouse";
        IrregularSingular["teeth"] = "tooth";
        IrregularSingular["women"] = "woman";
    }

    /// <summary>
    /// Removes any HTML tags from the given string and returns new string that does not contain any tag.
    /// </summary>
    /// <param name="This">The string to strip tags from.</param>
    /// <returns>New string without any tag text, which was contained in the input string.</returns>
    public static string StripTags(this string This) {
        StringBuilder text = new StringBuilder();
        bool append = true;
        // Everything from '<' up to the next '>' is dropped. Every '>' is dropped, even outside a
        // tag, and a '<' with no later '>' drops the rest of the text.
        foreach (char c in This) {
            if (c == '<') {
                append = false;
            } else if (c == '>') {
                append = true;
            }

            if (append && c != '>') {
                text.Append(c);
            }
        }

        return text.ToString();
    }

    /// <summary>
    /// Singularize a noun.
    /// </summary>
    /// <param name="This">Noun to singularize.</param>
    /// <returns>Singularized noun.</returns>
    public static string Singularize(this string This) {
        string lower = This.ToLower();
        if (lower.EndsWith("ness"))
            return This;

        if (NounsWithoutSingular.Contains(lower))
            return This;

        // Irregular forms are returned exactly as stored in the table, in lower case.
        if (IrregularSingular.ContainsKey(lower))
            return IrregularSingular[lower];

        // The order matters: "ies" must be tested before "es", and "es" before "s". This way
        // "cities" gives "city" and not "citi".
        if (This.EndsWith("ies", StringComparison.CurrentCultureIgnoreCase))
            return This.Substring(0, This.Length - 3) + "y";

        if (This.EndsWith("es", StringComparison.CurrentCultureIgnoreCase))
            return This.Substring(0, This.Length - 2);

        if (This.EndsWith("s", StringComparison.CurrentCultureIgnoreCase))
            return This.Substring(0, This.Length - 1);

        return This;
    }

    /// <summary>
    /// Pluralize a noun.
    /// </summary>
    /// <param name="This">Noun to pluralize.</param>
    /// <returns>Pluralized noun.</returns>
    public static string Pluralize(this string This) {
        string lower = This.ToLower();
        if (lower.EndsWith("ness"))
            return This;

        if (NounsWithoutPlural.Contains(lower))
            return This;

        if (IrregularPlural.ContainsKey(lower))
            return IrregularPlural[lower];

        // A word ending in "ies" is taken to be plural already and returned unchanged.
        if (This.EndsWith("ies", StringComparison.CurrentCultureIgnoreCase))
            return This;

        // For example, "index" gives "indices".
        if (This.EndsWith("ix", StringComparison.CurrentCultureIgnoreCase) || This.EndsWith("ex", StringComparison.CurrentCultureIgnoreCase))
            return This.Substring(0, This.Length - 2) + "ices";

        // This test is case-sensitive, so "axis" gives "axes" but "AXIS" does not.
        if (This.EndsWith("is"))
            return This.Substring(0, This.Length - 2) + "es";

        // Empty input reaches this read and throws.
        char last = This[This.Length - 1];
        if (char.ToLower(last) == 'y') {
            if (char.IsUpper(last))
                return This.Substring(0, This.Length - 1) + "IES";
            else
                return This.Substring(0, This.Length - 1) + "ies";
        }

        if (char.ToLower(last) == 'h' || char.ToLower(last) == 's') {
            if (char.IsUpper(last))
                return This + "ES";
            else
                return This + "es";
        }

        // The case of the last letter decides the case of the suffix, so "DOG" gives "DOGS".
        if (char.IsUpper(last))
            return This + "S";
        else
            return This + "s";
    }

    /// <summary>
    /// string.Format with this string as the format.
    /// </summary>
    public static string FormatWith(this string This, params object[] args) {
        return string.Format(This, args);
    }

    /// <summary>
    /// Capitalizes a string - makes its first character uppercase and all the others lowercase.
    /// </summary>
    /// <param name="This">The string to capitalize.</param>
    /// <returns>Capitalized string.</returns>
    public static string Capitalize(this string This) {
        if (This.Length == 0)
            return "";

        // Both changes of case follow the current culture.
        return This[0].ToString().ToUpper() + This.Substring(1).ToLower();
    }

    /// <summary>
    /// Takes first words from the text until it gets more than max number of characters.
    /// </summary>
    /// <param name="This">The text.</param>
    /// <param name="min">Minimum length of the output.</param>
    /// <param name="max">Maximum number of characters in the output text.</param>
    /// <param name="appendix">Text to append in case the text wasn't complete.</param>
    /// <returns>Part of the text that is shorter or equal to the max number of characters.</returns>
    public static string TakeFirstByWords(this string This, int min, int max, string appendix) {
        StringBuilder result = new StringBuilder();
        StringBuilder word = new StringBuilder();
        // The loop runs one index past the end so that the final word is flushed. Runs of
        // whitespace collapse to one space because empty words are skipped.
        for (int x = 0; x <= This.Length; x++) {
            if (x == This.Length || char.IsWhiteSpace(This[x])) {
                if (word.Length > 0) {
                    // The separating space counts towards max.
                    if (result.Length + (result.Length > 0 ? 1 : 0) + word.Length <= max) {
                        if (result.Length > 0)
                            result.Append(" ");

                        result.Append(word.ToString());
                        word.Length = 0;
                    } else {
                        // If the words taken so far are shorter than min, the overflowing word is
                        // cut to fill up to max. With min 5 and max 10, "Extraordinary" gives
                        // "Extraordin" plus the appendix.
                        if (result.Length < min) {
                            if (result.Length > 0)
                                result.Append(" ");

                            result.Append(word.ToString().Substring(0, max - result.Length));
                        }

                        // The appendix is added only when text was cut, and it does not count
                        // towards max.
                        result.Append(appendix);
                        break;
                    }
                }
            } else {
                word.Append(This[x]);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Splits string by capital letters.
    /// </summary>
    /// <param name="This">The string to split.</param>
    /// <returns>String with words separated by spaces.</returns>
    public static string SplitByCaps(this string This) {
        StringBuilder result = new StringBuilder();
        for (int x = 0; x < This.Length; x++) {
            char c = This[x];
            if (char.IsUpper(c)) {
                // "Sub" before another capital becomes "sub-", with no space after it.
                // "ItemSubType" gives "item sub-type".
                if (c == 'S' && x < This.Length - 3 && This[x + 1] == 'u' && This[x + 2] == 'b' && char.IsUpper(This[x + 3])) {
                    x += 2;
                    result.Append(result.Length > 0 ? " sub-" : "sub-");
                    continue;
                }

                // A capital followed by another capital is kept as is. "HTMLParser" gives "HTML
                // parser".
                if (x < This.Length - 1 && char.IsUpper(This[x + 1])) {
                    result.Append(c);
                    continue;
                }

                if (result.Length > 0 && result[result.Length - 1] != '-')
                    result.Append(' ');

                result.Append(char.ToLower(c));
            } else {
                result.Append(c);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Prefixes string with an indefinite article.
    /// </summary>
    /// <param name="This">The string to prefix.</param>
    /// <returns>String with the prefix.</returns>
    public static string PrefixWithIndefArticle(this string This) {
        // Only the first character decides the article. Empty input throws.
        if (This[0].IsConsonant())
            return "a " + This;

        return "an " + This;
    }

    /// <summary>
    /// Strips multiple consecutive delimiters.
    /// </summary>
    /// <param name="This">The string to strip.</param>
    /// <param name="delimiter">The delimiter to strip multiples of.</param>
    /// <returns>String without multiple consecutive delimiters.</returns>
    public static string StripMultipleDelimiters(this string This, char delimiter) {
        StringBuilder result = new StringBuilder();
        bool delimSeen = false;
        // Only repeats of the delimiter are removed; other characters pass through. "a,,,b" with
        // ',' gives "a,b".
        foreach (char c in This) {
            if (c == delimiter) {
                if (!delimSeen) {
                    delimSeen = true;
                    result.Append(c);
                }
            } else {
                delimSeen = false;
                result.Append(c);
            }
        }

        return result.ToString();
    }

    /// <summary>
    /// Takes first sentences from the text until it gets more than max number of characters.
    /// </summary>
    /// <param name="This">The text.</param>
    /// <param name="min">Index of start.</param>
    /// <param name="max">Maximum number of characters in the output text.</param>
    /// <returns>Part of the text that is shorter or equal to the max number of characters.</returns>
    public static string TakeFirstBySentences(this string This, int min, int max) {
        if (max < min)
            throw new ArgumentException(string.Format("Staring index ({0}) can't be bigger than ending index ({1}).", min, max));

        // Text no longer than max is returned whole. Otherwise the text is cut after the first
        // period at or after index min, keeping the period. Periods after the abbreviations listed
        // in the pattern are skipped. Only when no period is found is the text cut hard at max.
        if (max < This.Length) {
            Match m = rgxEndOfSentence.Match(This, min);
            if (m.Success)
                This = This.Substring(0, m.Index + 1);
            else if (This.Length > max)
                This = This.Substring(0, max);
        }

        return This;
    }

    /// <summary>
    /// Takes first sentences from the text until it gets more than max number of characters.
    /// </summary>
    /// <param name="This">The text.</param>
    /// <param name="min">Index of start.</param>
    /// <param name="max">Maximum number of characters in the output text.</param>
    /// <param name="closingText">Text to append in case the text wasn't complete.</param>
    /// <param name="closeTags">Adds closing tags to the output in case that were open tags in the text.</param>
    /// <returns>Part of the text that is shorter or equal to the max number of characters.</returns>
    public static string TakeFirstBySentences(this string This, int min, int max, string closingText, bool closeTags) {
        string result = This.TakeFirstBySentences(min, max);
        // The closing text is added only when the text was shortened.
        if (!result.Equals(This))
            result += closingText;

        if (closeTags)
            result = CloseOpenTags(result);

        return result;
    }

    /// <summary>
    /// Closes open tags in the text.
    /// </summary>
    /// <param name="text">The text to close tags of.</param>
    /// <returns>Text with closed tags.</returns>
    public static string CloseOpenTags(this string text) {
        List<string> openTags = new List<string>();
        MatchCollection matches = rgxTag.Matches(text);
        int added = 0;
        StringBuilder result = new StringBuilder(text);

        foreach (Match m in matches) {
            if (m.Groups[1].Value.Equals("/")) {
                bool tagPresent = false;
                foreach (string s in openTags) {
                    if (s.Equals(m.Groups[2].Value, StringComparison.CurrentCultureIgnoreCase))
                        tagPresent = true;
                }

                // A closing tag with no open tag of that name is left in place and changes
                // nothing.
                if (tagPresent) {
                    // Tags opened inside the matched one and never closed are closed here,
                    // innermost first, just before this closing tag. For "<b><i>x</b>" this gives
                    // "<b><i>x</i></b>".
                    while (!openTags[openTags.Count - 1].Equals(m.Groups[2].Value, StringComparison.CurrentCultureIgnoreCase)) {
                        string tag = string.Format("</{0}>", openTags[openTags.Count - 1]);
                        // Each closing tag inserted earlier shifts the later text right, so the
                        // match index is offset by the total length inserted so far.
                        result.Insert(m.Index + added, tag);
                        added += tag.Length;
                        openTags.RemoveAt(openTags.Count - 1);
                    }

                    openTags.RemoveAt(openTags.Count - 1);
                }
            } else {
                // Tags ending in "/>" do not match the pattern, so self-closing tags never join
                // this stack.
                openTags.Add(m.Groups[2].Value);
            }
        }

        // Tags still open at the end are appended innermost first.
        while (openTags.Count > 0) {
            string tag = string.Format("</{0}>", openTags[openTags.Count - 1]);
            result.Append(tag);
            openTags.RemoveAt(openTags.Count - 1);
        }

        return result.ToString();
    }

    /// <summary>
    /// When string contains a letter or a number at the end it will pick the next letter or number and remove everything else. 
    /// </summary>
    /// <param name="This">The string to pick the next letter or number from.</param>
    /// <returns>String with incremented number or letter.</returns>
    public static string PickNext(this string This) {
        // Null and empty both start the sequence at "a".
        if (string.IsNullOrEmpty(This))
            return "a";

        StringBuilder result = new StringBuilder();

        // Works from the last character towards the first. When the returned flag is false, the
        // untouched prefix is restored and the loop stops. If every character returns true, "a" is
        // prefixed, so the result grows by one character.
        for (int x = This.Length - 1; x >= 0; x--) {
            Tuple<char, bool> next = This[x].PickNext(x > 0);
            result.Insert(0, next.Item1);
            if (!next.Item2) {
                result.Insert(0, This.Substring(0, x));
                break;
            }

            if (x == 0)
                result.Insert(0, "a");
        }

        return result.ToString();
    }

    /// <summary>
    /// Removes all non-alphanumeric symbols from the string.
    /// </summary>
    /// <param name="This">The string to remove non-alphanumeric symbols from.</param>
    /// <returns>Original string minus non-alphanumeric symbols.</returns>
    public static string RemoveNonAlphaNumericSymbols(this string This) {
        return rgxNonAlphaSymbols.Replace(This, "");
    }

    /// <summary>
    /// Replaces a collection of parts of the text with new strings.
    /// </summary>
    public static string ReplaceCustom(this string This, IEnumerable<Tuple<StringPosition, string>> replacements) {
        StringBuilder sb = new StringBuilder();
        int prevEnd = 0;

        foreach (Tuple<StringPosition, string> pair in replacements) {
            // Replacements must be in ascending order and must not overlap. A Start before the
            // previous End gives a negative count, and Append throws.
            sb.Append(This, prevEnd, pair.Item1.Start - prevEnd);
            sb.Append(pair.Item2);
            prevEnd = pair.Item1.End;
        }

        sb.Append(This, prevEnd, This.Length - prevEnd);

        return sb.ToString();
    }

    /// <summary>
    /// String.Substring overload that takes string position in stead numbers.
    /// </summary>
    /// <param name="This">The string.</param>
    /// <param name="position">The position - start and end - to take the substring from..</param>
    /// <returns>Substring.</returns>
    public static string Substring(this string This, StringPosition position) {
        return This.Substring(position.Start, position.Length);
    }
}
