/*
 * Defines five measurement units for scaling, each with a fixed integer value.
 */
namespace Elmebex.Wacs.Common.Controls.Accessory
{
    public enum enumScaleMode
	{ 
		smPoints = 0,
        smPixels = 1,
        smCentimetres = 2,
        smInches = 3,
        smMillimetres = 4
    }
}
