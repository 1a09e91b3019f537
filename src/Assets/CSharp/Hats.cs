// The hats' numbers (HatCollection.equiped, HatScript.num): the order of HatScript.flurryNames.
public class Hats
{
	public enum statuses
	{
		defaultPixel,     // MR NEWBIE PIXEL
		penShooter,       // ANGRY PIXEL
		smoothPixel,      // CHARLIE
		biggerPixel,      // JACK
		mutatingPixel,    // LIKE A SIR
		dotPixel,         // PARTY POOPER
		normalPixel,      // PIXEL GNOME
		duoPixel,         // PIXEOLOGIST
		smallerPixel,     // SPIKE
		oldStyled,        // PIXELBERG
		afropixel,        // AFRO PIXEL
		ninjaPixel,       // NINJA PIXEL
		hipsterPixel,     // HIPSTER
		goldenPixel,      // GOLDEN PIXEL
		madHatter,        // MAD PIXEL
		bossPixel,        // MRS PIXEL
		translucentPixel  // THE ICON
	}
}
