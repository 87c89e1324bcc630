/*
 * Drives a bot that walks a loop of waypoints on a NavMesh and switches to chasing the nearest
 * Enemy. It grows by absorbing tagged pickups and settles player and enemy collisions by comparing
 * world scale. FixedUpdate picks the target and the state, while a coroutine begun in Start calls
 * Patrol or Chase each frame according to that state. Movement comes from the NavMeshAgent's
 * desired velocity fed into ThirdPersonCharacter.Move. Pickup absorption shares counter and
 * indexCounter, and indexCounter gates the larger pickup sizes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.ThirdPerson;
using UnityEngine.AI;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class BasicAi : MonoBehaviour
    {
        public enum State
        {
            PATROL,
            CHASE
        }

        /// <summary>
        /// Agent and Mychar are reassigned by GetComponent in Start, so any inspector values are
        /// overwritten.
        /// </summary>
        public NavMeshAgent Agent;
        public ThirdPersonCharacter Mychar;

        public float PatrolSpeed = 0.5f;
        public float ChaseSpeed = 1f;


        public static BasicAi _instance;
        /// <summary>
        /// counter counts absorbed pieces toward the next growth step and resets at 5; indexCounter
        /// counts growth steps made.
        /// </summary>
        private int counter = 0;
        private int indexCounter = 0;

        public Enemy closestEnemy;

        public State state;
        /// <summary>
        /// Keeps Routine looping; it is only set, to true, in Start.
        /// </summary>
        private bool Alive;


        public GameObject[] Waypoints;
        public int waypointIndex = 0;

        public GameObject Target = null;

        // Update is called once per frame
        void Update()
        {


        }

      

        /// <summary>
        /// A target further than 50 is dropped; without a target the closest enemy is searched
        /// for. A distance of exactly 50 leaves the state unchanged.
        /// </summary>
        void FixedUpdate()
        {

            if (Target != null)
            {
                float distance = Vector3.Distance(Target.transform.position, transform.position);
                if (distance < 50)
                {
                    state = State.CHASE;
                }
                else if (distance > 50)
                {
                    state = State.PATROL;
                    Target = null;
                }

                if ((Target == gameObject) && closestEnemy.gameObject == gameObject)
                {
                    print("#$#$#$#$#$#$");
                }
            }

            if (Target == null)
            {
                FindClosestEnemy();
            }


        }

        // Start is called before the first frame update
        void Start()
        {
            // Only the first BasicAi to run Start claims the static reference.
            if (_instance == null)
                _instance = this;

            Agent = GetComponent<NavMeshAgent>();
            Mychar = GetComponent<ThirdPersonCharacter>();
            // The agent moves the transform but does not rotate it; facing comes from
            // ThirdPersonCharacter.Move.
            Agent.updatePosition = true;
            Agent.updateRotation = false;
            state = State.PATROL;
            Alive = true;

            // Routine runs only if Target is assigned before Start; otherwise Patrol and Chase are
            // never called.
            if (Target != null)
                StartCoroutine(Routine());
        }



        IEnumerator Routine()
        {
            while (Alive)
            {
                switch (state)
                {
                    case State.PATROL:
                        Patrol();
                        break;

                    case State.CHASE:
                        Chase();
                        break;
                }

                // Waits one frame, so the state chosen in FixedUpdate is acted on once per
                // rendered frame.
                yield return null;
            }
        }

        void Patrol()
        {
            Debug.Log("CheckingBro");
            Agent.speed = PatrolSpeed;
            // Being within 2 units counts as arrival. With three waypoints, arriving at index 2
            // moves the index to 3, which wraps to 0 without the stop call. Arriving at index 0
            // moves it to 1, and the character is told to stand still for that frame.
            if (Vector3.Distance(transform.position, Waypoints[waypointIndex].transform.position) >= 2f)
            {
                Agent.SetDestination(Waypoints[waypointIndex].transform.position);
                Mychar.Move(Agent.desiredVelocity, false, false);
            }
            else if (Vector3.Distance(transform.position, Waypoints[waypointIndex].transform.position) <= 2f)
            {
                waypointIndex++;
                if (waypointIndex >= Waypoints.Length)
                    waypointIndex = 0;

                else
                {
                    Mychar.Move(Vector3.zero, false, false);
                }
            }
        }

        void Chase()
        {
            Agent.speed = ChaseSpeed;
            // desiredVelocity reflects the destination set on an earlier frame, because the new
            // destination is set after the move.
            Mychar.Move(Agent.desiredVelocity, false, false);

            if(Target!=null)
             Agent.SetDestination(Target.transform.position);
        }

        public void FindClosestEnemy()
        {
            // Compared against squared distances, so only enemies within about 7.07 units (the
            // square root of 50) qualify; this bot itself is not one of them.
            float distance = 50f;
            closestEnemy = null;
            Enemy[] enemies = FindObjectsOfType<Enemy>();
            foreach (Enemy go in enemies)
            {
                Vector3 diff = go.transform.position - transform.position;
                float curDistance = diff.sqrMagnitude;

                if (curDistance < distance && go.gameObject != gameObject)
                {
                    distance = curDistance;
                    closestEnemy = go;
                    // Target is overwritten each time a closer enemy is found and ends on the
                    // closest one. With none in range, it keeps its prior value.
                    Target = closestEnemy.gameObject;
                }
            }
            if (closestEnemy != null)
                Debug.DrawLine(transform.position, closestEnemy.transform.position);
        }
        void OnCollisionEnter(Collision col)
        {
            if (col.gameObject.tag == "Player")
            {
                // Sizes are compared as squared magnitudes of lossyScale, and equal sizes leave
                // both objects alive. For example, a uniform scale of 1 gives 3, and one growth
                // step to 1.2 gives 4.32.
                if (gameObject.transform.lossyScale.sqrMagnitude < col.gameObject.transform.lossyScale.sqrMagnitude)
                {
                    Destroy(gameObject);
                }
                else if (gameObject.transform.lossyScale.sqrMagnitude > col.gameObject.transform.lossyScale.sqrMagnitude)
                {
                    Destroy(col.gameObject);
                    // Called after the player is destroyed, with false reporting a failed level.
                    GameplayScript_Handler.gsh.levelFail_CompleteStatusEvent(false);
                }
            }
            if (col.gameObject.tag == "Enemy")
            {
                if (gameObject.transform.lossyScale.sqrMagnitude > col.gameObject.transform.lossyScale.sqrMagnitude)
                {
                    // Hidden first, so the search does not find the enemy being swallowed.
                    col.gameObject.SetActive(false);
                    FindClosestEnemy();
                    Destroy(col.gameObject);
                }
            }
            if (col.gameObject.CompareTag("small"))
            {


                // The absorbed piece becomes a child so it travels with the bot, and disabling its
                // collider stops repeat collisions. Small pieces shrink by 0.8 per axis and are
                // destroyed after 5 seconds.
                col.gameObject.transform.SetParent(this.gameObject.transform);
                col.gameObject.GetComponent<Collider>().enabled = false;

                col.gameObject.transform.localScale = col.gameObject.transform.localScale - new Vector3(0.8f, 0.8f, 0.8f);
                counter++;
                // Every fifth absorbed piece, of any size, adds 0.2 per axis to the bot's scale
                // and adds one growth step.
                if (counter == 5)
                {
                    counter = 0;
                    indexCounter++;
                    gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                }
                Destroy(col.gameObject, 5);

            }


            else if (col.gameObject.CompareTag("medium") && indexCounter > 5)
            {

                // Medium pickups need more than 5 growth steps, which is at least 30 absorbed
                // pieces. Unlike small ones, they stay attached with no timed destroy.
                col.gameObject.transform.localScale = col.gameObject.transform.localScale - new Vector3(0.7f, 0.7f, 0.7f);
                col.gameObject.transform.SetParent(this.gameObject.transform);
                col.gameObject.GetComponent<Collider>().enabled = false;
                counter++;
                if (counter == 5)
                {
                    counter = 0;
                    indexCounter++;
                    gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                }
            }

            else if (col.gameObject.CompareTag("big") && indexCounter > 10)
            {

                // Big pickups need more than 10 growth steps, which is at least 55 absorbed
                // pieces; they also shrink less, by 0.5 per axis.
                col.gameObject.transform.localScale = col.gameObject.transform.localScale - new Vector3(0.5f, 0.5f, 0.5f);
                col.gameObject.transform.SetParent(this.gameObject.transform);
                col.gameObject.GetComponent<Collider>().enabled = false;
                counter++;
                if (counter == 5)
                {
                    counter = 0;
                    indexCounter++;
                    gameObject.transform.localScale = gameObject.transform.localScale + new Vector3(0.2f, 0.2f, 0.2f);
                }
            }
        }
    }
}
