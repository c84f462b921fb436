// Stand-in for the Arabic text fixer plug-in: shapes Arabic letters into their joined presentation
// forms (Unicode Arabic Presentation Forms-B) and puts each line in right-to-left display order.
using System.Collections.Generic;
using System.Text;

namespace ArabicSupport
{
	public static class ArabicFixer
	{
		private const char Lam = '\u0644';
		private const char Tatweel = '\u0640';

		// letter -> (isolated form, number of forms: 1 none, 2 isolated/final, 4 isolated/final/initial/medial)
		private static readonly Dictionary<char, KeyValuePair<char, int>> forms = new Dictionary<char, KeyValuePair<char, int>>();

		static ArabicFixer()
		{
			// Forms-B lists the letters in code order, each taking as many slots as it has forms.
			int slot = 0xFE80;
			Add('\u0621', "12222424244444222244444444", ref slot);
			Add('\u0641', "4444444224", ref slot);
		}

		private static void Add(char first, string counts, ref int slot)
		{
			for (int i = 0; i < counts.Length; i++)
			{
				int count = counts[i] - '0';
				forms[(char) (first + i)] = new KeyValuePair<char, int>((char) slot, count);
				slot += count;
			}
		}

		public static string Fix(string str, bool keepMarks)
		{
			if (string.IsNullOrEmpty(str))
			{
				return str;
			}
			string[] lines = str.Split('\n');
			for (int i = 0; i < lines.Length; i++)
			{
				string line = lines[i];
				bool cr = line.EndsWith("\r");
				if (cr)
				{
					line = line.Substring(0, line.Length - 1);
				}
				lines[i] = ToDisplayOrder(Shape(line, keepMarks)) + (cr ? "\r" : "");
			}
			return string.Join("\n", lines);
		}

		private static bool IsMark(char c)
		{
			return (c >= '\u064B' && c <= '\u065F') || c == '\u0670';
		}

		// The letter joins the one after it (dual-joining letters and the tatweel).
		private static bool JoinsNext(char c)
		{
			KeyValuePair<char, int> f;
			return c == Tatweel || (forms.TryGetValue(c, out f) && f.Value == 4);
		}

		// The letter can be joined by the one before it (all but the hamza).
		private static bool JoinsPrevious(char c)
		{
			KeyValuePair<char, int> f;
			return c == Tatweel || (forms.TryGetValue(c, out f) && f.Value > 1);
		}

		// lam + alef (madda, hamza above, hamza below, plain) -> isolated ligature, or '\0'
		private static char LamAlef(char alef)
		{
			switch (alef)
			{
				case '\u0622': return '\uFEF5';
				case '\u0623': return '\uFEF7';
				case '\u0625': return '\uFEF9';
				case '\u0627': return '\uFEFB';
			}
			return '\0';
		}

		private static string Shape(string line, bool keepMarks)
		{
			var chars = new List<char>();
			foreach (char c in line)
			{
				if (keepMarks || !IsMark(c))
				{
					chars.Add(c);
				}
			}
			var sb = new StringBuilder();
			for (int i = 0; i < chars.Count; i++)
			{
				char c = chars[i];
				KeyValuePair<char, int> f;
				if (!forms.TryGetValue(c, out f))
				{
					sb.Append(c);
					continue;
				}
				int p = i - 1;
				while (p >= 0 && IsMark(chars[p]))
				{
					p--;
				}
				int n = i + 1;
				while (n < chars.Count && IsMark(chars[n]))
				{
					n++;
				}
				bool joinPrev = f.Value > 1 && p >= 0 && JoinsNext(chars[p]);
				if (c == Lam && i + 1 < chars.Count && LamAlef(chars[i + 1]) != '\0')
				{
					sb.Append((char) (LamAlef(chars[i + 1]) + (joinPrev ? 1 : 0)));
					i++;
					continue;
				}
				bool joinNext = f.Value == 4 && n < chars.Count && JoinsPrevious(chars[n]);
				int form = joinPrev ? (joinNext ? 3 : 1) : (joinNext ? 2 : 0);
				sb.Append((char) (f.Key + form));
			}
			return sb.ToString();
		}

		// Reverses the line by letters (a letter keeps its marks after it); runs of Latin letters and
		// digits keep their own order, and brackets are mirrored.
		private static string ToDisplayOrder(string line)
		{
			var parts = new List<string>();
			int i = 0;
			while (i < line.Length)
			{
				int start = i;
				if (IsLeftToRight(line[i]))
				{
					while (i < line.Length && IsLeftToRight(line[i]))
					{
						i++;
					}
				}
				else
				{
					i++;
					while (i < line.Length && IsMark(line[i]))
					{
						i++;
					}
				}
				parts.Add(i - start == 1 ? Mirror(line[start]).ToString() : line.Substring(start, i - start));
			}
			parts.Reverse();
			return string.Concat(parts);
		}

		private static bool IsLeftToRight(char c)
		{
			return c < 0x80 && char.IsLetterOrDigit(c);
		}

		private static char Mirror(char c)
		{
			const string pairs = "()[]{}<>";
			int k = pairs.IndexOf(c);
			return k < 0 ? c : pairs[k ^ 1];
		}
	}
}
