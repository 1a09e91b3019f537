// Stand-in for the localisation package (Language, LanguageCode): the game's strings are read from
// Languages/<CODE>.txt beside the build output (copied there from src/Assets/Resources/Languages/),
// one KEY=text a line, '|' in a text read as a line break. A key with no string comes back as itself.
using System;
using System.Collections.Generic;
using System.IO;

public enum LanguageCode
{
	EN,
	FR,
	DE,
	IT,
	ES,
	PT,
	JA,
	KO,
	ZH,
	ZZ
}

public static class Language
{
	private static LanguageCode current = LanguageCode.EN;

	private static Dictionary<string, string> strings;

	public static LanguageCode CurrentLanguage()
	{
		return current;
	}

	public static void SwitchLanguage(string code)
	{
		LanguageCode languageCode;
		if (Enum.TryParse<LanguageCode>(code, true, out languageCode))
		{
			current = languageCode;
			strings = null;
		}
	}

	public static string Get(string key)
	{
		if (key == null)
		{
			return null;
		}
		if (strings == null)
		{
			strings = Load(current);
		}
		string text;
		return strings.TryGetValue(key, out text) ? text : key;
	}

	private static Dictionary<string, string> Load(LanguageCode code)
	{
		Dictionary<string, string> loaded = new Dictionary<string, string>();
		string path = Path.Combine(AppContext.BaseDirectory, "Languages", code + ".txt");
		if (!File.Exists(path))
		{
			return loaded;
		}
		foreach (string line in File.ReadAllLines(path))
		{
			int eq = line.IndexOf('=');
			if (eq > 0)
			{
				loaded[line.Substring(0, eq).Trim()] = line.Substring(eq + 1).Replace('|', '\n');
			}
		}
		return loaded;
	}
}
