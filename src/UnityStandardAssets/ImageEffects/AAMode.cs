/*
 * Lists the anti-aliasing modes an image effect can pick from.
 */
namespace UnityStandardAssets.ImageEffects
{
	public enum AAMode
	{
        FXAA2,
        FXAA3Console,
        FXAA1PresetA,
        FXAA1PresetB,
        NFAA,
        SSAA,
        DLAA
    }
}
