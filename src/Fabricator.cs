/// <summary>
/// What makes a structure that the add structure request adds.
/// </summary>
internal sealed class Fabricator
{
}
