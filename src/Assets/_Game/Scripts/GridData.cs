/*
 * Keeps the state of one grid cell and the pooled Unity transforms that draw it. Set changes the
 * cell's type and either pulls a sprite from the static pools or recolours the one it already
 * holds. Clear and ClearHover push every held sprite back to its pool. update starts the hover
 * animation once Time.time reaches ColorTime, and it may also start an extra animation sprite that
 * translateOut returns when the clip ends. playCoinAnim and collectibleParticles draw crash
 * particles from GridManager.crashPool around the cell sprite.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class GridData
	{
		public const int idBase = 1000;
		public static float[] posX;
		
		/// <summary>
		/// Shared stack of BoxScript transforms used for cell sprites and hovers. Set and update
		/// pop from it, and Clear and ClearHover push back. Stack.Pop throws on an empty stack, so
		/// the pool must hold enough entries.
		/// </summary>
		public static Stack<Transform> pool = new Stack<Transform>();
		/// <summary>
		/// Coin and gem sprites. Clear pushes a sprite here, instead of onto pool, when it has no
		/// BoxScript.
		/// </summary>
		public static Stack<spriteMoveControl> coinPool = new Stack<spriteMoveControl> ();
		public static int whitePixelSprite = 23;
		/// <summary>
		/// Crash particles spawned when a cell turns colored. The loop also stops early if
		/// crashPool runs low.
		/// </summary>
		public static int crashCountAfterColor = 4;
		public static int coinParticles = 15;
		public static int megagemParticles = 25;
		/// <summary>
		/// Compared with Random.Range(0,10), which yields 0 to 9. With the value 10, every cell of
		/// width 2 or more also gets an animation sprite while animPool has one.
		/// </summary>
		public static int animationProbability = 10;
		/// <summary>
		/// Static, so it switches the colored palette for every cell at once.
		/// </summary>
		public static bool goldenColor = false;
		public enum GridDataType
		{
			free,
			uncolored,
			colored,
			waitToColor,
			bonus,
			coin,
			bomb,
			megaPixel,
			destroyer,
			striker,
			gem,
			aura,
			slowDown,
			coinMagnet
		}
		public GridDataType type;
		/// <summary>
		/// int.MinValue marks a cell with no id. Clear restores it.
		/// </summary>
		public int id = int.MinValue;
		public Transform  sprite;
		/// <summary>
		/// Cached BoxScript of sprite. The colored case reads it without refreshing it, so an
		/// earlier Set must have cached it.
		/// </summary>
		private BoxScript spriteBox;
		public float ColorTime;
		public int maxHeight;
		public int maxWidth;
		/// <summary>
		/// odd and lineOdd form a checker parity. When they are equal, uncolored and golden cells
		/// take the first colour.
		/// </summary>
		public bool odd;
		public bool lineOdd;
		public bool animating;
		public bool collectible;
		public void ClearHover()
		{
			if(hover != null)
			{
				hoverBox.clear ();
				hover.gameObject.SetActive(false);
				pool.Push(hover);
				hover = null;
			}
		}
		/// <summary>
		/// ClearHover runs first. The cell sprite goes back to pool if it has a BoxScript and to
		/// coinPool otherwise. The final Set finds sprite null, so it only resets type and id.
		/// </summary>
		public void Clear()
		{
			ClearHover ();
			maxWidth = 0;
			maxHeight = 0;
			animating = false;
			collectible = false;
			if(sprite != null)
			{
				BoxScript box = sprite.GetComponent<BoxScript>();
				if(box != null)
				{
					box.clear();
					sprite.gameObject.SetActive(false);  
					pool.Push(sprite);
				}
				else
				{
					// Scale is reset so the next coin popped from coinPool starts at unit scale.
					sprite.GetComponent<tk2dAnimatedSprite>().scale = Vector3.one;
					sprite.gameObject.SetActive(false);
					coinPool.Push(sprite.GetComponent<spriteMoveControl>());
				}
				sprite = null;
			}
			if(animationSprite != null)
			{
				// Unhooked so translateOut cannot fire for a sprite that is back in animPool.
				aSprite.animationCompleteDelegate = null;
				animationSprite.gameObject.SetActive(false);
				GridManager.animPool.Push(animationSprite);
				animationSprite = null;
			}
			spriteBox = null;
			Set (GridDataType.free, int.MinValue, true);
		}
		public void Set(GridDataType t, int ident,bool genSprite = true)
		{
			type = t;
			
			id = ident;
			// Only the listed special types may pull a new sprite. The other types (free,
			// uncolored, colored, bonus, waitToColor) need an existing sprite, and without one
			// only type and id change.
			if(sprite == null && t!= GridDataType.coin && t!= GridDataType.bomb && t!= GridDataType.megaPixel && t!=GridDataType.striker && t!=GridDataType.destroyer && t!=GridDataType.aura && t!=GridDataType.gem && t!=GridDataType.coinMagnet && t!=GridDataType.slowDown)
				return;
			switch (t) {
			// Each box-sprite case reuses the held sprite or pops one from pool, then sets its
			// spriteId and starts the blick effect. genSprite false changes only type and id.
			case GridDataType.coinMagnet:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 182;
					spriteBox.startColorBlick (false);
				}

				break;
			case GridDataType.slowDown:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 181;
					spriteBox.startColorBlick (false);
				}
				
				break;
			case GridDataType.destroyer:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 130;
					spriteBox.startColorBlick (false);
				}
				
				break;
			case GridDataType.bomb:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 122;
					spriteBox.startColorBlick (false);
				}
				break;
			case GridDataType.gem:
				if(genSprite)
				{
					if(sprite == null)
					{
						// An empty coinPool logs an error and leaves the cell typed gem with no
						// sprite.
						if(coinPool.Count == 0)
						{
							Debug.LogError("NO COIN SPRITE");
							return;
						}
						sprite = coinPool.Pop().cachedTransform;
					}
					sprite.gameObject.SetActive (true);
					sprite.GetComponent<tk2dAnimatedSprite>().Play("Gem");
				}
				break;
			case GridDataType.aura:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 153;
					spriteBox.startColorBlick (false);
				}
				
				break;
			case GridDataType.striker:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 150;
					spriteBox.startColorBlick (false);
				}
				
				break;
			case GridDataType.megaPixel:
				if(genSprite)
				{
					if(sprite == null)
					{
						sprite = pool.Pop();
						spriteBox = sprite.GetComponent<BoxScript>();
					}
					sprite.gameObject.SetActive (true);
					spriteBox.sprite.spriteId = 132;
					spriteBox.startColorBlick (false);
				}
				
				break;
			case GridDataType.uncolored:
				spriteBox = sprite.GetComponent<BoxScript>();

					// Equal parity gives Color.black. Mixed parity gives ColorManager.black.
					if((odd && lineOdd) || (!odd && !lineOdd))
					{
						spriteBox.sprite.color = Color.black;
					}
					else
					{
						spriteBox.sprite.color = ColorManager.black;
					}
			break;
			case GridDataType.colored:
				// Two random 0/1 indices pick one of four colours. For example, probability 1 and
				// oddValueFlag 0 select coloredColor[1,0] and pass crash colour index 1*2+0 = 2.
				int oddValueFlag = UnityEngine.Random.Range(0,2);
				int probability = UnityEngine.Random.Range(0,2);
					if(goldenColor)
					{
						// The golden palette ignores the random indices and follows parity
						// instead.
						spriteBox.sprite.color = ColorManager.GoldColor[(odd && lineOdd)||(!odd && !lineOdd) ?  0 : 1];
					}
					else
					{
						spriteBox.sprite.color = ColorManager.coloredColor[probability ,oddValueFlag];
					}
				// The Count>1 check always leaves at least one crash in the pool.
				for(int i = 0; (i < crashCountAfterColor) && (GridManager.crashPool.Count>1); i ++)
				{
					CrashScript crash = GridManager.crashPool.Pop();
					// The integer overload gives an x jitter of -4 to 4.
					crash.startCrash(sprite.position.x+UnityEngine.Random.Range(-4,5),sprite.position.y+10f,sprite.position.z+0.1f,false,0f,false,0.4f,(probability*2+oddValueFlag));
				}
				break;
			case GridDataType.bonus:
				spriteBox = sprite.GetComponent<BoxScript>();
				spriteBox.sprite.spriteId = whitePixelSprite;
				spriteBox.sprite.color = Color.white;
				break;
			case GridDataType.waitToColor:
				// Clearing animating lets update start a new hover once ColorTime is reached.
				animating= false;
				break;
				
			case GridDataType.coin:
				if(sprite == null)
				{
					if(coinPool.Count == 0)
					{
						Debug.LogError("NO COIN SPRITE");
						return;
					}
					sprite = coinPool.Pop().cachedTransform;
				}
				sprite.gameObject.SetActive(true);
				sprite.GetComponent<tk2dAnimatedSprite>().Play("Coins");
				break;
			default:
				// Covers free. It is reached only when a sprite is held, because of the guard
				// above.
				if(odd)	
				{
					sprite.GetComponent<tk2dSprite>().color = ColorManager.oddColor;
				}else{
					sprite.GetComponent<tk2dSprite>().color = ColorManager.evenColor;
				}
				
				break;
			}
		}
		/// <summary>
		/// Returns a code rather than a bool. It is 0 for free and colored, 1 for bonus, 10 for
		/// coin, 100 to 107 for specials, and -1 for uncolored and waitToColor.
		/// </summary>
		public int isFree()
		{
			switch (type) {
			case GridDataType.free:
			case GridDataType.colored:
				return 0;
			case GridDataType.bonus:
				return 1;
			case GridDataType.coin:
				return 10;
			case GridDataType.bomb:
				return 100;
			case GridDataType.megaPixel:
				return 101;
			case GridDataType.destroyer:
				return 102;
			case GridDataType.striker:
				return 103;
			case GridDataType.gem:
				return 104;
			case GridDataType.aura:
				return 105;
			case GridDataType.slowDown:
				return 106;
			case GridDataType.coinMagnet:
				return 107;
			default:
				return -1;
			}
		}
		public void playCoinAnim(bool megaCoin = false,bool tenCoins=false,PlayerClass player = null)
		{
			if(sprite!= null)
			{
				// Spawns 25 particles for a mega coin and 15 otherwise, limited by crashPool.
				for(int i = 0; (i < (megaCoin ? megagemParticles : coinParticles)) && (GridManager.crashPool.Count>1); i ++)
				{
					CrashScript crash = GridManager.crashPool.Pop();
					crash.startCrash(sprite.position.x,sprite.position.y,sprite.position.z+0.1f,true,UnityEngine.Random.Range(1,5)/100f,false,megaCoin?0.6f:0.4f,megaCoin?1:-1);
				}
				if(!megaCoin)
				{
					// The sprite is handed to its spriteMoveControl with clearCoin as the
					// callback. The reference is dropped so the later Set and Clear do not touch
					// it.
					sprite.GetComponent<spriteMoveControl>().startMove((sprite.GetComponent<spriteMoveControl>() as spriteMoveControl).clearCoin,float.MaxValue,player);
					sprite = null;
				}
				else
				{
					// A mega coin keeps its own sprite and type, and launches 5 or 10 extra coins
					// from coinPool. The second startMove argument grows with i, for example 0,
					// 0.03 … 0.27 for ten coins.
					for(int i = 0; (i < (tenCoins? 10 : 5)) && (coinPool.Count>0); i++)
					{
						spriteMoveControl box = coinPool.Pop();
						Transform coin2 = box.cachedTransform;
						coin2.position = sprite.position;
						coin2.gameObject.SetActive(true);
						coin2.GetComponent<tk2dAnimatedSprite>().Play("Coins");
						box.startMove(box.clearCoin,i * (tenCoins? 0.03f: 0.05f),player);
					}
				}
				
			}
			if(!megaCoin)
			{
				
				// sprite is null here, so Set returns early, leaving type free and id unchanged.
				Set (GridDataType.free, id, true);
			}
		}
		public void collectibleParticles()
		{
			if(sprite != null)
			{
				for(int i = 0; (i < megagemParticles) && (GridManager.crashPool.Count>1); i ++)
				{
					CrashScript crash = GridManager.crashPool.Pop();
					crash.startCrash(sprite.position.x,sprite.position.y,sprite.position.z+0.1f,true,0f,false,0.8f,2);
				}
			}	
		}
		/// <summary>
		/// The animating flag stops a repeat run until Set(waitToColor) or Clear resets it. It
		/// needs a non-null sprite for positioning.
		/// </summary>
		public void update()
		{
			if (Time.time >= ColorTime)
			{
				if (animating)
				{
					return;
				}
				if(hover == null)
				{
					hover = pool.Pop();
				}
				hover.gameObject.SetActive(true);
				hover.position = sprite.position;
				hoverBox = hover.GetComponent<BoxScript>();
				hoverBox.sprite.spriteId = 27;
				hoverBox.startAnimate(GridManager.ColorDelay,this);
				animating = true;
				if(animationSprite == null && GridManager.animPool.Count > 0)
				{
					// Narrow cells (maxWidth below 2) always take an animation sprite. Wider ones
					// take one only by chance.
					if(maxWidth<2 || animationProbability>UnityEngine.Random.Range(0,10))
					{
						animationSprite = GridManager.animPool.Pop();
					}
				}
				if(animationSprite == null)
				{
					if(collectible)
					{
						sprite.GetComponent<BoxScript>().colorAnim = false;
						this.collectibleParticles();
					}
					// Without an animation sprite, a collectible cell still stops colorAnim and
					// emits particles.
					return;
				}
				animationSprite.gameObject.SetActive(true);
				aSprite = animationSprite.GetComponent<tk2dAnimatedSprite>();
				if(collectible)
				{
					// Clip 1 is used for collectible cells and clip 0 for the others.
					aSprite.clipId = 1;
					sprite.GetComponent<BoxScript>().colorAnim = false;
					this.collectibleParticles();
				}
				else
				{
					aSprite.clipId = 0;
				}
				animationSprite.position = sprite.position;
				// The animation is offset by -2 on z from the cell sprite.
				animationSprite.Translate(0,0,-2);
				aSprite.animationCompleteDelegate = translateOut;
				aSprite.Play ();
			}
		}
		
		
		/// <summary>
		/// Cached animated sprite of animationSprite. Clear and translateOut use it to unhook the
		/// completion delegate.
		/// </summary>
		tk2dAnimatedSprite aSprite;
		public Transform hover;
		public BoxScript hoverBox;
		public Transform animationSprite;
		/// <summary>
		/// Runs as the completion delegate and ignores its arguments. It returns animationSprite to
		/// animPool only if one is still held.
		/// </summary>
		public void translateOut(tk2dAnimatedSprite sprite,int clipId)
		{
			
			if(animationSprite != null)
			{
				aSprite.animationCompleteDelegate = null;
				animationSprite.gameObject.SetActive(false);
				GridManager.animPool.Push(animationSprite);
				animationSprite = null;
			}
		}
	}
}
