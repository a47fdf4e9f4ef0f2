/// <summary>
/// Holds the integer status codes zero through seven as compile-time constants, declared out of
/// numeric order.
/// </summary>
public class StatusCodes
{
    public const int CodeTwo = 2;
    public const int CodeOne = 1;
    public const int CodeFour = 4;
    public const int CodeSeven = 7;
    public const int CodeZero = 0;
    public const int CodeThree = 3;
    public const int CodeSix = 6;
    public const int CodeFive = 5;
}
