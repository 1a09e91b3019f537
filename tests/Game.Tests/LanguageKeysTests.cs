/*
 * Finds the solution folder by walking up from the test binaries, reads the keys of the English
 * language file, and scans every C# source under src for literal keys. It fails with a sorted list
 * of the keys that have no English string.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

public class LanguageKeysTests
{
    // Language.Get("KEY"), .text = "KEY";  and both keys of  ? "KEY_A" : "KEY_B"  (given to Language.Get or to a text)
    static readonly Regex literalKey = new Regex(
        @"Language\.Get\s*\(\s*""([^""]+)""\s*\)|\.text\s*=\s*""([A-Z][A-Z0-9_]*)""\s*;|\?\s*""([A-Z][A-Z0-9_]*)""\s*:\s*""([A-Z][A-Z0-9_]*)""");

    [Fact]
    public void EveryLiteralKeyTheCodeUsesHasAnEnglishString()
    {
        string root = AppContext.BaseDirectory;
        while (!File.Exists(Path.Combine(root, "MegaDeadPixel.slnx")))
        {
            root = Path.GetDirectoryName(root.TrimEnd(Path.DirectorySeparatorChar));
        }
        HashSet<string> strings = new HashSet<string>(
            File.ReadAllLines(Path.Combine(root, "src", "Assets", "Resources", "Languages", "EN.txt"))
                .Where(line => line.IndexOf('=') > 0)
                .Select(line => line.Substring(0, line.IndexOf('=')).Trim()));

        SortedSet<string> missing = new SortedSet<string>();
        foreach (string file in Directory.GetFiles(Path.Combine(root, "src"), "*.cs", SearchOption.AllDirectories))
        {
            foreach (Match match in literalKey.Matches(File.ReadAllText(file)))
            {
                // Skip(1) drops the whole match, and the groups of the alternatives that did not
                // match fail and are left out.
                foreach (Group key in match.Groups.Cast<Group>().Skip(1).Where(g => g.Success && !strings.Contains(g.Value)))
                {
                    missing.Add(key.Value);
                }
            }
        }

        Assert.True(missing.Count == 0, "Keys with no string in EN.txt: " + string.Join(", ", missing));
    }
}
