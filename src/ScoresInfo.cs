/// <summary>
/// The records the score server returns: the top three, and the new one with its neighbours.
/// Any of them may be null.
/// </summary>
public class ScoresInfo
{
    public ScoreRecord FirstRecord;
    public ScoreRecord SecondRecord;
    public ScoreRecord ThirdRecord;
    public ScoreRecord BeforeRecord;
    public ScoreRecord CurrentRecord;
    public ScoreRecord AfterRecord;
}
