/*
 * Applies per-language layout overrides once, in Awake. It reads the current language and picks
 * the matching trio of inspector arrays. Each listed text mesh gets a font from the shared fonts
 * array and a new scale, each listed sliced sprite is resized, and each listed transform moves to
 * a fixed local position. Languages without a branch, such as EN or FR, leave every object as
 * authored.
 */
using System;
using UnityEngine;

public class ChangerByLang : MonoBehaviour
{
	/// <summary>
	/// Inspector entry that pairs a text mesh with an index into fonts and the scale to give it.
	/// </summary>
	[Serializable]
	public class FontChanger
	{
		public tk2dTextMesh txt;

		public int fontId;

		public Vector3 scale;
	}

	/// <summary>
	/// Inspector entry giving a sliced sprite its replacement size; in the branches that check
	/// legacyMode, the same value goes to scale instead.
	/// </summary>
	[Serializable]
	public class SlicedSpriteChanger
	{
		public tk2dSlicedSprite sprite;

		public Vector2 dims;
	}

	/// <summary>
	/// Inspector entry giving a transform its replacement local position.
	/// </summary>
	[Serializable]
	public class TransformMover
	{
		public Transform trans;

		public Vector3 pos;
	}

	/// <summary>
	/// Shared font pool; every fontId in any of the *Change arrays must be a valid index here, or
	/// Awake throws IndexOutOfRangeException.
	/// </summary>
	public tk2dFontData[] fonts;

	/// <summary>
	/// German overrides. Every language has the same trio of text, sprite and transform arrays, and
	/// all three arrays for the active language must be non-null (an empty array is fine) because
	/// Awake reads their Length directly.
	/// </summary>
	public ChangerByLang.FontChanger[] deChange;

	public ChangerByLang.SlicedSpriteChanger[] deSprites;

	public ChangerByLang.TransformMover[] deTrans;

	public ChangerByLang.FontChanger[] itChange;

	public ChangerByLang.SlicedSpriteChanger[] itSprites;

	public ChangerByLang.TransformMover[] itTrans;

	public ChangerByLang.FontChanger[] esChange;

	public ChangerByLang.SlicedSpriteChanger[] esSprites;

	public ChangerByLang.TransformMover[] esTrans;

	public ChangerByLang.FontChanger[] ptChange;

	public ChangerByLang.SlicedSpriteChanger[] ptSprites;

	public ChangerByLang.TransformMover[] ptTrans;

	public ChangerByLang.FontChanger[] jaChange;

	public ChangerByLang.SlicedSpriteChanger[] jaSprites;

	public ChangerByLang.TransformMover[] jaTrans;

	public ChangerByLang.FontChanger[] koChange;

	public ChangerByLang.SlicedSpriteChanger[] koSprites;

	public ChangerByLang.TransformMover[] koTrans;

	/// <summary>
	/// The sch trio is applied when the language is LanguageCode.ZH.
	/// </summary>
	public ChangerByLang.FontChanger[] schChange;

	public ChangerByLang.SlicedSpriteChanger[] schSprites;

	public ChangerByLang.TransformMover[] schTrans;

	/// <summary>
	/// The tch trio is applied when the language is LanguageCode.ZZ.
	/// </summary>
	public ChangerByLang.FontChanger[] tchChange;

	public ChangerByLang.SlicedSpriteChanger[] tchSprites;

	public ChangerByLang.TransformMover[] tchTrans;

	/// <summary>
	/// Compares CurrentLanguage against each code in turn, so at most one branch runs and the
	/// arrays of every other language are never touched.
	/// </summary>
	private void Awake()
	{
		LanguageCode languageCode = Language.CurrentLanguage();
		if (languageCode == LanguageCode.DE)
		{
			for (int i = 0; i < this.deChange.Length; i++)
			{
				// Scale and font are assigned first and Commit is called last, so the mesh is
				// rebuilt with both changes together.
				this.deChange[i].txt.scale = this.deChange[i].scale;
				this.deChange[i].txt.font = this.fonts[this.deChange[i].fontId];
				this.deChange[i].txt.Commit();
			}
			// For DE and IT the size always goes to dimensions, with no legacyMode check.
			for (int j = 0; j < this.deSprites.Length; j++)
			{
				this.deSprites[j].sprite.dimensions = this.deSprites[j].dims;
			}
			for (int k = 0; k < this.deTrans.Length; k++)
			{
				this.deTrans[k].trans.localPosition = this.deTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.IT)
		{
			for (int i = 0; i < this.itChange.Length; i++)
			{
				this.itChange[i].txt.scale = this.itChange[i].scale;
				this.itChange[i].txt.font = this.fonts[this.itChange[i].fontId];
				this.itChange[i].txt.Commit();
			}
			for (int j = 0; j < this.itSprites.Length; j++)
			{
				this.itSprites[j].sprite.dimensions = this.itSprites[j].dims;
			}
			for (int k = 0; k < this.itTrans.Length; k++)
			{
				this.itTrans[k].trans.localPosition = this.itTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.ES)
		{
			for (int i = 0; i < this.esChange.Length; i++)
			{
				this.esChange[i].txt.scale = this.esChange[i].scale;
				this.esChange[i].txt.font = this.fonts[this.esChange[i].fontId];
				this.esChange[i].txt.Commit();
			}
			for (int j = 0; j < this.esSprites.Length; j++)
			{
				// Legacy-mode sliced sprites take dims as their scale, with z becoming 0 through
				// the Vector2-to-Vector3 conversion; other sprites take it as dimensions.
				if (this.esSprites[j].sprite.legacyMode)
				{
					this.esSprites[j].sprite.scale = this.esSprites[j].dims;
				}
				else
				{
					this.esSprites[j].sprite.dimensions = this.esSprites[j].dims;
				}
			}
			for (int k = 0; k < this.esTrans.Length; k++)
			{
				// localPosition, so each pos is relative to the transform's parent.
				this.esTrans[k].trans.localPosition = this.esTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.PT)
		{
			for (int i = 0; i < this.ptChange.Length; i++)
			{
				this.ptChange[i].txt.scale = this.ptChange[i].scale;
				this.ptChange[i].txt.font = this.fonts[this.ptChange[i].fontId];
				this.ptChange[i].txt.Commit();
			}
			for (int j = 0; j < this.ptSprites.Length; j++)
			{
				if (this.ptSprites[j].sprite.legacyMode)
				{
					this.ptSprites[j].sprite.scale = this.ptSprites[j].dims;
				}
				else
				{
					this.ptSprites[j].sprite.dimensions = this.ptSprites[j].dims;
				}
			}
			for (int k = 0; k < this.ptTrans.Length; k++)
			{
				this.ptTrans[k].trans.localPosition = this.ptTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.JA)
		{
			for (int i = 0; i < this.jaChange.Length; i++)
			{
				this.jaChange[i].txt.scale = this.jaChange[i].scale;
				this.jaChange[i].txt.font = this.fonts[this.jaChange[i].fontId];
				this.jaChange[i].txt.Commit();
			}
			for (int j = 0; j < this.jaSprites.Length; j++)
			{
				if (this.jaSprites[j].sprite.legacyMode)
				{
					this.jaSprites[j].sprite.scale = this.jaSprites[j].dims;
				}
				else
				{
					this.jaSprites[j].sprite.dimensions = this.jaSprites[j].dims;
				}
			}
			for (int k = 0; k < this.jaTrans.Length; k++)
			{
				this.jaTrans[k].trans.localPosition = this.jaTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.KO)
		{
			for (int i = 0; i < this.koChange.Length; i++)
			{
				this.koChange[i].txt.scale = this.koChange[i].scale;
				this.koChange[i].txt.font = this.fonts[this.koChange[i].fontId];
				this.koChange[i].txt.Commit();
			}
			for (int j = 0; j < this.koSprites.Length; j++)
			{
				if (this.koSprites[j].sprite.legacyMode)
				{
					this.koSprites[j].sprite.scale = this.koSprites[j].dims;
				}
				else
				{
					this.koSprites[j].sprite.dimensions = this.koSprites[j].dims;
				}
			}
			for (int k = 0; k < this.koTrans.Length; k++)
			{
				this.koTrans[k].trans.localPosition = this.koTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.ZH)
		{
			for (int i = 0; i < this.schChange.Length; i++)
			{
				this.schChange[i].txt.scale = this.schChange[i].scale;
				this.schChange[i].txt.font = this.fonts[this.schChange[i].fontId];
				this.schChange[i].txt.Commit();
			}
			for (int j = 0; j < this.schSprites.Length; j++)
			{
				if (this.schSprites[j].sprite.legacyMode)
				{
					this.schSprites[j].sprite.scale = this.schSprites[j].dims;
				}
				else
				{
					this.schSprites[j].sprite.dimensions = this.schSprites[j].dims;
				}
			}
			for (int k = 0; k < this.schTrans.Length; k++)
			{
				this.schTrans[k].trans.localPosition = this.schTrans[k].pos;
			}
		}
		else if (languageCode == LanguageCode.ZZ)
		{
			for (int i = 0; i < this.tchChange.Length; i++)
			{
				this.tchChange[i].txt.scale = this.tchChange[i].scale;
				this.tchChange[i].txt.font = this.fonts[this.tchChange[i].fontId];
				this.tchChange[i].txt.Commit();
			}
			for (int j = 0; j < this.tchSprites.Length; j++)
			{
				if (this.tchSprites[j].sprite.legacyMode)
				{
					this.tchSprites[j].sprite.scale = this.tchSprites[j].dims;
				}
				else
				{
					this.tchSprites[j].sprite.dimensions = this.tchSprites[j].dims;
				}
			}
			for (int k = 0; k < this.tchTrans.Length; k++)
			{
				this.tchTrans[k].trans.localPosition = this.tchTrans[k].pos;
			}
		}
	}
}
