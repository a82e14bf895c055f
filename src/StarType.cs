/// <summary>
/// Sailor star counts; Star4 is where the bar counts a sailor as high-star.
/// </summary>
public static class StarType
{
	public const int Star4 = 4;
}
