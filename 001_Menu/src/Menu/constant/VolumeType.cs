/*
 * The two volume kinds: SFX is 0 and Music is 1.
 */
namespace Menu.constant
{
	public enum VolumeType
	{
		SFX,
		Music
	}
}
