// Stand-in for the screen fade, a renderer effect that can't be had here: a plain stand-in that keeps
// the colour and the alpha that a fade ends at. Nothing is drawn.
using UnityEngine;

public static class ScreenFade
{
	public static Color CurrentColor = Color.black;
	public static float CurrentAlpha;

	public static void Fade (Color color, float fromAlpha, float toAlpha, float duration, float delay, bool realtime, System.Action onFinished)
	{
		CurrentColor = color;
		CurrentAlpha = toAlpha;
	}
}
