/// <summary>
/// Tag names the game compares against; the player tag comes from GDConstant.
/// </summary>
public class TagAndLayer {
	public const string PLAYER_TAG = GDConstant.Tag.Player;
	public const string SLOW_BLOCK_TAG = "SlowBlock";
}
