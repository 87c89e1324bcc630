/*
 * Makes the linked enemy AI chase any Enemy- or Player-tagged collider that enters this trigger.
 */
using UnityEngine;

public class FindingPlayer : MonoBehaviour
{
    public BasicEnemyAI_Handler enemyPlayer;
    private void OnTriggerEnter(Collider col)
    {
        // A newer entrant replaces the current target.
        if (col.transform.tag.Equals("Enemy") || col.transform.tag.Equals("Player"))
        {
            enemyPlayer.currentMovementPoint = col.transform;
            enemyPlayer.isChasing = true;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if ((col.transform.tag.Equals("Enemy") || col.transform.tag.Equals("Player")) && col.transform == enemyPlayer.currentMovementPoint)
        {
            // Chasing stops when the chased one leaves; another one leaving changes nothing.
            enemyPlayer.isChasing = false;
        }
    }
}
