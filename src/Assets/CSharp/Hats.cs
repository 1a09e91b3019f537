// The hats' numbers (HatCollection.equiped, HatScript.num): the order of HatScript.flurryNames.
public class Hats
{
	public enum statuses
	{
		defaultPixel,     // MR NEWBIE PIXEL
		penShooter,       // ANGRY PIXEL
		dotPixel,         // CHARLIE
		biggerPixel,      // JACK
		bossPixel,        // LIKE A SIR
		mutatingPixel,    // PARTY POOPER
		normalPixel,      // PIXEL GNOME
		duoPixel,         // PIXEOLOGIST
		smallerPixel,     // SPIKE
		oldStyled,        // PIXELBERG
		afropixel,        // AFRO PIXEL
		ninjaPixel,       // NINJA PIXEL
		hipsterPixel,     // HIPSTER
		goldenPixel,      // GOLDEN PIXEL
		madHatter,        // MAD PIXEL
		smoothPixel,      // MRS PIXEL
		translucentPixel  // THE ICON
	}
}
