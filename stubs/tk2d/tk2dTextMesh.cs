// Stand-in for 2D Toolkit's text mesh (tk2dTextMesh), with the members of the game's own patched copy
// (myLineWidth, myTextHeight, mySecondColor, nonRecomputeCommit, setTextDirty, languageSwitch,
// changeOneSpaceToLineBreak, LineSpacing). There is no renderer: `text` holds what the game assigns,
// and shownText gives the text as the player would see it, worked out when read, so that it always
// follows the text and the current language: the language's string when the text is a key of it,
// one space made a line break when changeOneSpaceToLineBreak is set, and the '#' marks of the second
// colour left out when inlineStyling is set. Sizes are measured from shownText with fixed glyph sizes.
using System.Text;
using UnityEngine;

public class tk2dTextMesh : MonoBehaviour
{
	public const float GlyphWidth = 12f;

	public const float GlyphHeight = 20f;

	/// <summary>
	/// Here text is a plain field, so assigning it does nothing more; in 2D Toolkit it is a
	/// property whose setter also marks the mesh for rebuilding.
	/// </summary>
	public string text = string.Empty;

	public tk2dFontData font;

	public Color color = Color.white;

	public Color mySecondColor = Color.white;

	public bool inlineStyling;

	public Vector3 scale = Vector3.one;

	public TextAnchor anchor;

	public float spacing;

	public float lineSpacing;

	public bool changeOneSpaceToLineBreak;

	public float LineSpacing
	{
		get
		{
			return lineSpacing;
		}
		set
		{
			lineSpacing = value;
		}
	}

	public string shownText
	{
		get
		{
			if (string.IsNullOrEmpty(text))
			{
				return string.Empty;
			}
			string shown = Language.Get(text);
			if (changeOneSpaceToLineBreak)
			{
				int space = shown.IndexOf(' ');
				if (space >= 0)
				{
					shown = shown.Substring(0, space) + "\n" + shown.Substring(space + 1);
				}
			}
			if (inlineStyling && shown.IndexOf('#') >= 0)
			{
				StringBuilder plain = new StringBuilder(shown.Length);
				for (int i = 0; i < shown.Length; i++)
				{
					if (shown[i] == '#' && i + 1 < shown.Length)
					{
						i++;
					}
					plain.Append(shown[i]);
				}
				shown = plain.ToString();
			}
			return shown;
		}
	}

	public float myLineWidth
	{
		get
		{
			int widest = 0;
			foreach (string line in shownText.Split('\n'))
			{
				widest = System.Math.Max(widest, line.Length);
			}
			return widest * (GlyphWidth + spacing) * scale.x;
		}
	}

	public float myTextHeight
	{
		get
		{
			return shownText.Split('\n').Length * (GlyphHeight + lineSpacing) * scale.y;
		}
	}

	// Committing builds the mesh in 2D Toolkit; with no mesh here, shownText and the sizes are
	// worked out when read, so the calls below have nothing left to do.
	public void Commit()
	{
	}

	public void nonRecomputeCommit()
	{
	}

	public void setTextDirty()
	{
	}

	public void languageSwitch()
	{
	}
}
