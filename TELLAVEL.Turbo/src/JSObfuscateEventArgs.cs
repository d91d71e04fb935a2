namespace TELLAVEL.Turbo
{
    public class JSObfuscateEventArgs : BaseObfuscateEventArgs<JSObfuscator.TokenType>
    {
        internal JSObfuscateEventArgs(JSObfuscator obfuscator, BaseObfuscator<JSObfuscator.TokenType>.Context context, bool optimize, BaseObfuscator<JSObfuscator.TokenType>.Token token)
            : base(obfuscator, context, optimize, token)
        {
        }

        /// <summary>
        /// Looks back from the given position in the current context, skipping whitespace and
        /// comment tokens.
        /// </summary>
        public override BaseObfuscator<JSObfuscator.TokenType>.Token GetLastTokenExcludingWhitespacesComments(int position)
        {
            return _context.GetLastExcludingWhitespacesComments(position);
        }
    }
}
