using UnityEngine;

/// <summary>
/// A lazy lookup of the scene's GameController. The cache refills after a scene change because a
/// destroyed Unity object compares equal to null.
/// </summary>
class Game
{
    static GameController _gameController;

    public static GameController GameController
    {
        get
        {
            if (_gameController == null)
            {
                _gameController = MonoBehaviour.FindObjectOfType<GameController>();
            }
            return _gameController;
        }
    }
}
