// Stands in for the J# class library (java.io), which can't be had:
// the members that the project's files call, over .NET readers and the console.
using System.Text;

namespace java.io
{
	public class FileNotFoundException : java.lang.Exception
	{
		public FileNotFoundException(string message) : base(message) { }
	}

	public class PrintStream
	{
		public void print(string s)
		{
			System.Console.Out.Write(s);
		}

		public void println()
		{
			System.Console.Out.WriteLine();
		}

		public void println(string s)
		{
			System.Console.Out.WriteLine(s);
		}
	}

	public class InputStream
	{
		internal readonly System.IO.Stream stream;

		internal InputStream(System.IO.Stream s)
		{
			stream = s;
		}
	}

	public abstract class Reader
	{
		readonly System.IO.TextReader reader;

		protected Reader(System.IO.TextReader r)
		{
			reader = r;
		}

		// The next character, or -1 at the end.
		public int read()
		{
			return reader.Read();
		}

		// True when a character can be read without waiting.
		public bool ready()
		{
			return reader.Peek() >= 0;
		}
	}

	public class InputStreamReader : Reader
	{
		public InputStreamReader(InputStream i) : base(new System.IO.StreamReader(i.stream)) { }
	}

	public class StringReader : Reader
	{
		public StringReader(string s) : base(new System.IO.StringReader(s)) { }
	}

	public class FileReader : Reader
	{
		public FileReader(string name) : base(open(name)) { }

		static System.IO.TextReader open(string name)
		{
			// Any IOException becomes FileNotFoundException, as in Java, but a denied access
			// (UnauthorizedAccessException) escapes as is, where Java's FileReader throws
			// FileNotFoundException for any file it can't open.
			try
			{
				return new System.IO.StreamReader(name);
			}
			catch (System.IO.IOException)
			{
				throw new FileNotFoundException(name + " (No such file or directory)");
			}
		}
	}

	// Java's StreamTokenizer: splits a reader into words, numbers, quoted strings and single characters.
	public class StreamTokenizer
	{
		public const int TT_EOF = -1;
		public const int TT_NUMBER = -2;
		public const int TT_WORD = -3;
		const int TT_NOTHING = -4;
		const int NEED_CHAR = int.MaxValue;
		const byte WHITESPACE = 1, DIGIT = 2, ALPHA = 4, QUOTE = 8, COMMENT = 16;

		readonly byte[] ctype = new byte[256];
		readonly Reader reader;
		int peekc = NEED_CHAR;
		bool pushedBack;
		public int ttype = TT_NOTHING;
		public string sval;
		public double nval;

		// Java's default syntax.
		public StreamTokenizer(Reader r)
		{
			reader = r;
			wordChars('a', 'z');
			wordChars('A', 'Z');
			wordChars(128 + 32, 255);
			for (int c = 0; c <= ' '; c++)
				ctype[c] = WHITESPACE;
			commentChar('/');
			quoteChar('"');
			quoteChar('\'');
			for (int c = '0'; c <= '9'; c++)
				ctype[c] |= DIGIT;
			ctype['.'] |= DIGIT;
			ctype['-'] |= DIGIT;
		}

		public void commentChar(int c)
		{
			ctype[c] = COMMENT;
		}

		public void quoteChar(int c)
		{
			ctype[c] = QUOTE;
		}

		public void ordinaryChar(int c)
		{
			// A character outside 0 to 255 throws IndexOutOfRangeException here and in the other
			// syntax setters; Java ignores it, and its wordChars clamps the range.
			ctype[c] = 0;
		}

		public void wordChars(int low, int high)
		{
			for (; low <= high; low++)
				ctype[low] |= ALPHA;
		}

		// Sreader sets these to false, as they are by default: newlines are white space,
		// '/' comments and lower-casing are off.
		public void eolIsSignificant(bool flag) { }
		public void slashStarComments(bool flag) { }
		public void slashSlashComments(bool flag) { }
		public void lowerCaseMode(bool flag) { }

		// The next nextToken() gives the current token again.
		public void pushBack()
		{
			if (ttype != TT_NOTHING)
				pushedBack = true;
		}

		int type(int c)
		{
			return c < 256 ? ctype[c] : ALPHA;
		}

		public int nextToken()
		{
			if (pushedBack)
			{
				pushedBack = false;
				return ttype;
			}
			sval = null;
			int c = peekc == NEED_CHAR ? reader.read() : peekc;
			peekc = NEED_CHAR;
			while (c >= 0 && (type(c) & WHITESPACE) != 0)
				c = reader.read();
			if (c < 0)
				return ttype = TT_EOF;
			int ct = type(c);
			if ((ct & DIGIT) != 0)
			{
				bool neg = c == '-';
				if (neg && (c = reader.read()) != '.' && (c < '0' || c > '9'))
				{
					peekc = c;
					return ttype = '-';
				}
				double v = 0;
				int decexp = 0, seendot = 0;
				for (;; c = reader.read())
				{
					if (c == '.' && seendot == 0)
						seendot = 1;
					else if ('0' <= c && c <= '9')
					{
						v = v * 10 + (c - '0');
						decexp += seendot;
					}
					else
						break;
				}
				peekc = c;
				nval = (neg ? -v : v) / System.Math.Pow(10, decexp);
				return ttype = TT_NUMBER;
			}
			if ((ct & ALPHA) != 0)
			{
				StringBuilder word = new StringBuilder();
				do
				{
					word.Append((char)c);
					c = reader.read();
				} while (c >= 0 && (type(c) & (ALPHA | DIGIT)) != 0);
				peekc = c;
				sval = word.ToString();
				return ttype = TT_WORD;
			}
			if ((ct & QUOTE) != 0)
			{
				StringBuilder str = new StringBuilder();
				int q = c;
				while ((c = reader.read()) >= 0 && c != q && c != '\n' && c != '\r')
				{
					if (c == '\\')
					{
						if ((c = reader.read()) < 0)
							break;
						// Only n, t and r after a backslash are decoded, and any other escaped
						// character stands for itself, so backslash-b gives 'b', where Java also
						// decodes b, f, v, a and octal escapes.
						c = c == 'n' ? '\n' : c == 't' ? '\t' : c == 'r' ? '\r' : c;
					}
					str.Append((char)c);
				}
				peekc = c == q ? NEED_CHAR : c;
				sval = str.ToString();
				return ttype = q;
			}
			if ((ct & COMMENT) != 0)
			{
				while ((c = reader.read()) >= 0 && c != '\n' && c != '\r')
				{
				}
				peekc = c;
				return nextToken();
			}
			return ttype = c;
		}
	}
}
