/// <summary>
/// Names five forest level parts, numbered 02 through 06.
/// </summary>
public enum LEVEL_PART
{
	FOREST_PART_02,
	FOREST_PART_03,
	FOREST_PART_04,
	FOREST_PART_05,
	FOREST_PART_06,
}
