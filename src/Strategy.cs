/// <summary>
/// None is -1, so the seven strategies take the values 0 to 6 shown in their comments.
/// </summary>
public enum Strategy
{
    None = -1,
    Quality_Improvement, // 0
    Financing, // 1
    Advocacy, // 2
    Communication1, // 3
    Communication2, // 4
    Mobilization, // 5
    Communication3 // 6
}
