/// <summary>
/// Nine screen identifiers numbered 0 to 8, from bonus through exit.
/// </summary>
public enum MyScreen
{
	bonus,
	main,
	box,
	edit,
	test,
	challengeChoose,
	challenge,
	quick,
	exit
}
