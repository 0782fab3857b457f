/*
 * Enums for photo capture settings: exposure mode, white balance, color representation and flash
 * outcome. Every member has an explicit integer, so stored numbers keep their meaning if members
 * are reordered.
 */
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows;
using XD.Base;

namespace Family.DB
{
    public enum ExposureMode
    {
        Manual = 0,
        NormalProgram = 1,
        AperturePriority = 2,
        ShutterPriority = 3,
        LowSpeedMode = 4,
        HighSpeedMode = 5,
        PortraitMode = 6,
        LandscapeMode = 7,
        /// <summary>
        /// Unknown is 8, not 0, so a default ExposureMode reads as Manual.
        /// </summary>
        Unknown = 8
    }

    public enum WhiteBalanceMode
    {
        Daylight = 0,
        Fluorescent = 1,
        Tungsten = 2,
        Flash = 3,
        StandardLightA = 4,
        StandardLightB = 5,
        StandardLightC = 6,
        D55 = 7,
        D65 = 8,
        D75 = 9,
        Other = 10,
        Unknown = 11
    }

    public enum ColorRepresentation
    {
        sRGB = 0,
        Uncalibrated = 1
    }

    public enum FlashMode
    {
        /// <summary>
        /// FlashFired is 0, so a default FlashMode says the flash fired.
        /// </summary>
        FlashFired = 0,
        FlashDidNotFire = 1
    }
}
