/*
 * Camera kinds for a CameraInfo's Type; Others, listed first, is the default value 0.
 */
namespace FoV_Calculator
{
	public enum CameraType
	{
		Others,
		NetworkCamera,
		AnalogCamera
	}
}
