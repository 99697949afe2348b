/*
 * Only holds the enemy count, which Scenes sets to twenty.
 */
using UnityEngine;

public class Spawner : MonoBehaviour
{
    public int enemyCount;
}
