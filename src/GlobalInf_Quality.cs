/// <summary>
/// Quality levels spaced 100 apart: 0, 100, 200 and 0x12C, which is 300.
/// </summary>
public enum GlobalInf_Quality
{
	Worst = 0,
	Low = 100,
	Medium = 200,
	High = 0x12C
}
