using System;

namespace TELLAVEL.Turbo
{
	public abstract class BaseObfuscateEventArgs<T> : EventArgs where T : struct
	{
		internal readonly BaseObfuscator<T>.Context _context;
		private readonly BaseObfuscator<T> _obfuscator;

		internal BaseObfuscateEventArgs(BaseObfuscator<T> obfuscator, BaseObfuscator<T>.Context context, bool optimize, BaseObfuscator<T>.Token token)
		{
			_obfuscator = obfuscator;
			_context = context;
			Optimize = optimize;
			Token = token;
		}

		public BaseObfuscator<T>.Token Token
		{
			get;
			private set;
		}

		public bool Handled
		{
			internal get;
			set;
		}

		public abstract BaseObfuscator<T>.Token GetLastTokenExcludingWhitespacesComments(int position);

		public bool Optimize
		{
			get;
			private set;
		}

		public BaseObfuscator<T>.Token Peek(int position)
		{
			return _obfuscator.Peek(_context, position);
		}

		public bool Expect(int position, params BaseObfuscator<T>.Token[] tokens)
		{
			return _obfuscator.Expect(_context, position, tokens);
		}

		public bool PrecededBy(int position, params BaseObfuscator<T>.Token[] tokens)
		{
			for(int i = 0; i < tokens.Length; i++)
			{
				var expected = tokens[i];
				var token = GetLastTokenExcludingWhitespacesComments(position + i);
		
				// Each expected token i is compared with the last non-whitespace, non-comment
				// token from position + i. Type must match, but Text is compared only when the
				// expected token has one. An empty tokens array returns true.
				if(token == null || !object.Equals(expected.Type, token.Type) || (expected.Text != null && !string.Equals(expected.Text, token.Text)))
				{
					return false;
				}
			}
			return true;
		}
	}
}
