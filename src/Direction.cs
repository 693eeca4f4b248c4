/// <summary>
/// Eight compass directions, listed as the four cardinal ones and then the four diagonals.
/// </summary>
enum Direction
{
    N,
    S,
    E,
    W,
    NE,
    NW,
    SE,
    SW,
}
