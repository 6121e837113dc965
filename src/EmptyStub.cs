/// <summary>
/// A sealed class with no fields, methods or behaviour of its own.
/// </summary>
sealed class EmptyStub
{
}
