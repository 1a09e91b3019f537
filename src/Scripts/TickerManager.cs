/*
 * Holds two player lists, Game Center and Facebook, with the local player's index in each, and
 * hands them out one at a time for a ticker. Game Center entries may first arrive as ids without
 * names; transformNoNamesToDatas moves the named ones into the main list and sets gcOK. After a
 * new score, resortFB and resortGC move the local entry upward. getNext walks outward from the
 * local player, alternating between the lists.
 */
using System.Collections.Generic;

namespace AssemblyCSharp
{
	public class TickerManager
	{
		public List<TickerData> gamecenterPlayers = new List<TickerData> ();
		public List<TickerData> facebookPlayers = new List<TickerData> ();
		public int meFacebookPos;
		public int meGamecenterPos;

		public List<GCTickerData> gamecenterNoName = new List<GCTickerData> ();

		public int gamecenterMeNoName;

		public bool gcOK;
		public bool fbOK;

		public void initTestData ()
		{
		}


		public void resetNext ()
		{
			nextMask = 0;
			nextDiff = 1;
		}

		public void addGamecenterWithName (int score, bool me, string name)
		{
			gamecenterPlayers.Add (new TickerData (name, score));
			if (me)
				meGamecenterPos = gamecenterPlayers.Count - 1;
		}

		public void addGamecenterID (string id, int score, bool me)
		{
			gamecenterNoName.Add (new GCTickerData (id, score));
			if (me) {
				gamecenterMeNoName = gamecenterNoName.Count - 1;
				// Naming the local entry "I" keeps it through the conversion, which drops entries
				// whose name is still empty.
				gamecenterNoName [gamecenterNoName.Count - 1].name = "I";
			}
		}

		/// <summary>
		/// Updates the local score and moves the entry toward index 0 while the one above scores
		/// lower. For example, [90,70,50] with me at 2 scoring 80 becomes [90,80,70] with position
		/// 1. The entry only ever moves up.
		/// </summary>
		public void resortFB (int score)
		{
			if (facebookPlayers.Count > 1) {
				TickerData myEntry = facebookPlayers [meFacebookPos];
				myEntry.score = score;
				for (int i = meFacebookPos - 1; i>=0; i--) {
					if (facebookPlayers [i].score < myEntry.score) {
						facebookPlayers [i + 1] = facebookPlayers [i];
						facebookPlayers [i] = myEntry;
						meFacebookPos = i;
					} else
						break;
				}
			}
		}

		public void resortGC (int score)
		{
			if (gamecenterPlayers.Count > 1) {
				TickerData myEntry = gamecenterPlayers [meGamecenterPos];
				myEntry.score = score;
				for (int i = meGamecenterPos - 1; i>=0; i--) {
					if (gamecenterPlayers [i].score < myEntry.score) {
						gamecenterPlayers [i + 1] = gamecenterPlayers [i];
						gamecenterPlayers [i] = myEntry;
						meGamecenterPos = i;
					} else
						break;
				}
			}
		}

		public void transformNoNamesToDatas ()
		{
			for (int i = 0; i < gamecenterNoName.Count; i++) {
				if (gamecenterNoName [i].name != string.Empty) {
					gamecenterPlayers.Add (new TickerData (gamecenterNoName [i].name, gamecenterNoName [i].score));
				}
				if (i == gamecenterMeNoName)
					meGamecenterPos = gamecenterPlayers.Count - 1;
			}
			gamecenterNoName.Clear ();
			gcOK = true;
		}

		public void addFacebookPLayer (string name, int score, bool me)
		{
			facebookPlayers.Add (new TickerData (name, score));
			if (me)
				meFacebookPos = facebookPlayers.Count - 1;
		}

		public bool isLastFB ()
		{
			// True when the next slot is a Game Center one, that is, after a Facebook entry or
			// after a reset.
			return nextMask == 0 || nextMask == 2;
		}

		/// <summary>
		/// nextMask cycles through 0 GC above, 1 FB above, 2 GC below and 3 FB below; nextDiff is
		/// the distance from the local player, and up marks the phase offering entries above.
		/// </summary>
		int nextDiff = 1;
		bool up;
		int nextMask;

		/// <summary>
		/// At distance 1 it returns GC me-1, FB me-1, GC me+1, FB me+1. While up, larger distances
		/// offer only entries above. After five empty slots in a row, it restarts at distance 2
		/// with up cleared, which lists entries below; when those run out, it returns to distance
		/// 1. Returns null if nothing is found and neither list holds more than one entry.
		/// </summary>
		public TickerData getNext (int tick = 0)
		{
			if (nextDiff == 1)
				up = true;
			switch (nextMask) {
			case 0:
				if (meGamecenterPos - nextDiff >= 0 && up) {
					nextMask++;
					return gamecenterPlayers [meGamecenterPos - nextDiff];
				}
				break;
			case 1:
				if (meFacebookPos - nextDiff >= 0 && up) {
					nextMask++;
					return facebookPlayers [meFacebookPos - nextDiff];
				}
				break;
			case 2:
				if (meGamecenterPos + nextDiff < gamecenterPlayers.Count && (nextDiff <= 1 || !up)) {
					nextMask++;
					return gamecenterPlayers [meGamecenterPos + nextDiff];
				}
				break;
			case 3:
				if (meFacebookPos + nextDiff < facebookPlayers.Count && (nextDiff <= 1 || !up)) {
					nextMask = 0;
					nextDiff++;
					// nextDiff was already increased, so subtracting 1 gives the current distance.
					return facebookPlayers [meFacebookPos + nextDiff - 1];
				}
				break;
			}
			if (tick < 4) {
				// Moving past mask 3 wraps to 0 and adds 1 to the distance.
				nextDiff += (++nextMask) / 4;
				nextMask = nextMask % 4;
				return getNext (tick + 1);
			} else if (facebookPlayers.Count > 1 || gamecenterPlayers.Count > 1) {
				resetNext ();
				if (up)
					nextDiff++;
				up = false;
				return getNext ();
			} else
				return null;
		}

		public class TickerData
		{
			public string name;
			public int score;

			public TickerData (string playerName, int highScore)
			{
				name = playerName;
				score = highScore;
			}
		}

		public class GCTickerData : TickerData
		{
			public string id;

			public GCTickerData (string ident, int highScore) : base(string.Empty,highScore)
			{
				id = ident;
			}
		}
	}
}
