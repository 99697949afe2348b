/*
 * Only holds an enemy's speed and attack range; it has no methods.
 */
using UnityEngine;

public class Enemy : MonoBehaviour
{
    public float Speed;
    public float attackRange;
}
