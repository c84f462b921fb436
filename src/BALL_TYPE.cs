/// <summary>
/// Values of Player.activeBall: 1 is ball one.
/// </summary>
public static class BALL_TYPE
{
	public const int TYPE_ONE = 1;
}
