/// <summary>
/// Same four levels as GlobalInf_Quality: 0, 100, 200 and 300.
/// </summary>
public enum Quality
{
	Worst,
	Low = 100,
	Medium = 200,
	High = 300
}
