/*
 * Drives one tile of the wallpaper menu, and the tile's id picks its kind. An id equal to
 * PixelWallMenu.limitToPassLevel.Length is the global wallpaper, other non-negative ids are
 * pixel-wall rank wallpapers, and negative ids are collectible wallpapers with colorId = -1 - id.
 * init loads the generated flag and a stored shape layout from DataSaver, and save writes them
 * back under the same keys. preparDraw sends each kind to its own draw routine, which shows either
 * an unlocked preview or a greyed, locked tile. Click hands the tile to the WallPaperGenerator and
 * marks it generated.
 */
using System;
using AssemblyCSharp;
using UnityEngine;
public class WallpaperButton : MonoBehaviour
{
	/// <summary>
	/// Prefix of every DataSaver key used here, though the methods below spell the same text out as
	/// a literal instead of reading this constant.
	/// </summary>
	public const string wallpaperGeneratedKey = "WallpaperGeneratedAndSaved";

	public MenuScroller holder;

	public PixelWallMenu pixelWall;

	public Transform holderInCollectibleMenu;

	public int id;

	public StatsManager stats;

	public WallPaperGenerator generator;

	public tk2dTextMesh nameText;

	public tk2dTextMesh wp;

	public tk2dSprite hat;

	public tk2dSprite player;

	public tk2dSprite bg;

	public Transform gem;

	public GameObject img;

	public GameObject questionMark;

	public tk2dTextMesh condition;

	public GameObject newLabel;

	/// <summary>
	/// Set by Click and persisted by save; while it is false, an unlocked tile shows newLabel.
	/// </summary>
	public bool generated;

	/// <summary>
	/// Layout arrays that init fills and save writes back; an entry never stored reads as
	/// float.MinValue, or int.MinValue for shapeIDs, and the array sizes fix how many keys are read
	/// and written.
	/// </summary>
	public float[] posX = new float[8];

	public float[] posY = new float[8];

	public float[] posXw = new float[10];

	public float[] posYw = new float[10];

	public int[] shapeIDs = new int[11];

	public void init()
	{
		// A missing flag reads as -1, so only a stored 1 counts as generated; for example, id 3
		// reads the key WallpaperGeneratedAndSaved3.
		this.generated = (DataSaver.GetInt("WallpaperGeneratedAndSaved" + this.id.ToString(), -1) == 1);
		if (this.id == 10 && !DataSaver.hasIntKey("WallpaperGeneratedAndSaved" + this.id.ToString()))
		{
			this.generated = false;
		}
		// The global wallpaper tile stores only its flag, with no layout.
		if (this.id != PixelWallMenu.limitToPassLevel.Length)
		{
			for (int i = 0; i < this.posX.Length; i++)
			{
				// Each key appends a tag and an index; for example, id 3 and i 0 give
				// WallpaperGeneratedAndSaved3px0 and WallpaperGeneratedAndSaved3py0.
				this.posX[i] = DataSaver.GetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "px" + i.ToString(), float.MinValue);
				this.posY[i] = DataSaver.GetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "py" + i.ToString(), float.MinValue);
			}
			for (int j = 0; j < this.shapeIDs.Length; j++)
			{
				this.shapeIDs[j] = DataSaver.GetInt("WallpaperGeneratedAndSaved" + this.id.ToString() + "shape" + j.ToString(), int.MinValue);
			}
			for (int k = 0; k < this.posXw.Length; k++)
			{
				this.posXw[k] = DataSaver.GetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "pxW" + k.ToString(), float.MinValue);
				this.posYw[k] = DataSaver.GetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "pyW" + k.ToString(), float.MinValue);
			}
		}
	}

	public void save()
	{
		// Writes exactly the keys init reads, storing the flag as 1 or 0.
		DataSaver.SetInt("WallpaperGeneratedAndSaved" + this.id.ToString(), (!this.generated) ? 0 : 1);
		if (this.id != PixelWallMenu.limitToPassLevel.Length)
		{
			for (int i = 0; i < this.posX.Length; i++)
			{
				DataSaver.SetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "px" + i.ToString(), this.posX[i]);
				DataSaver.SetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "py" + i.ToString(), this.posY[i]);
			}
			for (int j = 0; j < this.shapeIDs.Length; j++)
			{
				DataSaver.SetInt("WallpaperGeneratedAndSaved" + this.id.ToString() + "shape" + j.ToString(), this.shapeIDs[j]);
			}
			for (int k = 0; k < this.posXw.Length; k++)
			{
				DataSaver.SetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "pxW" + k.ToString(), this.posXw[k]);
				DataSaver.SetFloat("WallpaperGeneratedAndSaved" + this.id.ToString() + "pyW" + k.ToString(), this.posYw[k]);
			}
		}
	}

	/// <summary>
	/// Reports whether the tile is unlocked: the global tile needs globalDataProgres of at least 1,
	/// a rank needs more completed levels than its id (id 2 needs 3), and a collectible needs its
	/// item collected.
	/// </summary>
	public bool canGen()
	{
		if (this.id == PixelWallMenu.limitToPassLevel.Length)
		{
			return (float)this.pixelWall.globalDataProgres >= 1f;
		}
		if (this.id >= 0)
		{
			return this.pixelWall.completedLevels > this.id;
		}
		// Turns the negative id into a colorId; for example, id -3 gives 2.
		int num = -1 - this.id;
		// Needs at least one child; if no child has the colorId, the loop leaves the last child
		// selected.
		CollectibleItem component = this.holderInCollectibleMenu.GetChild(0).GetComponent<CollectibleItem>();
		for (int i = 0; i < this.holderInCollectibleMenu.childCount; i++)
		{
			component = this.holderInCollectibleMenu.GetChild(i).GetComponent<CollectibleItem>();
			if (component.colorId == num)
			{
				break;
			}
		}
		// collected is read only after the item's own preparDraw has run; haveNew also reaches
		// this path through canGen.
		component.preparDraw();
		return component.collected;
	}

	public void preparDraw()
	{
		// Until globalDataProgres reaches 1, the global tile is hidden entirely instead of showing
		// a locked placeholder.
		if (this.id == PixelWallMenu.limitToPassLevel.Length)
		{
			if ((float)this.pixelWall.globalDataProgres >= 1f)
			{
				base.gameObject.SetActive(true);
				this.gem.gameObject.SetActive(false);
				this.newLabel.SetActive(!this.generated);
				this.questionMark.SetActive(false);
				this.img.SetActive(true);
				base.GetComponent<tk2dButton>().enabled = true;
				this.bg.color = Color.black;
				this.hat.gameObject.SetActive(false);
				// Shows the player with the first hat's sprite and no hat on top.
				this.player.spriteId = this.stats.hats.sprites[0];
				this.player.gameObject.SetActive(true);
				this.condition.gameObject.SetActive(false);
				this.nameText.text = Language.Get("GLOBALWALL_WALLPAPER");
				this.nameText.Commit();
				this.nameText.gameObject.SetActive(true);
			}
			else
			{
				base.gameObject.SetActive(false);
			}
			return;
		}
		if (this.id >= 0)
		{
			this.preparDrawPixelWall();
		}
		else
		{
			this.preparDrawCollectible();
		}
	}

	public void preparDrawCollectible()
	{
		this.player.gameObject.SetActive(false);
		this.hat.gameObject.SetActive(false);
		int num = -1 - this.id;
		CollectibleItem component = this.holderInCollectibleMenu.GetChild(0).GetComponent<CollectibleItem>();
		for (int i = 0; i < this.holderInCollectibleMenu.childCount; i++)
		{
			component = this.holderInCollectibleMenu.GetChild(i).GetComponent<CollectibleItem>();
			if (component.colorId == num)
			{
				break;
			}
		}
		component.preparDraw();
		// On the first call, gem gets 95 children by cloning gem itself and then its first child,
		// so indexes 0 to 94 used below exist; later calls find 95 or more children and skip this.
		if (this.gem.childCount < 95)
		{
			for (int j = 1; j < 96; j++)
			{
				Transform transform;
				if (j == 1)
				{
					transform = UnityEngine.Object.Instantiate(this.gem);
				}
				else
				{
					transform = UnityEngine.Object.Instantiate(this.gem.GetChild(0));
				}
				transform.parent = this.gem;
			}
		}
		this.nameText.text = Language.Get("COLLECTIBLE_" + num.ToString());
		if (component.collected)
		{
			this.bg.color = ColorManager.sets[num].oddColor;
			base.GetComponent<tk2dButton>().enabled = true;
			this.questionMark.SetActive(false);
			this.img.SetActive(true);
			this.player.gameObject.SetActive(false);
			this.gem.gameObject.SetActive(true);
			this.newLabel.SetActive(!this.generated);
			// Copies the collected item's gem at half scale: k 0 places the gem root, offset by
			// (-2, -10), or (0, -10) for colorId 8, and each later k copies child k-1.
			for (int k = 0; k < CollectibleItem.GEMLIMIT[component.colorId]; k++)
			{
				Transform transform2;
				Transform transform3;
				if (k == 0)
				{
					transform2 = this.gem;
					transform3 = component.gem.transform;
					transform2.localPosition = transform3.localPosition * 0.5f + new Vector3((float)((num != 8) ? -2 : 0), -10f, 0f);
				}
				else
				{
					transform2 = this.gem.GetChild(k - 1);
					transform3 = component.gem.transform.GetChild(k - 1);
					transform2.gameObject.SetActive(true);
					transform2.localPosition = transform3.localPosition * 0.5f;
				}
				// Recolours each piece: a fully transparent source is copied as is, white or the
				// set's odd colour becomes whitetransparent, whitetransparent or the even colour
				// becomes white, and anything else becomes black.
				if (transform3.GetComponent<tk2dSprite>().color.a == 0f)
				{
					transform2.GetComponent<tk2dSprite>().color = transform3.GetComponent<tk2dSprite>().color;
				}
				else if (transform3.GetComponent<tk2dSprite>().color == Color.white || transform3.GetComponent<tk2dSprite>().color == ColorManager.sets[num].oddColor)
				{
					transform2.GetComponent<tk2dSprite>().color = ColorManager.whitetransparent;
				}
				else if (transform3.GetComponent<tk2dSprite>().color == ColorManager.whitetransparent || transform3.GetComponent<tk2dSprite>().color == ColorManager.sets[num].evenColor)
				{
					transform2.GetComponent<tk2dSprite>().color = Color.white;
				}
				else
				{
					transform2.GetComponent<tk2dSprite>().color = Color.black;
				}
			}
			// Hides the unused children; for example, a GEMLIMIT of 40 leaves children 0 to 38
			// shown and hides 39 to 94.
			for (int l = CollectibleItem.GEMLIMIT[component.colorId]; l < 96; l++)
			{
				this.gem.GetChild(l - 1).gameObject.SetActive(false);
			}
			this.nameText.color = ColorManager.okColor;
			this.wp.color = ColorManager.okColor;
			this.wp.Commit();
			// Moves each label by the gap between its target y and its current local y, so
			// repeated calls aim at the same spot and do not stack; unlocked tiles target -84 for
			// wp and -60 for the name.
			this.wp.transform.Translate(0f, -84f - this.wp.transform.localPosition.y, 0f);
			this.nameText.transform.Translate(0f, -60f - this.nameText.transform.localPosition.y, 0f);
		}
		else
		{
			this.newLabel.SetActive(false);
			this.questionMark.SetActive(true);
			this.img.SetActive(false);
			base.GetComponent<tk2dButton>().enabled = false;
			// When the camera uses a resolution override scaled below 1, the unlock hint is hidden
			// instead of filled in.
			if (this.holder.cam.currentResolutionOverride != null && this.holder.cam.currentResolutionOverride.scale < 1f)
			{
				this.condition.gameObject.SetActive(false);
			}
			else
			{
				this.condition.text = string.Format(Language.Get("WALLPAPER_MENU_COLLECT"), Language.Get("COLLECTIBLE_" + num.ToString()));
				this.condition.Commit();
			}
			// Locked tiles turn grey, and their labels target y values 20 units higher, at -64 and
			// -40.
			this.nameText.color = new Color(0.6f, 0.6f, 0.6f);
			this.wp.color = new Color(0.6f, 0.6f, 0.6f);
			this.wp.Commit();
			this.wp.transform.Translate(0f, -64f - this.wp.transform.localPosition.y, 0f);
			this.nameText.transform.Translate(0f, -40f - this.nameText.transform.localPosition.y, 0f);
		}
		this.nameText.Commit();
	}

	public void preparDrawPixelWall()
	{
		this.gem.gameObject.SetActive(false);
		// id 9 uses the god prefix, and the rank key is one-based; for example, id 0 reads
		// WALLPAPER_RANK_NAME_1.
		this.nameText.text = ((this.id != 9) ? Language.Get("WALLPAPER_PIXEL") : Language.Get("WALLPAPER_GOD")) + " " + Language.Get("WALLPAPER_RANK_NAME_" + (this.id + 1).ToString());
		if (this.pixelWall.completedLevels > this.id)
		{
			this.newLabel.SetActive(!this.generated);
			this.questionMark.SetActive(false);
			this.img.SetActive(true);
			base.GetComponent<tk2dButton>().enabled = true;
			// A recorded colorId of -1 gives a plain light grey background; otherwise id 9 gets
			// sprite 108 in white, id 10 gets black, and other ids get the odd colour of the
			// recorded set.
			if (PixelWallMenu.colorIdWhenWallCompleted[this.id] != -1)
			{
				if (this.id == 9)
				{
					this.bg.spriteId = 108;
					this.bg.color = Color.white;
					this.bg.scale = new Vector3(0.64f, 0.65f, 1f);
				}
				else
				{
					this.bg.spriteId = 0;
					this.bg.scale = new Vector3(9f, 10f, 1f);
					if (this.id == 10)
					{
						this.bg.color = Color.black;
					}
					else
					{
						this.bg.color = ColorManager.sets[PixelWallMenu.colorIdWhenWallCompleted[this.id]].oddColor;
					}
				}
			}
			else
			{
				this.bg.spriteId = 0;
				this.bg.scale = new Vector3(9f, 10f, 1f);
				this.bg.color = new Color(0.9f, 0.9f, 0.9f);
			}
			if (PixelWallMenu.hatsIdWhenWallCompleted[this.id] != -1)
			{
				if (this.id == 10)
				{
					// Writes 0 into the shared static entry for id 10, so every later reader of
					// hatsIdWhenWallCompleted sees hat 0 there.
					PixelWallMenu.hatsIdWhenWallCompleted[this.id] = 0;
				}
				this.hat.spriteId = this.stats.hats.hats[PixelWallMenu.hatsIdWhenWallCompleted[this.id]];
				// A hat sprite id of 1 or less keeps the hat hidden while the player still shows.
				this.hat.gameObject.SetActive(this.hat.spriteId > 1);
				this.player.spriteId = this.stats.hats.sprites[PixelWallMenu.hatsIdWhenWallCompleted[this.id]];
				this.player.gameObject.SetActive(true);
			}
			else
			{
				this.hat.gameObject.SetActive(false);
				this.player.gameObject.SetActive(false);
			}
			this.nameText.color = ColorManager.okColor;
			this.wp.color = Color.black;
			this.wp.Commit();
			this.wp.transform.Translate(0f, -84f - this.wp.transform.localPosition.y, 0f);
			this.nameText.transform.Translate(0f, -60f - this.nameText.transform.localPosition.y, 0f);
		}
		else
		{
			this.newLabel.SetActive(false);
			this.questionMark.SetActive(true);
			this.img.SetActive(false);
			base.GetComponent<tk2dButton>().enabled = false;
			if (this.holder.cam.currentResolutionOverride != null && this.holder.cam.currentResolutionOverride.scale < 1f)
			{
				this.condition.gameObject.SetActive(false);
			}
			else
			{
				// The hint receives the one-based rank and that rank's entry in limitToPassLevel.
				this.condition.text = string.Format(Language.Get("WALLPAPER_MENU_FINISH_MORE"), this.id + 1, PixelWallMenu.limitToPassLevel[this.id]);
				this.condition.Commit();
			}
			this.nameText.color = new Color(0.6f, 0.6f, 0.6f);
			this.wp.color = new Color(0.6f, 0.6f, 0.6f);
			this.wp.Commit();
			this.wp.transform.Translate(0f, -64f - this.wp.transform.localPosition.y, 0f);
			this.nameText.transform.Translate(0f, -40f - this.nameText.transform.localPosition.y, 0f);
		}
		this.nameText.Commit();
	}

	public void Click()
	{
		// Clicks are ignored while the scroller disallows them.
		if (!this.holder.allowClick)
		{
			return;
		}
		// Closes the friends coin box and the burstly overlay if either is showing, before the
		// wallpaper view opens.
		if (this.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().friendCoinBox.gameObject.activeSelf)
		{
			this.stats.leaderbordsBG.GetComponent<FacebookLeaderboards>().hideFriendsCoinBox();
		}
		if (this.stats.menuManager.gameManager.burstly.tr.gameObject.activeSelf)
		{
			this.stats.menuManager.gameManager.burstly.onlyHide();
		}
		// generated is set after the generator is prepared, and it stays only in memory until save
		// runs.
		this.generator.prepareDraw(this.id, this);
		this.generated = true;
		this.stats.menuManager.initWallpapersShow();
	}

	private void Update()
	{
	}
}
