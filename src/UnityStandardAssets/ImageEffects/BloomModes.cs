/*
 * Groups bloom options: HDR handling, screen blending, lens flare style and basic or complex
 * tweaking.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum HDRBloomMode
	{
        Auto,
        On,
        Off,
    }

	public enum BloomScreenBlendMode
	{
        Screen,
        Add,
    }

	public enum LensflareStyle34
	{
        Ghosting,
        Anamorphic,
        Combined,
    }

	public enum TweakMode34
	{
        Basic,
        Complex,
    }
}
