using System.Collections.Generic;
using UnityEngine;
using AssemblyCSharp;

// The falling pixel. It is a block of boxes size columns wide and up to GridManager.maxUpSize rows high,
// standing on its player line and growing up from it. playerBox[column, row]: column 0 is the main column
// (mainPos), then one to the left, one to the right, two to the left...; row 0 is on the player line.
// playerBox[0, 0] is the "Player" object that holds the hat, the shield, the aura and the guns; the other
// boxes come from pool and hang under it. Falling a line (move(0, 1)) takes what the bottom row meets:
// a shape's pixel is a crash (the shape breaks, the pixel loses a box, unless it is a destroyer), a white
// pixel makes it bigger, a coin is counted, a power-up goes to GridManager.bonusGain. A shape's pixel beside
// the pixel (or within the aura) is painted; a shape's pixel stops a move to the side.
[System.Serializable]
public class PlayerClass
{
	public const float offScreen = 1100f;
	public const int trailLength = 4;
	public const int introFrames = 120;

	public static int megapixelSize = 16;

	public GridManager manager;
	public Transform[,] playerBox;
	public LinkedListNode<GridManager.Line> playerLine;
	public LinkedListNode<GridManager.Line> firstObstacleLine;
	public Stack<Transform> pool = new Stack<Transform>();
	public Transform[] trail = new Transform[trailLength];
	public Transform[] guns;
	public Transform hat;
	public Transform destroyerBG;
	public AplhaBlick destroyerBGBlick;
	public Transform collumHighLighter;
	public tk2dSprite auraBG;
	public tk2dSprite[] auraBorder;

	public int size;
	public int mainPos;
	public int minPos;
	public int maxPos;
	public int LeftBoundary;
	public int RightBoundary;
	public int whitePixelSize;
	public int coinMagnetSize;
	public int fadeTimer;
	public bool complete;
	public bool isDestroyer;
	public float baseYpos;
	public float timeMove;

	int height;
	float animSpeed;
	bool animOff;
	float[] trailX = new float[trailLength];
	float[] trailBaseY = new float[trailLength];
	float[] trailSetY = new float[] { float.NaN, float.NaN, float.NaN, float.NaN };
	bool partsPlaced;
	Vector3 hatBase;
	float gunBaseY;

	// The offset of a column from the main column, in columns: 0, -1, 1, -2, 2...
	static int collumOffset(int c)
	{
		return c % 2 == 1 ? -((c + 1) / 2) : c / 2;
	}

	// The middle of the pixel from the main column, in units.
	float centreX()
	{
		return ((size - 1) / 2 - size / 2) * manager.stepSize / 2f;
	}

	public void changeSize(int newSize)
	{
		if (newSize < 0) newSize = 0;
		if (newSize > playerBox.GetLength(0)) newSize = playerBox.GetLength(0);
		int newHeight = newSize < GridManager.maxUpSize ? newSize : GridManager.maxUpSize;
		Transform main = playerBox[0, 0];
		bool golden = manager.stats.hats.equiped == (int)Hats.statuses.goldenPixel;
		for (int c = 0; c < playerBox.GetLength(0); c++)
		{
			for (int r = 0; r < GridManager.maxUpSize; r++)
			{
				if (c == 0 && r == 0) continue;
				Transform box = playerBox[c, r];
				if (c < newSize && r < newHeight)
				{
					if (box != null) continue;
					box = pool.Count > 0 ? pool.Pop() : (Transform)Object.Instantiate(manager.PlayerPielPrefab);
					PlayerPixel pixel = box.GetComponent<PlayerPixel>();
					if (pixel.sprite == null) pixel.init();
					pixel.sprite.spriteId = golden ? 169 : pixel.baseSpriteId;
					pixel.sprite.color = Color.white;
					box.parent = main;
					box.localPosition = new Vector3(collumOffset(c) * manager.stepSize, r * manager.stepSize, 1);
					box.gameObject.SetActive(true);
					playerBox[c, r] = box;
				}
				else if (box != null)
				{
					box.parent = null;
					box.gameObject.SetActive(false);
					pool.Push(box);
					playerBox[c, r] = null;
				}
			}
		}
		size = newSize;
		height = newHeight;
		changePos(mainPos);
		placeParts();
		manager.stats.missionManager.sendAllmissions(2, size);
	}

	public void changePos(int pos)
	{
		int left = size / 2, right = (size - 1) / 2;
		if (pos + right > RightBoundary) pos = RightBoundary - right;
		if (pos - left < LeftBoundary) pos = LeftBoundary + left;
		mainPos = pos;
		minPos = pos - left;
		maxPos = pos + right;
		Transform main = playerBox[0, 0];
		main.Translate(GridData.posX[mainPos] - main.position.x, 0, 0);
		placeHighLighter();
	}

	// The hat on the top row, the shield over the middle, the guns beside, the aura around.
	void placeParts()
	{
		float step = manager.stepSize;
		int rows = Mathf.Max(height, 1);
		if (!partsPlaced)
		{
			hatBase = hat.localPosition;
			gunBaseY = guns[0].localPosition.y;
			partsPlaced = true;
		}
		hat.localPosition = new Vector3(hatBase.x + centreX(), hatBase.y + (rows - 1) * step, hatBase.z);
		Vector3 p = destroyerBG.localPosition;
		destroyerBG.localPosition = new Vector3(centreX(), (rows - 1) * step / 2f, p.z);
		if (!manager.strikerStartAnim) changeGunSize(size);
		changeAuraSize(size);
	}

	void placeHighLighter()
	{
		Transform main = playerBox[0, 0];
		collumHighLighter.Translate(main.position.x + centreX() - collumHighLighter.position.x, 0, 0);
		Vector3 s = collumHighLighter.localScale;
		collumHighLighter.localScale = new Vector3(Mathf.Max(size, 1), s.y, s.z);
	}

	public void showCollumHighLighter()
	{
		placeHighLighter();
		collumHighLighter.gameObject.SetActive(true);
	}

	public void hideCollumHighLighter()
	{
		collumHighLighter.gameObject.SetActive(false);
	}

	public void changeGunSize(int s)
	{
		float step = manager.stepSize;
		Vector3 p = guns[0].localPosition;
		guns[0].localPosition = new Vector3(-(s / 2 + 1) * step, gunBaseY, p.z);
		p = guns[1].localPosition;
		guns[1].localPosition = new Vector3(((s - 1) / 2 + 1) * step, gunBaseY, p.z);
	}

	// The aura reaches manager.auraSize boxes out from the pixel on every side.
	public void changeAuraSize(int s)
	{
		float step = manager.stepSize;
		int rows = Mathf.Max(s < GridManager.maxUpSize ? s : GridManager.maxUpSize, 1);
		float w = Mathf.Max(s, 1) + 2 * manager.auraSize;
		float h = rows + 2 * manager.auraSize;
		Vector3 p = auraBG.transform.localPosition;
		auraBG.transform.localPosition = new Vector3(centreX(), (rows - 1) * step / 2f, p.z);
		auraBG.scale = new Vector3(w, h, 1);
		placeBorder(auraBorder[0], 0, -h * step / 2f, w, 1);
		placeBorder(auraBorder[1], 0, h * step / 2f, w, 1);
		placeBorder(auraBorder[2], w * step / 2f, 0, 1, h);
		placeBorder(auraBorder[3], -w * step / 2f, 0, 1, h);
	}

	static void placeBorder(tk2dSprite border, float x, float y, float w, float h)
	{
		Vector3 p = border.transform.localPosition;
		border.transform.localPosition = new Vector3(x, y, p.z);
		border.scale = new Vector3(w, h, 1);
	}

	// The guns fade in and out while the striker runs out.
	public void changeAlpha(float alpha)
	{
		if (alpha > 1) alpha = 1;
		if (alpha < 0) alpha = 0;
		for (int i = 0; i < guns.Length; i++)
		{
			tk2dSprite s = guns[i].GetComponent<tk2dSprite>();
			if (s == null) continue;
			Color c = s.color;
			c.a = alpha;
			s.color = c;
		}
	}

	public void updateAuraAndGuns()
	{
		bool aura = manager.auraTime > 0;
		if (auraBG.gameObject.activeSelf != aura) auraBG.gameObject.SetActive(aura);
		if (aura)
		{
			AplhaBlick blick = auraBG.GetComponent<AplhaBlick>();
			if (manager.auraTime < 1 && !blick.started) blick.startBlick();
			if (manager.auraTime < 0.75f - manager.auraPlay * 0.25f)
			{
				manager.audioPlay.playDestroyerFinishing();
				manager.auraPlay++;
			}
		}
		bool striker = manager.strikerTime > 0 || manager.strikerSoundPlayed < 4;
		for (int i = 0; i < guns.Length; i++)
		{
			if (guns[i].gameObject.activeSelf != striker) guns[i].gameObject.SetActive(striker);
		}
	}

	// dy lines down, then dx columns to the side.
	public void move(int dx, int dy)
	{
		for (int i = 0; i < dy && playerLine.Next != null; i++)
		{
			playerLine = playerLine.Next;
			for (int t = trailLength - 1; t > 0; t--) trailX[t] = trailX[t - 1];
			trailX[0] = playerBox[0, 0].position.x + centreX();
			int crashed = 0, from = minPos, to = maxPos;
			for (int c = from; c <= to && size > 0; c++) crashed += take(playerLine, c, true);
			if (crashed > 0) changeSize(size - crashed);
			paintAround();
		}
		if (dx != 0 && size > 0)
		{
			int dir = dx > 0 ? 1 : -1;
			for (int i = 0; i != dx; i += dir)
			{
				int col = dir > 0 ? maxPos + 1 : minPos - 1;
				if (col < LeftBoundary || col > RightBoundary) return;
				LinkedListNode<GridManager.Line> line = playerLine;
				for (int r = 0; r < height && line != null; r++, line = line.Previous)
				{
					if (line.Value.objects[col].isFree() < 0)
					{
						paintAround();
						return;
					}
				}
				changePos(mainPos + dir);
				line = playerLine;
				for (int r = 0; r < height && line != null && size > 0; r++, line = line.Previous) take(line, col, false);
				paintAround();
			}
		}
	}

	// What the pixel meets at column c of line; 1 when it crashed into a shape.
	int take(LinkedListNode<GridManager.Line> line, int c, bool fromAbove)
	{
		int code = line.Value.objects[c].isFree();
		if (code == 0) return 0;
		if (code < 0)
		{
			if (!fromAbove) return 0;
			manager.startColoring(line, c, true);
			return isDestroyer ? 0 : 1;
		}
		if (code == 1)
		{
			manager.clearBonus(c, line, GridData.GridDataType.bonus, Mathf.Max(1, gridObjectGenerator.whitepixelSize));
			manager.stats.takeWhitePixel(1);
			manager.BiggerText(c);
			if (size < playerBox.GetLength(0)) changeSize(size + 1);
			else whitePixelSize++;
		}
		else if (code == 10)
		{
			takeCoin(line, c, false);
			manager.CoinText(c);
		}
		else manager.bonusGain(code, c, line);
		return 0;
	}

	void takeCoin(LinkedListNode<GridManager.Line> line, int c, bool toPlayer)
	{
		manager.stats.addCoin(1, true);
		line.Value.objects[c].playCoinAnim(false, false, toPlayer ? this : null);
		manager.audioPlay.coinGained();
	}

	// Paints the shapes touching the pixel's sides; with the aura, all within auraSize boxes of it.
	void paintAround()
	{
		if (size < 1) return;
		bool aura = manager.auraTime > 0;
		int reach = aura ? manager.auraSize : 1;
		int below = aura ? manager.auraSize : 0;
		LinkedListNode<GridManager.Line> line = playerLine;
		for (int i = 0; i < below && line.Next != null; i++) line = line.Next;
		int rows = height + below + (aura ? manager.auraSize : 0);
		int from = Mathf.Max(LeftBoundary, minPos - reach), to = maxPos + reach < RightBoundary ? maxPos + reach : RightBoundary;
		for (int r = 0; r < rows && line != null; r++, line = line.Previous)
		{
			for (int c = from; c <= to; c++)
			{
				if (!aura && c >= minPos && c <= maxPos) continue;
				if (line.Value.objects[c].type == GridData.GridDataType.uncolored) manager.startColoring(line, c, false);
			}
		}
	}

	// The coins within coinMagnetSize boxes of the pixel fly to it.
	public void checkCoinMagnet()
	{
		LinkedListNode<GridManager.Line> line = playerLine;
		for (int i = 0; i < coinMagnetSize && line.Next != null; i++) line = line.Next;
		int rows = height + 2 * coinMagnetSize;
		int from = Mathf.Max(LeftBoundary, minPos - coinMagnetSize), to = maxPos + coinMagnetSize < RightBoundary ? maxPos + coinMagnetSize : RightBoundary;
		for (int r = 0; r < rows && line != null; r++, line = line.Previous)
		{
			for (int c = from; c <= to; c++)
			{
				if (line.Value.objects[c].type == GridData.GridDataType.coin) takeCoin(line, c, true);
			}
		}
	}

	// The megapixel is coming: sparks fly into the pixel while it grows.
	public void startBoosting()
	{
		Vector3 p = playerBox[0, 0].position;
		for (int i = 0; i < 40 && GridManager.crashPool.Count > 1; i++)
		{
			float angle = Random.Range(0f, Mathf.PI * 2);
			float dist = Random.Range(150f, 400f);
			Color col = ColorManager.coloredColor[Random.Range(0, 2), Random.Range(0, 2)];
			GridManager.crashPool.Pop().startBoost(p.x, p.y, p.z - 1, p.x + Mathf.Cos(angle) * dist, p.y + Mathf.Sin(angle) * dist, col, 1, Random.Range(0f, 0.3f));
		}
		resetTrail();
	}

	// The pixel flies in from below to its place (off: from its place up out of the screen) at speed units
	// a second; updateMove moves it. When it is in, the run is alive; when it is out, the grid is cleared
	// for the next run (GridManager.clearAll lets startPlay start again).
	public void startVerticalAnim(float speed, bool off)
	{
		animSpeed = speed;
		animOff = off;
		complete = false;
		timeMove = 0;
		Transform main = playerBox[0, 0];
		if (!off && main.position.y >= baseYpos) main.Translate(0, baseYpos - offScreen - main.position.y, 0);
	}

	// True while the pixel is flying in or out.
	public bool updateMove()
	{
		if (complete) return false;
		timeMove += Time.deltaTime;
		Transform main = playerBox[0, 0];
		float target = animOff ? baseYpos + offScreen : baseYpos;
		float y = main.position.y + animSpeed * Time.deltaTime;
		if (y >= target)
		{
			y = target;
			complete = true;
			if (!animOff)
			{
				manager.alive = true;
				showCollumHighLighter();
			}
		}
		main.Translate(0, y - main.position.y, 0);
		if (complete && animOff)
		{
			manager.clearAll();
			return false;
		}
		return true;
	}

	// The trail follows the pixel's last columns above its top row; it also lets go of the first shape
	// of a run from the intro monitor once the monitor is in.
	public void updateTrail()
	{
		float raise = (Mathf.Max(height, 1) - 1) * manager.stepSize;
		for (int i = 0; i < trailLength; i++)
		{
			Transform t = trail[i];
			if (t.localPosition.y != trailSetY[i]) trailBaseY[i] = t.localPosition.y;
			t.Translate(trailX[i] - t.position.x, trailBaseY[i] + raise - t.localPosition.y, 0);
			trailSetY[i] = t.localPosition.y;
			tk2dSprite s = t.GetComponent<tk2dSprite>();
			s.scale = new Vector3(Mathf.Max(size, 1), s.scale.y, s.scale.z);
		}
		updateIntro();
	}

	public void resetTrail()
	{
		float x = playerBox[0, 0].position.x + centreX();
		for (int i = 0; i < trailLength; i++) trailX[i] = x;
		updateTrail();
	}

	void updateIntro()
	{
		if (firstObstacleLine == null) return;
		fadeTimer++;
		TransformXMove monitor = manager.introMonitor;
		bool sliding = monitor.gameObject.activeSelf && monitor.moveIn && !monitor.moveOut;
		if (sliding && fadeTimer < introFrames && firstObstacleLine.List != null && firstObstacleLine.Previous != null) return;
		int id = firstObstacleLine.Value.id;
		for (LinkedListNode<GridManager.Line> line = firstObstacleLine; line != null && line.Value.id == id; line = line.Next)
		{
			manager.unparent(line.Value, manager.inLine - 1);
			for (int i = 1; i < manager.inLine; i++)
			{
				Transform s = line.Value.objects[i].sprite;
				if (s != null) s.position = new Vector3(GridData.posX[i], line.Value.yPos, s.position.z);
			}
		}
		firstObstacleLine = null;
	}
}
