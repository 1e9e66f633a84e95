/*
 * Four banner placements, pairing top or bottom with portrait or landscape.
 */
namespace AppodealAds.Unity.Api 
{
    public enum AdPosition 
    {
        TopPortrait, BottomPortrait, TopLandscape, BottomLandscape
    }
}
