/*
 * Declares a single image index, Shanghai, with the value zero.
 */
namespace Quest.PinaColada.SnapIn
{
    public enum Images : int
	{
		Shanghai						= 0x00000000,
	}  
}
