// The two ways to play: level challenges, or 60 seconds for the best score.
public enum GameMode
{
    challenges,
    timeattack
}
