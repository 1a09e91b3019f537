using UnityEngine;
using AssemblyCSharp;

// Plays the game's sounds through the AudioSource of its object, when sounds are on (StatsManager.sfxSet),
// and hands out the music of the world in play: reindexing[world] is the world's music track.
public class AudioPlayer : MonoBehaviour
{
	public int[] reindexing = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8 };
	public AudioClip[] menuMusic;
	public AudioClip[] gameMusic;

	public AudioClip coinGain;
	public AudioClip[] colorObject;
	public AudioClip auraGain;
	public AudioClip boughtCoins;
	public AudioClip coinmagnet;
	public AudioClip collectible;
	public AudioClip death;
	public AudioClip destroyerFinishing;
	public AudioClip destroyerStart;
	public AudioClip highScoreMenu;
	public AudioClip hipster;
	public AudioClip megapixel;
	public AudioClip megapixelPlay;
	public AudioClip missionComplete;
	public AudioClip missionSigned;
	public AudioClip newMission;
	public AudioClip ninja;
	public AudioClip pixeltastic;
	public AudioClip pixelwall;
	public AudioClip revive;
	public AudioClip slowDown;
	public AudioClip strike;
	public AudioClip strikerGet;
	public AudioClip unlock;

	void play(AudioClip clip)
	{
		if (StatsManager.sfxSet == 1 && clip != null) GetComponent<AudioSource>().PlayOneShot(clip);
	}

	public AudioClip getMenuMusic()
	{
		return trackOf(menuMusic);
	}

	public AudioClip getGameMusic()
	{
		return trackOf(gameMusic);
	}

	AudioClip trackOf(AudioClip[] music)
	{
		int t = reindexing[ColorManager.aktual];
		return music != null && t < music.Length ? music[t] : null;
	}

	// Before a world's game music starts: frees the music of the other tracks, so that only this one is held.
	public void reloadMusic()
	{
		int t = reindexing[ColorManager.aktual];
		for (int i = 0; gameMusic != null && i < gameMusic.Length; i++)
			if (i != t && gameMusic[i] != null) Resources.UnloadAsset(gameMusic[i]);
		for (int i = 0; menuMusic != null && i < menuMusic.Length; i++)
			if (i != t && menuMusic[i] != null) Resources.UnloadAsset(menuMusic[i]);
	}

	public void coinGained() { play(coinGain); }

	// fract: how full the booster bar is; the fuller, the higher the note.
	public void playColorObject(float fract)
	{
		if (colorObject == null || colorObject.Length == 0) return;
		int i = Mathf.Clamp((int)(fract * colorObject.Length), 0, colorObject.Length - 1);
		play(colorObject[i]);
	}

	public void playAuraGain() { play(auraGain); }
	public void playBoughtCoins() { play(boughtCoins); }
	public void playCoinmagnet() { play(coinmagnet); }
	public void playCollectible() { play(collectible); }
	public void playDeath() { play(death); }
	public void playDestroyerFinishing() { play(destroyerFinishing); }
	public void playDestroyerStart() { play(destroyerStart); }
	public void playHighScoreMenu() { play(highScoreMenu); }
	public void playHipster() { play(hipster); }
	public void playMegapixel() { play(megapixel); }
	public void playMegapixelPlay() { play(megapixelPlay); }
	public void playMissionComplete() { play(missionComplete); }
	public void playMissionSigned() { play(missionSigned); }
	public void playNewMission() { play(newMission); }
	public void playNinja() { play(ninja); }
	public void playPixeltastic() { play(pixeltastic); }
	public void playPixelwall() { play(pixelwall); }
	public void playRevive() { play(revive); }
	public void playSlowDown() { play(slowDown); }
	public void playStrike() { play(strike); }
	public void playStrikerGet() { play(strikerGet); }
	public void playUnlock() { play(unlock); }
}
