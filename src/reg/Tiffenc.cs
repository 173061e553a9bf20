/*
 * Names TIFF compression choices with explicit long values.
 */
namespace reg
{
	public enum Tiffenc:long{
		CCITT3=3,
		CCITT4=4,
		LZW=2,
		None=6,
		Rle=5
	}
}
