/*
 * One ranked score entry, with the fields ScoreServer's Record serializes.
 */
using System;

public class ScoreRecord
{
    public int Id;
    public string Nick;
    public int Score;
    public int Ranking;
    public DateTime Date;
}
