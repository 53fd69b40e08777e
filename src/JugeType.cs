/// <summary>
/// Which marker a Juge shows: a right or a wrong answer.
/// </summary>
public enum JugeType
{
	right,
	wrong
}
