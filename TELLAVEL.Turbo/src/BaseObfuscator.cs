using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;

using TELLAVEL.DotNetUtils;

namespace TELLAVEL.Turbo {
    public abstract class BaseObfuscator<T> : IObfuscator where T : struct {
        #region Basics
        /// <summary>
        /// A Token with a null Text acts as a type-only pattern: it equals any token of the same
        /// Type, which is what lets Expect match tokens by kind.
        /// </summary>
        public class Token {
            #region Main
            public Token(T type, string text) {
                Type = type;
                Text = text;
            }

            public T Type { get; private set; }
            public string Text { get; set; }
            #endregion

            #region String
            public override string ToString() {
                return Type.ToString() + ", '" + Text + '\'';
            }
            #endregion

            #region Equality
            public override bool Equals(object that) {
                return Equals(that as Token);
            }

            public override Int32 GetHashCode() {
                // Equal tokens may differ in Text (a null Text matches any), so only Type is hashed.
                return Type.GetHashCode();
            }

            public bool Equals(Token that) {
                return that != null && Object.Equals(Type, that.Type) &&
                    (this.Text == null || that.Text == null || this.Text == that.Text);
            }
            #endregion
        }

        internal class Context {
            #region Main
            /// <summary>
            /// Source text consumed by the derived ReadToken.
            /// </summary>
            internal readonly StringReader Reader;
            /// <summary>
            /// Tokens read ahead but not yet consumed; index 0 is the next token GetNext returns.
            /// </summary>
            internal readonly List<Token> Queue;
            /// <summary>
            /// Every token ever read, in read order; removing from Queue never removes from here,
            /// so backward lookups still see skipped tokens.
            /// </summary>
            internal readonly List<Token> AllTokens;
            /// <summary>
            /// Index in AllTokens of the token being emitted; -1 means none is locked.
            /// </summary>
            private int _position = -1;

            internal Context(string script) {
                Reader = new StringReader(script);
                Queue = new List<Token>();
                AllTokens = new List<Token>();
            }
            #endregion

            #region Position
            /// <summary>
            /// Matches by reference identity, so an equal but distinct instance is not taken for
            /// this one; a token that was never read resets the index to -1.
            /// </summary>
            internal void LockPosition(Token token) {
                _position = AllTokens.FindIndex(t => Object.ReferenceEquals(t, token));
            }

            /// <summary>
            /// Counts back past tokens whose type the predicate skips. Example: history A, space, B
            /// with B locked and spaces skipped, position 1: pos 0 sees B, pos 1 sees the space and
            /// bumps i to 1, then A stops the scan, so GetLast(2) yields A.
            /// </summary>
            internal Token GetLast(int position, Predicate<T> isTokenTypeSkipped) {
                if (isTokenTypeSkipped != null) {
                    int i = 0;
                    for (int pos = 0; pos <= position; pos++) {
                        Token t;
                        while ((t = GetLast(pos + i)) != null && isTokenTypeSkipped(t.Type)) {
                            i++;
                        }
                    }
                    position += i;
                }
                return GetLast(position);
            }

            /// <summary>
            /// Counts backwards from the locked token: 0 is that token, 1 the one before it. With
            /// five tokens locked at index 3, GetLast(1) returns AllTokens[2] and GetLast(4)
            /// returns null. If nothing is locked, the newest token read at this call becomes the
            /// anchor.
            /// </summary>
            internal Token GetLast(int position) {
                if (_position == -1) {
                    _position = AllTokens.Count - 1;
                }
                return (position <= _position) ? AllTokens[_position - position] : null;
            }
            #endregion
        }
        #endregion

        #region Skip & Peek & Expect
        internal abstract Token ReadToken(Context c);
        internal abstract void SkipWhiteSpacesComments(Context c, int position);

        /// <summary>
        /// Fills the queue first, then removes at the same index each time because every removal
        /// shifts later tokens down; throws if the input ends too soon.
        /// </summary>
        internal void Skip(Context c, int position, int numTokens = 1) {
            if (!TryReadTokens(c, position + numTokens)) {
                throw new ArgumentOutOfRangeException("position");
            }
            while (--numTokens >= 0) {
                c.Queue.RemoveAt(position);
            }
        }

        /// <summary>
        /// Walks forward while tokens pass mode.IsIncluded. Inside a bracket group opened by a
        /// passing token, every token is taken until the matching closer from BracketsDic. Returns
        /// the position after the run; with remove set the tokens are deleted, so the start
        /// position is returned.
        /// </summary>
        internal int SkipTokens(Context c, int position, bool remove, InclusionMode mode, Token[] tokenTypes) {
            var brackets = new Stack<string>();
            while (true) {
                var t = Peek(c, position);
                if (t == null || brackets.Count == 0 && !mode.IsIncluded(tokenTypes, t)) {
                    break;
                }
                if (BracketsDic.ContainsKey(t.Text)) {
                    brackets.Push(t.Text);
                } else if (brackets.Count > 0 && BracketsDic[brackets.Peek()] == t.Text) {
                    brackets.Pop();
                }
                if (remove) {
                    Skip(c, position);
                } else {
                    position++;
                }
            }
            return position;
        }
        #endregion

        #region Reading
        /// <summary>
        /// Consumes the front of the queue, reading a token first if the queue is empty; null means
        /// the input is exhausted.
        /// </summary>
        internal Token GetNext(Context c) {
            if (!TryReadTokens(c, 1)) {
                return null;
            }
            var t = c.Queue[0];
            c.Queue.RemoveAt(0);
            return t;
        }

        /// <summary>
        /// Reads until the queue holds numTokens; each new token is also appended to AllTokens.
        /// </summary>
        internal bool TryReadTokens(Context c, int numTokens) {
            while (c.Queue.Count < numTokens) {
                var t = ReadToken(c);
                if (t == null) {
                    return false;
                }
                c.Queue.Add(t);
                c.AllTokens.Add(t);
            }
            return true;
        }

        /// <summary>
        /// Lookahead without consuming; null past the end.
        /// </summary>
        internal Token Peek(Context c, int position) {
            if (!TryReadTokens(c, position + 1)) {
                return null;
            }
            return c.Queue[position];
        }

        /// <summary>
        /// Compares consecutive queue slots, letting the derived class handle whitespace and
        /// comments at each slot before comparing; the matched tokens are not consumed.
        /// </summary>
        internal bool Expect(Context c, int position, params Token[] tokens) {
            for (int i = 0; i < tokens.Length; i++) {
                int pos = position + i;
                SkipWhiteSpacesComments(c, pos);
                var ct = Peek(c, pos);
                if (!Object.Equals(ct, tokens[i])) {
                    return false;
                }
            }
            return true;
        }
        #endregion

        #region Parsing & Conversion
        public string Obfuscate(string contents, bool optimize) {
            var c = new Context(contents);
            var sb = new StringBuilder();
            Token lastToken = null;
            while (true) {
                var token = GetNext(c);
                if (token == null) {
                    break;
                }
                c.LockPosition(token);
                Obfuscate_Token(c, optimize, sb, token, lastToken);
                lastToken = token;
            }
            return sb.ToString();
        }

        /// <summary>
        /// Most recently generated id, the seed for the next PickNextId.
        /// </summary>
        string _lastId = null;
        internal readonly Dictionary<string, string> _identifiers = new Dictionary<string, string>();
        internal readonly Dictionary<string, string> _revIdentifiers = new Dictionary<string, string>();
        /// <summary>
        /// Maps an opening bracket text to its closing text for SkipTokens.
        /// </summary>
        internal abstract Dictionary<string, string> BracketsDic { get; }

        /// <summary>
        /// Returns the cached mapping if one exists. Otherwise optimize generates a new id, and
        /// without it the name is kept unless it already exists as an output name, in which case it
        /// is renamed to avoid a clash. Example: after "count" became "a", a later kept name "a"
        /// gets a fresh id.
        /// </summary>
        public string ObfuscateId(string identifier, bool optimize) {
            if (String.IsNullOrEmpty(identifier)) {
                return "";
            }
            string obfId;
            if (!_identifiers.TryGetValue(identifier, out obfId)) {
                if (optimize || _revIdentifiers.ContainsKey(identifier)) {
                    obfId = _lastId = PickNextId(_lastId);
                } else {
                    obfId = identifier;
                }
                _identifiers[identifier] = obfId;
                _revIdentifiers[obfId] = identifier;
            }
            return obfId;
        }

        public string ClarifyId(string identifier) {
            if (String.IsNullOrEmpty(identifier)) {
                return "";
            }
            string sourceId;
            if (_revIdentifiers.TryGetValue(identifier, out sourceId)) {
                return sourceId;
            }
            throw new ArgumentOutOfRangeException("identifier");
        }

        /// <summary>
        /// Steps the candidate via PickNext until the derived class accepts it.
        /// </summary>
        private string PickNextId(string lastId) {
            do {
                lastId = lastId.PickNext();
            } while (!CanBeUsedAsId(lastId));
            return lastId;
        }

        internal abstract void Obfuscate_Token(Context c, bool optimize, StringBuilder sb, Token token, Token lastToken);
        public abstract string Clarify(string obfuscatedContents);

        protected abstract bool CanBeUsedAsId(string id);
        #endregion
    }
}
