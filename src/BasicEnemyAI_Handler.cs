/*
 * Drives one rival eater: a NavMeshAgent walks it toward the nearest active pickup whose tag is
 * drawn at random from those its score allows, and collisions either swallow that pickup, fight
 * the player or fight another rival. Eating parents the pickup to the rival, adds points to
 * EnemeyCounter1 and to the shared GameplayScript_Handler board, grows the body every fifth meal
 * and deactivates the pickup five seconds later through a coroutine. Player fights are settled by
 * size and rival fights by score; the loser is deactivated and its name and score are written to
 * the shared handler, while OnDisable reports the final score. After killing the player, a
 * three-second coroutine shows the rewarded panel and sets stopTimer, after which LateUpdate fills
 * a shared spinner and revives the player once it is full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// The tags Enemy1, Enemy2 and Enemy3 pick which shared slots of GameplayScript_Handler (names,
/// scores, flags, dead prefabs) an instance writes; the tag-dependent branches do nothing for any
/// other tag.
/// </summary>
public class BasicEnemyAI_Handler : MonoBehaviour {

    /// <summary>
    /// Target the NavMeshAgent is sent to every frame; closestObjectSmall replaces it in Awake,
    /// after each meal, and in LateUpdate once it goes inactive.
    /// </summary>
    public Transform currentMovementPoint;


    public Transform waypointParent;
    /// <summary>
    /// Meals since the last growth step; it runs from 0 to 4 and is reset on the fifth meal.
    /// </summary>
    int counter;

    int indexCounter;
    public Transform[] waypoints;

    public bool isChasing;

    /// <summary>
    /// Candidates of the last target search, refilled on every closestObjectSmall call with the
    /// objects of one randomly drawn tag.
    /// </summary>
    private GameObject [] eatObjects;

    /// <summary>
    /// Scale at which growth stops, set in Start to 2.4 on each axis.
    /// </summary>
    Vector3 maxPossibleScale;

   
    /// <summary>
    /// This rival's score: seeded in Start from the shared handler, raised by each meal, used to
    /// pick the tags worth targeting, to gate the larger pickups and to decide fights with other
    /// rivals.
    /// </summary>
    public int EnemeyCounter1;

    public int EnemeyCounter2;
    
    public int EnemeyCounter3;

    public Text show1;

    public Text show2;

    public Text show3;

    

    /// <summary>
    /// Set by Update once the scale matches maxPossibleScale; from then on the fifth-meal growth is
    /// skipped.
    /// </summary>
    private bool reachedMaxSize;
    public string SelectedName;

    /// <summary>
    /// Choose which shared starting counter and score label Start copies; if more than one is set,
    /// the last one checked decides the counter.
    /// </summary>
    public bool first, second, third;

    public  string[] Enemy1Names;

    public AudioSource sounds;

    public AudioClip Death;

   
    /// <summary>
    /// True from three seconds after this rival kills the player until the spinner fills; while
    /// true, this rival cannot kill the player and LateUpdate advances the spinner.
    /// </summary>
    public bool stopTimer;

   
    /// <summary>
    /// While true, LateUpdate stops adding to the spinner but still checks whether it is full.
    /// </summary>
    public bool stopSpinner;

       /// <summary>
       /// Set when this rival kills the player and cleared by Res five seconds after the revive, so
       /// further contacts in between cannot count a second kill.
       /// </summary>
       public bool onceRew;

    /// <summary>
    /// Shared reference to the first instance that ran Awake; later instances leave it unchanged.
    /// </summary>
    public static BasicEnemyAI_Handler bAI;
    /// <summary>
    /// Awake runs before Start, so the first target is picked with EnemeyCounter1 as set in the
    /// inspector, before Start replaces that value.
    /// </summary>
    void Awake()
    {
       
                   

         if(bAI == null)
        {
            bAI = this;
        }
        
       
        
         // Copies the direct children of waypointParent in sibling order.
         waypoints = new Transform[waypointParent.childCount];
        for(int i = 0; i < waypoints.Length; i++)
        {
            waypoints[i] = waypointParent.GetChild(i);
        }
        currentMovementPoint = closestObjectSmall().transform;
    }

  


    // Use this for initialization
    void Start ()
    {
		maxPossibleScale = new Vector3(2.4f, 2.4f, 2.4f);


        // All three branches write EnemeyCounter1, but each fills only its own label field.
        if(first)
        {
            EnemeyCounter1 = GameplayScript_Handler.gsh.EnemeyCounter1;
            show1 = GameplayScript_Handler.gsh.EnemeyPoint1;

        }
         if(second)
        {
            EnemeyCounter1 = GameplayScript_Handler.gsh.EnemeyCounter2;
            show2 = GameplayScript_Handler.gsh.EnemeyPoint2;
        }
        if(third)
        {
            EnemeyCounter1 = GameplayScript_Handler.gsh.EnemeyCounter3;
            show3 = GameplayScript_Handler.gsh.EnemeyPoint3;
        }

        // The integer Random.Range excludes its upper bound, so every index of Enemy1Names can
        // come out; the array needs at least one entry or the index throws.
        SelectedName = Enemy1Names[UnityEngine.Random.Range(0, Enemy1Names.Length)];

        sounds = GameplayScript_Handler.gsh.Sounds;

        AiName.text = SelectedName.ToString();

	   // Registers the name with zero points; each later call passes the same amount that is added
	   // to EnemeyCounter1 for that meal.
	   GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 0);
        // The tag picks the shared name slot; a rival with any other tag writes no name here.
        if(this.gameObject.tag == "Enemy1")
        {
            GameplayScript_Handler.gsh.nameOne = SelectedName;
        }
        else if(this.gameObject.tag == "Enemy2")
        {
            GameplayScript_Handler.gsh.nameTwo = SelectedName;
        }
        else if(this.gameObject.tag == "Enemy3")
        {
            GameplayScript_Handler.gsh.nameThree = SelectedName;
        }
    }

    void Update()
    {
        // The destination is sent again every frame, so a target that moves is still followed.
        GetComponent<UnityEngine.AI.NavMeshAgent>().SetDestination(currentMovementPoint.position);
      // Unity's Vector3 equality tolerates tiny float error, so the assignment snaps the scale to
      // exactly 2.4. Example: from a scale of 1, seven growth steps of 0.2 reach 2.4, which takes
      // 35 meals.
      if(transform.localScale == maxPossibleScale)
        {
            transform.localScale = maxPossibleScale;

            reachedMaxSize = true;
        }
    }
    /// <summary>
    /// Draws one tag at random from those the score band allows, then returns the nearest active
    /// object carrying that tag.
    /// </summary>
    GameObject closestObjectSmall()
    {
        GameObject closest = null;
        float distance = Mathf.Infinity;
        Vector3 position = transform.position;


        // The score bands cover every score; a tag is offered only once this rival can eat it
        // (cars above 40, trees above 60, houses above 300).
        if(EnemeyCounter1 < 5)
        {
           // Below a score of 5 only box and trash are drawn, each with even odds.
           int RandomInt = UnityEngine.Random.Range(0, 2);

           if(RandomInt == 1)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("box");
           }
           else
           {
               
               eatObjects = GameObject.FindGameObjectsWithTag("trash");
           }
        }
        else if(EnemeyCounter1 >= 5  && EnemeyCounter1 < 50 )
        {
             // Example: a score of 30 draws 0 or 1 (box or trash); a score of 45 draws 0, 1 or 2,
             // adding car.
             int RandomInt = UnityEngine.Random.Range(0, EnemeyCounter1 > 40 ? 3 : 2);

           if(RandomInt == 0)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("box");
           }
           else if(RandomInt == 1)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("trash");
           }
           else
           {
               eatObjects = GameObject.FindGameObjectsWithTag("car");
           }
        }
          else if(EnemeyCounter1 >= 50  && EnemeyCounter1 <= 230 )
        {
             // Example: a score of 55 draws 0 to 2 and never a tree; a score of 61 draws 0 to 3.
             int RandomInt = UnityEngine.Random.Range(0, EnemeyCounter1 > 60 ? 4 : 3);

           if(RandomInt == 0)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("box");
           }
           else if(RandomInt == 1)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("trash");
           }
           else if(RandomInt == 2)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("car");
           }
           else
           {
               eatObjects = GameObject.FindGameObjectsWithTag("tree");
           }
        }

         else if(EnemeyCounter1 > 230 )
        {
             // Example: a score of 250 draws 0 to 4, up to container; above 300, the value 5 adds
             // house. The smalllight tag is never drawn here, so such objects are eaten only on
             // chance contact.
             int RandomInt = UnityEngine.Random.Range(0, EnemeyCounter1 > 300 ? 6 : 5);

           if(RandomInt == 0)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("box");
           }
           else if(RandomInt == 1)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("trash");
           }
           else if(RandomInt == 2)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("car");
           }
            else if(RandomInt == 3)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("tree");
           }
           else if(RandomInt == 4)
           {
               eatObjects = GameObject.FindGameObjectsWithTag("container");
           }
           else
           {
               eatObjects = GameObject.FindGameObjectsWithTag("house");
           }
        }
            
        // Squared distances keep the same order as real ones without a square root; the strict
        // comparison keeps the first of equally near objects, and inactive objects are skipped.
        foreach (GameObject obj in eatObjects)
        {
           
                Vector3 diff = obj.transform.position - position;
            float curDistance = diff.sqrMagnitude;
            if (curDistance < distance && obj.activeInHierarchy)
            {
               

                closest = obj.gameObject;
                distance = curDistance;
            }
                
            

        }
        // When every candidate is inactive or none carries the chosen tag, the current target is
        // kept, and LateUpdate chooses again while it is inactive.
        return closest != null ? closest : currentMovementPoint.gameObject;
    }
    public Text AiName;
    /// <summary>
    /// Handles every contact: the three player blocks differ only in the dead prefab and shared
    /// slots they use, the layer-12 block settles rival fights by score, and the tag chain eats
    /// pickups once the score passes each tag's threshold.
    /// </summary>
    void OnCollisionEnter( Collision col)
    {
        if(col.gameObject.tag == "Player" && gameObject.tag == "Enemy1")
        {
            // The side whose squared world scale is smaller loses; equal sizes trigger neither
            // branch.
            if(gameObject.transform.lossyScale.sqrMagnitude < col.gameObject.transform.lossyScale.sqrMagnitude)
            {
                
                  // Leaves a dead copy at this rival's local position and scale; deactivating the
                  // rival then fires OnDisable, which reports its final score.
                  GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead1, transform.localPosition,     transform.localRotation);
                  dead.transform.localScale = this.gameObject.transform.localScale;
                    this.gameObject.SetActive(false);
                    GameplayScript_Handler.gsh.oneEn = true;
                    GameplayScript_Handler.gsh.nameOne = SelectedName;
                    GameplayScript_Handler.gsh.scoreOne = EnemeyCounter1;
            }
            // The player loses only when this rival is larger, has not already counted a kill, and
            // is not running the rewarded countdown.
            if( gameObject.transform.lossyScale.sqrMagnitude > col.gameObject.transform.lossyScale.sqrMagnitude && !onceRew && !stopTimer)
            {
               onceRew = true;
                        

                    // The stored player choice from 0 to 4 picks the matching dead prefab; any
                    // other value spawns no dead copy, but the player is still deactivated.
                    if(PlayerPrefs.GetInt("currentSelectedPlayer")== 0)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead1, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 1)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead2, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 2)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead3, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 3)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead4, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 4)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead5, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    col.gameObject.SetActive(false);
                    // The rewarded panel appears three seconds later, when stopTimer also starts
                    // the spinner in LateUpdate.
                    StartCoroutine(RewardedCorrotine());
            }

        }
        // Same as the Enemy1 block, but with Dead2 and the second shared slots.
        if(col.gameObject.tag == "Player" && gameObject.tag == "Enemy2")
        {
            if(gameObject.transform.lossyScale.sqrMagnitude < col.gameObject.transform.lossyScale.sqrMagnitude)
            {
                
                  GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead2, transform.localPosition,     transform.localRotation);
                    dead.transform.localScale = this.gameObject.transform.localScale;
                     this.gameObject.SetActive(false);
                    GameplayScript_Handler.gsh.TwoEn = true;
                    GameplayScript_Handler.gsh.nameTwo = SelectedName;
                     GameplayScript_Handler.gsh.scoreTwo = EnemeyCounter1;
            }
              if( gameObject.transform.lossyScale.sqrMagnitude > col.gameObject.transform.lossyScale.sqrMagnitude && !onceRew  && !stopTimer)
            {
                onceRew = true;
                    if(PlayerPrefs.GetInt("currentSelectedPlayer")== 0)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead1, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 1)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead2, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;

                                            }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 2)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead3, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 3)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead4, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 4)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead5, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    col.gameObject.SetActive(false);
                    StartCoroutine(RewardedCorrotine());
             }

        }
        // Same as the Enemy1 block, but with Dead3 and the third shared slots.
        if(col.gameObject.tag == "Player" && gameObject.tag == "Enemy3")
        {
            if(gameObject.transform.lossyScale.sqrMagnitude < col.gameObject.transform.lossyScale.sqrMagnitude)
            {
              GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead3, transform.localPosition,     transform.localRotation);
              dead.transform.localScale = this.gameObject.transform.localScale;
              this.gameObject.SetActive(false);
                    GameplayScript_Handler.gsh.ThreeEn = true;
                    GameplayScript_Handler.gsh.nameThree = SelectedName;
                    GameplayScript_Handler.gsh.scoreThree = EnemeyCounter1;
              
            }
            if( gameObject.transform.lossyScale.sqrMagnitude > col.gameObject.transform.lossyScale.sqrMagnitude && !onceRew  && !stopTimer)
            {
                onceRew = true;
                    
                    
                    if(PlayerPrefs.GetInt("currentSelectedPlayer")== 0)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead1, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;

                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 1)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead2, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;

                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 2)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead3, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 3)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead4, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    else if(PlayerPrefs.GetInt("currentSelectedPlayer")== 4)
                    {
                        GameObject dead =  Instantiate(GameplayScript_Handler.gsh.Dead5, col.transform.localPosition,     col.transform.localRotation);
                          dead.transform.localScale = col.gameObject.transform.localScale;
                    }
                    col.gameObject.SetActive(false);
                    StartCoroutine(RewardedCorrotine());
                

            }
        }
        // Layer 12 is treated as another rival, so its object must carry this component. Both
        // rivals receive this call; only the one with the higher score acts, and equal scores
        // leave both alive.
        if(col.gameObject.layer == 12 )
        {
            if(this.EnemeyCounter1 > col.gameObject.GetComponent<BasicEnemyAI_Handler>().EnemeyCounter1)
            {
                if(col.gameObject.tag == "Enemy1")
                 {
                    // SendMessage runs the other rival's own storeData method, so its name and
                    // score, not this one's, fill the shared slot before it is deactivated.
                    col.gameObject.SendMessage("storeData1");
                 }
                  else if(col.gameObject.tag == "Enemy2")
                 {
                   col.gameObject.SendMessage("storeData2");
                 }
                 else if(col.gameObject.tag == "Enemy3")
                 {
                  col.gameObject.SendMessage("storeData3");
                 }
                 col.gameObject.SetActive(false);

                
            }
            



        }
        
        // Eating: the pickup is parented to this rival, its collider is turned off so it is not
        // hit again, and it loses its tag so neither this chain nor the tag search finds it again.
        // Points: box 3, trash 4, car 6, tree 8, container 10, smalllight 12, house 20.
        if(col.gameObject.CompareTag("box"))
        {
            
            
            col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;

            // SetParent keeps the world scale by default, so localScale is now relative to this
            // rival and the 0.8 comes off that relative value.
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
           

            col.gameObject.tag = "Untagged";
            EnemeyCounter1 += 3;
            counter++;
            // Example: on the fifth meal the counter goes back to 0 and the scale grows by 0.2 on
            // each axis.
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
            
           
            // The eaten object stays active for five more seconds, so LateUpdate would not replace
            // it as a target; the search runs here instead.
            currentMovementPoint = closestObjectSmall().transform;

             if(this.gameObject.tag == "Enemy1")
             {
                 // Each coroutine keeps the object it was started for, so a second meal within
                 // five seconds does not leave the first one active.
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }

           
             GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 3);

        }
       
        else if(col.gameObject.CompareTag("car"))
        {

            // Cars, like the bigger tags below, are left alone until the score clears the
            // threshold; such a contact changes nothing.
            if(EnemeyCounter1 > 40)
            {
                 
            col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1+= 6;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
           
           
            currentMovementPoint = closestObjectSmall().transform;
             GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 6);
               if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }

            }
           


        }
         else if(col.gameObject.CompareTag("tree"))
        {

            if(EnemeyCounter1 > 60)
            {
                 
            col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1+= 8;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
           
           
            currentMovementPoint = closestObjectSmall().transform;
            GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 8);
              if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }
           


            }
        

        }

        else if(col.gameObject.CompareTag("trash"))
        {
            // Trash, like box, has no score threshold.
            col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1+=4;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
            
           
            
            currentMovementPoint = closestObjectSmall().transform;
            GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 4);
              if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }
           


        }

       
        else if(col.gameObject.CompareTag("container"))
        {
            // Example: at a score of 100 a container is not eaten; at 101 it is, and the score
            // becomes 111.
            if(EnemeyCounter1 > 100)
            {
                col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1+=10;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
           
           
            currentMovementPoint = closestObjectSmall().transform;
             GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 10);
             if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }
            }
            


        }
         else if(col.gameObject.CompareTag("smalllight"))
        {

            // Smalllight needs a score above 110 and gives 12 points.
            if(EnemeyCounter1 > 110)
            {
                 col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1 += 12;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
            
           
           currentMovementPoint = closestObjectSmall().transform;
            GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 12);
              if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }
            }
           


        }
         else if(col.gameObject.CompareTag("house"))
        {
            // Houses need a score above 300; eating one at 301 raises the score to 321.
            if(EnemeyCounter1 > 300)
            {
                 col.gameObject.transform.SetParent(this.gameObject.transform);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.gameObject.transform.localScale -= new Vector3(0.8f, 0.8f, 0.8f);
            
            col.gameObject.tag = "Untagged";
            EnemeyCounter1+= 20;
            counter++;
            if(counter == 5)
            {
                counter = 0;
                if(!reachedMaxSize)
                {
                    this.gameObject.transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
                }
                

            }
           
            
            currentMovementPoint = closestObjectSmall().transform;

            GameplayScript_Handler.gsh.AddAndDisplay(SelectedName, 20);
              if(this.gameObject.tag == "Enemy1")
             {
                 ai1 = col.gameObject;
                 StartCoroutine(offGameObj1());
                
             }

              else if(this.gameObject.tag == "Enemy2")
             {
                  ai2 = col.gameObject;
                 StartCoroutine(offGameObj2());
                 
             }
              else if(this.gameObject.tag == "Enemy3")
             {
                  ai3 = col.gameObject;
                 StartCoroutine(offGameObj3());
                 
             }
            }
            


        }
        
      
    }
    /// <summary>
    /// Hand-off slots: each meal stores the eaten object in the slot matching this rival's tag, and
    /// the matching offGameObj coroutine copies it out before waiting.
    /// </summary>
    GameObject ai1,
    ai2,
    ai3;

    public string PlayerName;

    public void FinalShow()
    {  
    }

    /// <summary>
    /// Starts once per player kill, since onceRew blocks a second start; WaitForSeconds counts
    /// scaled time.
    /// </summary>
    IEnumerator RewardedCorrotine()
    {
         yield return new WaitForSeconds(3f);
        GameplayScript_Handler.gsh.rewardedAd.SetActive(true);
        stopTimer = true;
    }
    

    /// <summary>
    /// Runs after every Update: it drives the revive spinner while stopTimer is set and replaces a
    /// target that has gone inactive.
    /// </summary>
    void LateUpdate()
    {

        if(stopTimer)
        {
            if(!stopSpinner)
            {
                 // The fill grows per frame, not per second. Example: from 0, about 166 frames
                 // pass 0.99, near 2.8 seconds at 60 frames per second.
                 GameplayScript_Handler.gsh.spinnerImage.fillAmount += 0.006f;
            }
           
            
            // Revive: restores the player model at scale 1, hides the panel, sets the time scale
            // to 1, empties the spinner and starts Res, which lets this rival kill again five
            // seconds later.
            if( GameplayScript_Handler.gsh.spinnerImage.fillAmount > 0.99f )
             {
                
                LevelModel_Handler.lvl.CurrentSelected.transform.localScale = new Vector3(1f, 1f, 1f);
                LevelModel_Handler.lvl.CurrentSelected.SetActive(true);
                GameplayScript_Handler.gsh.rewardedAd.SetActive(false);
                Time.timeScale = 1f;
                stopTimer = false;
                GameplayScript_Handler.gsh.spinnerImage.fillAmount = 0;
                StartCoroutine(Res());
                CollisionFunctionality.cf.ResetPlayer();
             }
        }
        // An object swallowed by another eater ends up inactive, so the target is re-chosen as
        // soon as it disappears.
        if(!this.currentMovementPoint.gameObject.activeInHierarchy)
        {
             currentMovementPoint = closestObjectSmall().transform;
        }
        
        
    }

    public IEnumerator Res()
    {
        yield return new WaitForSeconds(5f);
        onceRew = false;
    }


    /// <summary>
    /// Deactivating the eaten object also makes it invalid as a target, so any rival still heading
    /// for it re-chooses in LateUpdate.
    /// </summary>
    IEnumerator offGameObj1()
    {
        GameObject eaten = ai1;
        yield return new WaitForSeconds(5f);
        eaten.SetActive(false);
        
    }

    IEnumerator offGameObj2()
    {
        GameObject eaten = ai2;
        yield return new WaitForSeconds(5f);
        eaten.SetActive(false);
        
    }

    IEnumerator offGameObj3()
    {
        GameObject eaten = ai3;
        yield return new WaitForSeconds(5f);
        eaten.SetActive(false);
        
    }


    /// <summary>
    /// Called through SendMessage by a rival with a higher score just before this one is
    /// deactivated; it writes the same data as the Enemy1 player-kill branch.
    /// </summary>
    public void storeData1()
    {
         GameplayScript_Handler.gsh.oneEn = true;
                    GameplayScript_Handler.gsh.nameOne = SelectedName;
                    GameplayScript_Handler.gsh.scoreOne = EnemeyCounter1;
    }
    public void storeData2()
    {
        
                    GameplayScript_Handler.gsh.TwoEn = true;
                    GameplayScript_Handler.gsh.nameTwo = SelectedName;
                    GameplayScript_Handler.gsh.scoreTwo = EnemeyCounter1;
    }

    public void storeData3()
    {
         GameplayScript_Handler.gsh.ThreeEn = true;
                    GameplayScript_Handler.gsh.nameThree = SelectedName;
                    GameplayScript_Handler.gsh.scoreThree = EnemeyCounter1;

    }

    /// <summary>
    /// Runs on every deactivation, whether by the player, by another rival or by anything else, so
    /// each loss reports the score reached.
    /// </summary>
    void OnDisable()
    {
       GameplayScript_Handler.gsh.LevelcompleteScore(SelectedName,EnemeyCounter1);
    }
    
}
