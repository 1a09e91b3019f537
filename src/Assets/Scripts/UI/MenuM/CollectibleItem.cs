/*
 * Runs one collectible jewel card in a menu. It builds a pixel-art gem out of cloned sprites,
 * shows how many of its pieces have been gathered, and lets the player claim a coin reward once
 * all pieces are in. The claimed flag is saved through DataSaver. The static shuffled `indexes`
 * table is filled once in `Awake` and shared by all cards. `init` lays out the card and calls the
 * matching `genGemN` to fill `gems`. `preparDraw` then recolours everything from
 * `ColorManager.sets[colorId]` and the claimed state. `collect` and `resetSave` flip the saved
 * flag and update the visuals to match.
 */
using System.Text;
using AssemblyCSharp;
using UnityEngine;

public class CollectibleItem : MonoBehaviour
{
    /// <summary>
    /// Persistence key prefix; the card's `colorId` is appended, so card 3 reads and writes
    /// "CollectibleCollectedJewel3" with 1 for claimed and 0 for not.
    /// </summary>
    public const string saverKey = "CollectibleCollectedJewel";

    /// <summary>
    /// Index into both `ColorManager.sets` and `GEMLIMIT`; the `switch` in `init` gives shapes to
    /// ids 0 to 8.
    /// </summary>
    public int colorId;
    public tk2dSprite collum;
    public tk2dSprite BG;
    public tk2dTextMesh nameText;
    public tk2dTextMesh reward;
    public tk2dSprite gem;
    public tk2dTextMesh complete;
    public CollectibleMenu collectibleMenu;
    /// <summary>
    /// One sprite per gem piece, sized to `GEMLIMIT[colorId]` by the `genGemN` methods. A slot's
    /// index parity decides its colour in `preparDraw`, so slot order matters, not just which
    /// sprites are present.
    /// </summary>
    tk2dSprite[] gems;
    /// <summary>
    /// Local position of the root gem after `init` has shifted it; `preparDraw` puts the gem back
    /// here after reparenting it.
    /// </summary>
    public Vector3 localPos;
    public GameObject padLock;
    /// <summary>
    /// The gem's own colour with alpha 0.3137255 (80 of 255). `preparDraw` paints it on pieces not
    /// yet collected.
    /// </summary>
    public Color col;
    public StatsManager stats;
    public GameObject questionMark;
    public GameObject collectButton;
    /// <summary>
    /// Mirrors the saved flag for this card; `collect` sets it and `resetSave` clears it.
    /// </summary>
    public bool collected;
    public GameObject hover;
    /// <summary>
    /// Local x of the reward icon (first child of `reward`) after `init` centred it. `preparDraw`
    /// measures against it so repeated redraws do not drift the icon.
    /// </summary>
    float rewardPosX;
    bool started;
    /// <summary>
    /// Number of gem pieces per `colorId`. Each `genGemN` creates exactly this many; for example
    /// `genGem8` builds rows of 9, 11, 13, 11, 9, 7, 5, 3 and 1, which sum to 69. No entry exceeds
    /// 96, the size of `indexes`.
    /// </summary>
    public static int[] GEMLIMIT = new int[] { 74, 76, 96, 74, 84, 83, 84, 70, 69 };
    /// <summary>
    /// Shared shuffled order of 0..95, built by the first card to wake. `preparDraw` walks it to
    /// choose which pieces light up first.
    /// </summary>
    public static int[] indexes = null;
    /// <summary>
    /// Only the first card to run this builds `indexes`; later cards see a non-null array and reuse
    /// it.
    /// </summary>
    void Awake()
    {
        if (indexes == null)
        {
            indexes = new int[96];
            for (var i = 0; i < 96; i++)
            {
                indexes[i] = i;
            }
            // The seed is read back from storage, or picked from 1 to 499 if none is stored, then
            // written again. Every session therefore replays the same shuffle, so the same pieces
            // stay lit. This also reseeds Unity's global `Random` generator.
            var randomNum = DataSaver.GetInt("randomNum", Random.Range(1, 500));
            DataSaver.SetInt("randomNum", randomNum);
            Random.seed = randomNum;
            // Swaps each position with a random position in 0..95. The result is still a
            // permutation, so each value 0..95 appears exactly once.
            for (var i = 0; i < 96; i++)
            {
                var tmp = indexes[i];
                var rnd = Random.Range(0, 96);
                indexes[i] = indexes[rnd];
                indexes[rnd] = tmp;
            }
        }
    }
    /// <summary>
    /// Clears the saved claimed flag. If the card was showing as claimed, it also restores the
    /// unclaimed look that `preparDraw` had replaced: the reward text, the white name, the progress
    /// counter and the background.
    /// </summary>
    public void resetSave()
    {
        DataSaver.SetInt(saverKey + colorId, 0);
        if (collected)
        {
            collected = false;
            var val = ColorManager.sets[colorId].reward.ToString();
            // Builds the localized "REWARD" word, a space, then each digit of the reward prefixed
            // with '#'. A reward of 250 gives "REWARD #2#5#0". The capacity is only a starting
            // size; StringBuilder grows past it if needed.
            var sb = new StringBuilder(Language.Get("REWARD"), Language.Get("REWARD").Length + 5 + 1 + 3);
            sb.Append(" ");
            for (var i = 0; i < val.Length; i++)
            {
                sb.Append("#");
                sb.Append(val[i]);
            }
            reward.text = sb.ToString();
            reward.color = Color.white;
            reward.Commit();
            // Moves the reward icon right by half the text width, rounded up, so it sits after the
            // text. This is a relative move applied on top of the icon's current position.
            reward.transform.GetChild(0).Translate(Mathf.Ceil(reward.myLineWidth / 2f), 0, 0);
            reward.transform.GetChild(0).gameObject.SetActive(true);
            nameText.text = "COLLECTIBLE_" + colorId;
            nameText.color = Color.white;
            nameText.Commit();
            complete.gameObject.SetActive(true);
            BG.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Returns at once if already claimed, so rewards cannot be paid twice. Otherwise it saves the
    /// flag, redraws through `preparDraw`, and pays out only when called while the collectible menu
    /// is active. `init` calls it for a saved flag, and when that happens with another menu active
    /// it restores the claimed look without paying.
    /// </summary>
    public void collect()
    {
        if (collected)
        {
            return;
        }
        DataSaver.SetInt(saverKey + colorId, 1);
        collected = true;
        // Moves the reward text by minus its current local x, bringing it back to the parent's x
        // origin for the centred "COMPLETE" label.
        reward.transform.Translate(-reward.transform.localPosition.x, 0, 0);
        preparDraw();
        if (stats.menuManager.activeMenu == MenuManager.menus.collectible)
        {
            stats.audioPlay.playCollectible();
            // Coins paid are the colour set's reward times the current multiplier; for example,
            // reward 200 with multiplier 2 gives 400.
            stats.addCoin(ColorManager.sets[colorId].reward * stats.gainCoinMultiplier);
            // Pops up to 75 effects from the shared pool but always leaves at least one in it.
            // Each starts at the collect button, 0.75 nearer on z, with a random float from 0 to
            // 0.245 and a random int from 0 to 3.
            for (var i = 0; i < 75 && GridManager.crashPool.Count > 1; i++)
            {
                var crash = GridManager.crashPool.Pop();
                var pos = collectButton.transform.position;
                crash.startCrash(pos.x, pos.y, pos.z - .75f, false, Random.Range(0, 50) / 200f, false, 1, Random.Range(0, 4));
            }
            stats.startSaceCorutine();
        }
    }
    /// <summary>
    /// Lays out a diamond with rows of 9, 11, 13, 11, 9, 7, 5, 3 and 1 at a 10-unit pitch, with row
    /// starts stepping one cell left then right. Every piece is a child of the root `gem`, and
    /// slots are filled strictly in order. Because the rows have odd lengths and shifting starts,
    /// `preparDraw` adds the row number to the slot parity for this shape only.
    /// </summary>
    public void genGem8()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(-10, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 9; x++)
        {
            tk2dSprite newGem;
            if (y == 0 && x == 0)
            {
                newGem = gem;
            }
            else
            {
                // Cloning the previous slot is possible here because slots in this row are filled
                // in order, so `gems[count]` is already set.
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 11; x++)
        {
            // Clones slot 1, a leaf clone from row 0, rather than the root `gem`. Cloning the root
            // once it has children would copy them as well.
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 13; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 11; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 9; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 7; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 5; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 20, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 3; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 30, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 1; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 40, -10 * y, 0);
            gems[++count] = newGem;
        }
    }
    /// <summary>
    /// Builds a 70-piece rounded shape: rows of 6, 10, 12, 12, 10, 8, 6, 4 and 2, shifted 10 right
    /// first. Rows 1 and 2 store each pair of neighbours in swapped slots so that slot parity
    /// alternates like a checkerboard across rows.
    /// </summary>
    public void genGem7()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(10, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 6; x++)
        {
            tk2dSprite newGem;
            if (y == 0 && x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 10; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            // Even x goes to the slot after `count` and odd x to the slot before it. With x=0 and
            // `count` becoming 6, the piece lands in slot 7; x=1 then fills slot 6. Mid-row,
            // `gems[count]` may still be empty, which is why these rows clone slot 1.
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y = 2;
        for (; y < 4; y++)
        {
            for (var x = 0; x < 12; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 30, -10 * y, 0);
                if (y == 2)
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
                else
                {
                    gems[++count] = newGem;
                }
            }
        }
        for (var x = 0; x < 10; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 4; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 2; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x + 20, -10 * y, 0);
            gems[++count] = newGem;
        }
    }
    /// <summary>
    /// Builds an 84-piece shape: rows of 4 and 6, eight rows of 8, then 6 and 4, with the root
    /// moved 20 right and 10 up. Odd body rows and the last two rows swap neighbouring slots so
    /// each piece's parity follows its grid cell.
    /// </summary>
    public void genGem6()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(20, 10, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 4; x++)
        {
            tk2dSprite newGem;
            if (x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y = 2;
        for (; y < 10; y++)
        {
            for (var x = 0; x < 8; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 20, -10 * y, 0);
                if (y % 2 == 0)
                {
                    gems[++count] = newGem;
                }
                else
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
            }
        }
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 4; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
    }
    /// <summary>
    /// Builds an 83-piece shape: rows of 5 and 9, five rows of 11, then 9 and 5. Because the rows
    /// are odd in length, a swapped row spills one slot past its end, and the next row fills that
    /// gap, so the swap direction flips between rows.
    /// </summary>
    public void genGem5()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(10, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 5; x++)
        {
            tk2dSprite newGem;
            if (y == 0 && x == 0)
            {
                newGem = gem;
            }
            else
            {
                // Slot 1 holds the root `gem` at this point (x=0 was stored at 0+1), so it is
                // cloned only once, before it has children. Later pieces clone slot 0, the leaf
                // made at x=1.
                if (x == 1)
                {
                    newGem = Instantiate<tk2dSprite>(gems[1]);
                }
                else
                {
                    newGem = Instantiate<tk2dSprite>(gems[0]);
                }
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            // Row 0 fills slots 1, 0, 3, 2, 5 and leaves slot 4 empty. Row 1's first piece (x=0,
            // `count` 5, minus 1) takes slot 4.
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 9; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[0]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            // The flipped test sends even x backward. Row 1 fills 4, 7, 6, 9, 8, 11, 10, 13, 12,
            // so slots 0..13 are complete before the sequential rows that clone `gems[count]`.
            gems[++count + (x % 2 == 1 ? 1 : -1)] = newGem;
        }
        y = 2;
        for (; y < 7; y++)
        {
            for (var x = 0; x < 11; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 30, -10 * y, 0);
                gems[++count] = newGem;
            }
        }
        for (var x = 0; x < 9; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[0]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 5; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[0]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count + (x % 2 == 1 ? 1 : -1)] = newGem;
        }
    }
    /// <summary>
    /// Builds an 84-piece block: a top row of 6, nine rows of 8, and a bottom row of 6. Even body
    /// rows swap neighbouring slots so parity alternates between rows.
    /// </summary>
    public void genGem4()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(10, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 6; x++)
        {
            tk2dSprite newGem;
            if (x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y = 1;
        for (; y < 10; y++)
        {
            for (var x = 0; x < 8; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 10, -10 * y, 0);
                if (y % 2 == 0)
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
                else
                {
                    gems[++count] = newGem;
                }
            }
        }
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count] = newGem;
        }
    }
    /// <summary>
    /// Builds a 74-piece shape: a widening top of 2, 4, 6 and 8, four rows of 10, then 8 and 6,
    /// with the root moved 30 right. The sequential rows clone the previous slot; the swapped rows
    /// clone slot 1.
    /// </summary>
    public void genGem3()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(30, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 2; x++)
        {
            tk2dSprite newGem;
            if (y == 0 && x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 4; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 30, -10 * y, 0);
            gems[++count] = newGem;
        }
        y = 4;
        for (; y < 8; y++)
        {
            for (var x = 0; x < 10; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 40, -10 * y, 0);
                if (y % 2 == 0)
                {
                    gems[++count] = newGem;
                }
                else
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
            }
        }
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 30, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
    }
    /// <summary>
    /// Builds a 96-piece block: a top row of 8, eight rows of 10, and a bottom row of 8, with the
    /// root left in place. This shape alone uses every entry of `indexes`.
    /// </summary>
    public void genGem2()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        var count = -1;
        var y = 0;
        for (var x = 0; x < 8; x++)
        {
            tk2dSprite newGem;
            if (x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y = 1;
        for (; y < 9; y++)
        {
            for (var x = 0; x < 10; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 10, -10 * y, 0);
                if (y % 2 == 0)
                {
                    // Swapping keeps colours staggered. In row 2 the piece at column -1 takes slot
                    // 19 (odd) while row 1's column -1 holds slot 8 (even), so vertically adjacent
                    // pieces differ in parity.
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
                else
                {
                    gems[++count] = newGem;
                }
            }
        }
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
    }
    /// <summary>
    /// Builds a 76-piece shape: a widening top of 4, 6 and 8, four rows of 10, then a narrowing
    /// bottom of 8, 6 and 4, with the root moved 20 right. Even body rows and the bottom rows use
    /// swapped slots.
    /// </summary>
    public void genGem1()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(20, 0, 0);
        var count = -1;
        var y = 0;
        for (var x = 0; x < 4; x++)
        {
            tk2dSprite newGem;
            if (y == 0 && x == 0)
            {
                newGem = gem;
            }
            else
            {
                newGem = Instantiate<tk2dSprite>(gems[count]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x, -10 * y, 0);
            }
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count] = newGem;
        }
        y++;
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[count]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count] = newGem;
        }
        y = 3;
        for (; y < 7; y++)
        {
            for (var x = 0; x < 10; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 30, -10 * y, 0);
                if (y % 2 == 0)
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
                else
                {
                    gems[++count] = newGem;
                }
            }
        }
        for (var x = 0; x < 8; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 20, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 6; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x - 10, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
        y++;
        for (var x = 0; x < 4; x++)
        {
            var newGem = Instantiate<tk2dSprite>(gems[1]);
            newGem.transform.parent = gem.transform;
            newGem.transform.localPosition = Vector3.zero;
            newGem.transform.Translate(10 * x, -10 * y, 0);
            gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
        }
    }
    /// <summary>
    /// Builds a 74-piece shape: two rows of 4, two of 6, six of 8, then one of 6, with the root
    /// moved 20 right and 10 up. Rows 1, 2, every odd row from 5 to 9, and row 10 store neighbours
    /// in swapped slots.
    /// </summary>
    public void genGem0()
    {
        gems = new tk2dSprite[GEMLIMIT[colorId]];
        gem.transform.Translate(20, 10, 0);
        var count = -1;
        for (var y = 0; y < 2; y++)
        {
            for (var x = 0; x < 4; x++)
            {
                tk2dSprite newGem;
                if (y == 0 && x == 0)
                {
                    newGem = gem;
                }
                else
                {
                    if (y == 0)
                    {
                        newGem = Instantiate<tk2dSprite>(gems[count]);
                    }
                    else
                    {
                        newGem = Instantiate<tk2dSprite>(gems[1]);
                    }
                    newGem.transform.parent = gem.transform;
                    newGem.transform.localPosition = Vector3.zero;
                    newGem.transform.Translate(10 * x, -10 * y, 0);
                }
                if (y == 0)
                {
                    gems[++count] = newGem;
                }
                else
                {
                    // Row 0 was filled in order, so slot 1 already exists to be cloned. Its x=0
                    // piece lands in slot 5 and x=1 in slot 4.
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
            }
        }
        for (var y = 2; y < 4; y++)
        {
            for (var x = 0; x < 6; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 10, -10 * y, 0);
                if (y == 2)
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
                else
                {
                    gems[++count] = newGem;
                }
            }
        }
        for (var y = 4; y < 10; y++)
        {
            for (var x = 0; x < 8; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 20, -10 * y, 0);
                if (y % 2 == 0)
                {
                    gems[++count] = newGem;
                }
                else
                {
                    gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
                }
            }
        }
        for (var y = 10; y < 11; y++)
        {
            for (var x = 0; x < 6; x++)
            {
                var newGem = Instantiate<tk2dSprite>(gems[1]);
                newGem.transform.parent = gem.transform;
                newGem.transform.localPosition = Vector3.zero;
                newGem.transform.Translate(10 * x - 10, -10 * y, 0);
                gems[++count + (x % 2 == 0 ? 1 : -1)] = newGem;
            }
        }
    }
    /// <summary>
    /// Expects to run once per card. Every move here is relative, and the gem and column sprites
    /// are instantiated anew, so a second call would shift and duplicate them.
    /// </summary>
    public void init()
    {
        // When the camera uses a resolution override scaled below 1, the counter and reward text
        // are reset to unit scale and the counter is nudged 6 left.
        if (stats.menuManager.gameManager.cam.currentResolutionOverride != null && stats.menuManager.gameManager.cam.currentResolutionOverride.scale < 1)
        {
            complete.scale = Vector3.one;
            complete.Commit();
            complete.transform.Translate(-6, 0, 0);
            reward.scale = Vector3.one;
            reward.Commit();
        }
        // Odd ids form the second column of cards. Their background group is moved so it ends at
        // local x 310 or 320, depending on whether the card's parent sits at x 10.
        if (colorId % 2 == 1)
        {
            if (transform.parent.localPosition.x == 10)
            {
                BG.transform.parent.Translate(310 - transform.parent.localPosition.x, 0, 0);
            }
            else
            {
                BG.transform.parent.Translate(320 - transform.parent.localPosition.x, 0, 0);
            }
        }
        // A parent at local x 10 swaps which of the set's two colours goes to the background and
        // which to the stripes. `preparDraw` uses the same test.
        if (transform.parent.localPosition.x == 10)
        {
            BG.color = ColorManager.sets[colorId].evenColor;
            collum.color = ColorManager.sets[colorId].oddColor;
        }
        else
        {
            BG.color = ColorManager.sets[colorId].oddColor;
            collum.color = ColorManager.sets[colorId].evenColor;
        }
        // Two cards per row at 270 units apart: id 5 gives 5/2 = 2, so the group moves down 540.
        BG.transform.parent.Translate(0, -270 * (colorId / 2), 0);
        // Adds 11 copies of the stripe sprite, 20 units apart, giving 12 stripes in all.
        for (var i = 1; i < 12; i++)
        {
            var newObj = Instantiate(collum.transform);
            newObj.parent = collum.transform.parent;
            newObj.localPosition = collum.transform.localPosition;
            newObj.Translate(20 * i, 0, 0);
        }
        switch (colorId)
        {
            case 0:
                genGem0();
                break;
            case 1:
                genGem1();
                break;
            case 2:
                genGem2();
                break;
            case 3:
                genGem3();
                break;
            case 4:
                genGem4();
                break;
            case 5:
                genGem5();
                // Shapes 5 and 8 also nudge the collect button 5 units left.
                collectButton.transform.Translate(-5, 0, 0);
                break;
            case 6:
                genGem6();
                break;
            case 7:
                genGem7();
                break;
            case 8:
                genGem8();
                collectButton.transform.Translate(-5, 0, 0);
                break;
            default:
                genGem0();
                break;
        }
        // Taken after `genGemN` so the faded colour and the saved position reflect the shape's
        // offset.
        col = gem.color;
        col.a = 0.3137255f;
        localPos = gem.transform.localPosition;
        var val = ColorManager.sets[colorId].reward.ToString();
        var sb = new StringBuilder(Language.Get("REWARD"), Language.Get("REWARD").Length + 5 + 1 + 3);
        sb.Append(" ");
        for (var i = 0; i < val.Length; i++)
        {
            sb.Append("#");
            sb.Append(val[i]);
        }
        reward.text = sb.ToString();
        reward.Commit();
        reward.transform.GetChild(0).Translate(Mathf.Ceil(reward.myLineWidth / 2f), 0, 0);
        // Stores the icon's centred x as the baseline `preparDraw` measures against.
        rewardPosX = reward.transform.GetChild(0).localPosition.x;
        nameText.text = "COLLECTIBLE_" + colorId;
        nameText.Commit();
        // A previously claimed card replays `collect` so it appears claimed from the start.
        if (DataSaver.GetInt(saverKey + colorId, 0) > 0)
        {
            collect();
        }
    }
    /// <summary>
    /// Callback for the dialog's shop button; its two arguments are ignored. It opens the colour
    /// shop focused on this card's colour.
    /// </summary>
    public void goToShop(int num, string str)
    {
        stats.menuManager.initColorShop();
        stats.menuManager.colorShop.GetComponent<ColorShop>().showTarget(colorId);
    }
    /// <summary>
    /// Does nothing when the menu blocks clicks. Card 8 shows a locked message until
    /// `allColoretPixels` reaches `limitToPassLevel[9]`. Any other card offers a dialog that can
    /// open the shop through `goToShop`.
    /// </summary>
    public void click()
    {
        if (!collectibleMenu.allowClick)
        {
            return;
        }
        if (colorId == 8 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9])
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_PIXELWALL_LOCK"), 10, Language.Get("COLLECTIBLE")), Language.Get("OK"));
        }
        else if (collectibleMenu.allowClick)
        {
            stats.dialog.initDialog(string.Format(Language.Get("DIALOG_COLLECTIBLE_NOWORD"), Mission.addColorSymbols(Language.Get(ColorManager.sets[colorId].name))), Language.Get("UNLOCKED_SHOP"), Language.Get("OK"), goToShop);
        }
    }
    /// <summary>
    /// Refreshes every visual from the current state: locked card 8, bought or not, progress count,
    /// claimable, and claimed. It turns the button off first, then re-enables it only for the
    /// locked card 8 or a colour not yet bought.
    /// </summary>
    public void preparDraw()
    {
        GetComponent<tk2dButton>().enabled = false;
        if (colorId == 8 && stats.allColoretPixels < PixelWallMenu.limitToPassLevel[9])
        {
            GetComponent<tk2dButton>().enabled = true;
            gem.gameObject.SetActive(false);
            complete.gameObject.SetActive(false);
            padLock.gameObject.SetActive(false);
            reward.gameObject.SetActive(false);
            nameText.gameObject.SetActive(false);
            questionMark.SetActive(true);
            collectButton.SetActive(false);
            hover.SetActive(true);
            // The locked card uses the global even and odd colours instead of the set's. It
            // returns early, leaving the gem, the counter and the reward untouched.
            if (transform.parent.localPosition.x == 10)
            {
                BG.color = ColorManager.evenColor;
                for (int i = 0; i < BG.transform.childCount; i++)
                {
                    BG.transform.GetChild(i).GetComponent<tk2dSprite>().color = ColorManager.oddColor;
                }
            }
            else
            {
                BG.color = ColorManager.oddColor;
                for (int i = 0; i < BG.transform.childCount; i++)
                {
                    BG.transform.GetChild(i).GetComponent<tk2dSprite>().color = ColorManager.evenColor;
                }
            }
            return;
        }
        if (transform.parent.localPosition.x == 10)
        {
            BG.color = ColorManager.sets[colorId].evenColor;
            for (int i = 0; i < BG.transform.childCount; i++)
            {
                BG.transform.GetChild(i).GetComponent<tk2dSprite>().color = ColorManager.sets[colorId].oddColor;
            }
        }
        else
        {
            BG.color = ColorManager.sets[colorId].oddColor;
            for (int i = 0; i < BG.transform.childCount; i++)
            {
                BG.transform.GetChild(i).GetComponent<tk2dSprite>().color = ColorManager.sets[colorId].evenColor;
            }
        }
        reward.gameObject.SetActive(true);
        nameText.gameObject.SetActive(true);
        questionMark.SetActive(false);
        hover.SetActive(false);
        // An unbought colour shows the padlock and stays clickable, and its gem and counter are
        // hidden. A bought colour is the reverse.
        if (!ColorManager.sets[colorId].bought)
        {
            GetComponent<tk2dButton>().enabled = true;
        }
        padLock.SetActive(!ColorManager.sets[colorId].bought);
        gem.gameObject.SetActive(ColorManager.sets[colorId].bought);
        complete.gameObject.SetActive(ColorManager.sets[colorId].bought);
        // Reparents the root gem under the background group and restores the position saved in
        // `init`.
        gem.transform.parent = BG.transform.parent;
        gem.transform.localPosition = localPos;
        // Shows progress as collected over total, for example "40 / 74".
        complete.text = ColorManager.sets[colorId].collectibleCollected + " / " + GEMLIMIT[colorId];
        complete.Commit();
        int count = 0;
        // The claim button appears only once every piece is collected and the reward has not yet
        // been claimed.
        collectButton.SetActive(ColorManager.sets[colorId].collectibleCollected >= GEMLIMIT[colorId] && !collected);
        // Moves the icon to `rewardPosX`, plus 15 when the claim button shows and the multiplier
        // exceeds 1, and switches its sprite id. Measuring from the stored x keeps repeated calls
        // from accumulating.
        if (collectButton.activeSelf && stats.gainCoinMultiplier > 1)
        {
            var actualCollectibleReward = reward.transform.GetChild(0);
            actualCollectibleReward.Translate(rewardPosX - actualCollectibleReward.localPosition.x + 15, 0, 0);
            actualCollectibleReward.GetComponent<tk2dSprite>().spriteId = 165;
        }
        else
        {
            var actualCollectibleReward = reward.transform.GetChild(0);
            actualCollectibleReward.Translate(rewardPosX - actualCollectibleReward.localPosition.x, 0, 0);
            actualCollectibleReward.GetComponent<tk2dSprite>().spriteId = 35;
        }
        // A claimed card drops its background, counter and icon, shows the localized "COMPLETE" in
        // the set's odd colour, and turns the name black.
        if (collected)
        {
            BG.gameObject.SetActive(false);
            complete.gameObject.SetActive(false);
            reward.text = Language.Get("COMPLETE");
            reward.color = ColorManager.sets[colorId].oddColor;
            reward.Commit();
            nameText.color = Color.black;
            nameText.Commit();
            reward.transform.GetChild(0).gameObject.SetActive(false);
        }
        // Lights pieces in the shared shuffled order, keeping only entries below this shape's
        // count. For example, with limit 69, an order starting 80, 12 makes slot 12 the first lit
        // piece. Since `indexes` holds each of 0..95 once and no limit exceeds 96, the search
        // always finds enough entries.
        for (int i = 0; i < GEMLIMIT[colorId]; i++)
        {
            var ind = indexes[count];
            while (ind >= GEMLIMIT[colorId])
            {
                ind = indexes[++count];
            }
            // The first `collectibleCollected` slots in that order are lit; every other slot gets
            // the faded colour `col`.
            if (colorId == 8)
            {
                if (ColorManager.sets[colorId].collectibleCollected > i)
                {
                    // `aux` counts the row ends of the `genGem8` diamond that `ind` lies past
                    // (slots 8, 19, 32, 43, 52, 59, 64, 67), which gives its row number. Adding it
                    // makes parity follow the grid: slot 9 begins row 1, and 9+1 is even, matching
                    // slot 0 above it.
                    var aux = 0;
                    if (ind > 8)
                    {
                        aux++;
                    }
                    if (ind > 19)
                    {
                        aux++;
                    }
                    if (ind > 32)
                    {
                        aux++;
                    }
                    if (ind > 43)
                    {
                        aux++;
                    }
                    if (ind > 52)
                    {
                        aux++;
                    }
                    if (ind > 59)
                    {
                        aux++;
                    }
                    if (ind > 64)
                    {
                        aux++;
                    }
                    if (ind > 67)
                    {
                        aux++;
                    }
                    // Claimed cards show the set's two colours in a checkerboard; unclaimed cards
                    // show white and translucent white.
                    if (collected)
                    {
                        gems[ind].color = ((ind + aux) % 2 == 0) ? ColorManager.sets[colorId].oddColor : ColorManager.sets[colorId].evenColor;
                    }
                    else
                    {
                        gems[ind].color = ((ind + aux) % 2 == 0) ? Color.white : ColorManager.whitetransparent;
                    }
                }
                else
                {
                    gems[ind].color = col;
                }
            }
            else
            {
                // The other shapes already encode grid parity in their slot numbers, so `ind % 2`
                // alone picks the colour.
                if (ColorManager.sets[colorId].collectibleCollected > i)
                {
                    if (collected)
                    {
                        gems[ind].color = (ind % 2 == 0) ? ColorManager.sets[colorId].oddColor : ColorManager.sets[colorId].evenColor;
                    }
                    else
                    {
                        gems[ind].color = (ind % 2 == 0) ? Color.white : ColorManager.whitetransparent;
                    }
                }
                else
                {
                    gems[ind].color = col;
                }
            }
            count++;
        }
    }
}
