namespace GarteDor.Core.Common
{
    /// <summary>
    /// Camera angles, in degrees, the map screens set when they place the camera: north up, seen
    /// from straight above.
    /// </summary>
    public class Consts
    {
        public const double CameraBearing = 0;
        public const double CameraTilt = 0;
    }
}
