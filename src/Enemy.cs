using UnityEngine;

// Marks a third-person bot, so BasicAi can find the others.
public class Enemy : MonoBehaviour
{
}
