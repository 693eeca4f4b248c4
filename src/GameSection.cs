/// <summary>
/// Game sections listed in order with implicit values 0 to 19; the trailing comments give the value
/// of the first member in each group.
/// </summary>
public enum GameSection
{
    Welcome, // 0
    Tutorial, // 1
    PathwaysSteps, // 2
    DialGame, // 3
    PathwaysStepsDone,

    FindFactors, // 5
    FactorsPuzzle,
    PathwaysFactorsDone,

    FindSupportingActors, // 8
    SupportingActorsPuzzle,
    PathwaysSupportingActorsDone,

    StrategiesPuzzle, // 11
    PathwaysStrategiesDone,

    PathwaysPuzzleIntro, // 13
    PathwaysPuzzle1,
    PathwaysPuzzle2,

    PathwaysOverview, // 16
    PathwaysDone,

    AdamaAdvice, // 18
    End
}
