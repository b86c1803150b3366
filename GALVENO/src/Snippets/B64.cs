// Stand-in: by the owner's rule this decodes NOTHING. dec hands the text back exactly as given.

namespace Snippets
{
	public static class B64
	{
		public static string dec(string text)
		{
			return text;
		}

		public static string dec(string text,bool flag)
		{
			return text;
		}
	}
}
