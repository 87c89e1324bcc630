/*
 * Grows the player object as it absorbs tagged objects it bumps into, and keeps its score and a
 * fill bar. Each accepted collision adds points, adds 0.2 to the fill, strips the object's
 * Rigidbody and collider, parents it under parentSet and reports the points to
 * GameplayScript_Handler.gsh. When the fill passes 0.9, IncreaseSize is set and the next
 * FixedUpdate grows the scale by 0.2 and empties the fill. Update caps the scale at
 * MaxPossibleSize. Start needs GameplayScript_Handler.gsh to be set, and FixedUpdate needs
 * CubeController.CC.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CollisionFunctionality : MonoBehaviour {
    public GameObject[] stag;
    public GameObject parentSet;
    public Rigidbody currentRig;
    private int counter;
    private int indexCounter;
    public bool IncreaseSize;
    public Vector3 maxScale;
    public Vector3 MaxPossibleSize;
    public List<GameObject> Attachedlist;
    public Image Size;
    public int scoreCounter;
    public Text PlayerPoints;
    private bool ScaleIncrease;
    public static CollisionFunctionality cf;
    public string PlayerName;
    public Text nameShow;
    public AudioSource Sounds;
    public AudioClip levelUp;
    public AudioClip Death;
    public AudioClip Consume;

    // Start is called before the first frame update
    void Start()
    {
        // Only the first instance to run Start becomes cf; later instances leave it pointing to
        // the first one.
        if(cf == null)
        {
            cf = this;
        }
        indexCounter = 0;
        // The starting score and the points text come from the shared handler, not from this
        // object's own fields.
        scoreCounter = GameplayScript_Handler.gsh.Playercounter;
        PlayerPoints = GameplayScript_Handler.gsh.Points;

        PlayerName = GameplayScript_Handler.gsh.PlayerName;
        nameShow.text = PlayerName.ToString();
        Sounds = GameplayScript_Handler.gsh.Sounds;
        // Registers the name with zero points, so the player is listed before anything is
        // absorbed.
        GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 0);
    }
    // Update is called once per frame
    void Update()
    {
        // Once the x scale reaches the cap, the scale is pinned to MaxPossibleSize, IncreaseSize
        // is cleared and the fill is emptied. This runs every frame, so no later growth step can
        // push the scale past the cap.
        if (transform.localScale.x >= MaxPossibleSize.x)
        {
            this.transform.localScale = MaxPossibleSize;
            IncreaseSize = false;
            this.Size.fillAmount = 0;
            Debug.Log("MAxSizeAchieved");
        }
    }

    void FixedUpdate()
    {
        // Applies one growth step per raised flag. For example, a scale of 1 becomes 1.2, and the
        // flag is cleared so the step is not repeated.
        if (IncreaseSize)
        {
            Size.fillAmount = 0;
            transform.localScale += new Vector3(0.2f, 0.2f, 0.2f);
            CubeController.CC.Arrow.transform.localScale = new Vector3(1, 1, 1);
            IncreaseSize = false;

            // When the scale reaches the next threshold, the camera's field of view widens by 20
            // and the threshold rises by 0.4. With maxScale.x at 2, a scale of 2 triggers this and
            // moves the threshold to 2.4, which is two growth steps away.
            if (this.transform.localScale.x >= maxScale.x)
            {
                GameplayScript_Handler.gsh.cam.fieldOfView += 20;
                maxScale += new Vector3(0.4f, 0.4f, 0.4f);
            }

        }
    }

    void LateUpdate()
    {
        if (IncreaseSize)
        {
        }
    }
    /// <summary>
    /// Points and the score a player needs, by tag: box gives 3 and trash gives 4 at any score; car
    /// gives 6 above 40, tree 8 above 60, container 10 above 100, smalllight 12 above 110, house 20
    /// above 300. The limits are strict, so a car hit at exactly 40 is not absorbed. Other tags,
    /// and objects hit below their limit, are left alone.
    /// </summary>
    private void OnCollisionEnter(Collision col)
    {

        if (col.gameObject.CompareTag("box"))
        {
            scoreCounter = scoreCounter + 3;

            // Starting from an empty fill, hits give 0.2, 0.4, 0.6, 0.8 and then 1.0, so only the
            // fifth hit passes 0.9.
            Size.fillAmount += 0.2f;
            // The object shrinks by 0.6 on each axis and is destroyed 10 seconds later while it is
            // carried.
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                // parentSet is detached and then placed under this transform again; by Unity's
                // default it keeps its world position.
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            // With its Rigidbody removed and its collider off, the absorbed object stops being
            // simulated and cannot start more collisions. It then rides along under parentSet.
            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            // The handler gets the same points that were just added to scoreCounter.
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 3);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("car") && scoreCounter>40)
        {
            // Follows the same steps as the box branch; only the points and the score limit
            // differ.
            scoreCounter = scoreCounter + 6;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 6);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("tree")&& scoreCounter>60)
        {
            // Trees are accepted only when the score is above 60.
            scoreCounter = scoreCounter + 8;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 8);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("trash"))
        {
            scoreCounter = scoreCounter + 4;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 4);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("container") && scoreCounter>100)
        {
            // Containers are accepted only when the score is above 100.
            scoreCounter = scoreCounter + 10;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 10);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("smalllight") && scoreCounter>110)
        {
            // Small lights are accepted only when the score is above 110.
            scoreCounter = scoreCounter + 12;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 12);
            Sounds.PlayOneShot(Consume);
        }
        else if (col.gameObject.CompareTag("house") && scoreCounter>300)
        {
            // Houses are accepted only above 300, the highest limit here.
            scoreCounter = scoreCounter + 20;

            Size.fillAmount += 0.2f;
            col.gameObject.transform.localScale -= new Vector3(0.6f, 0.6f, 0.6f);
            Destroy(col.gameObject, 10);

            if (Size.fillAmount > 0.9f)
            {
                IncreaseSize = true;
                parentSet.transform.parent = null;
                parentSet.transform.parent = this.transform;
                Sounds.PlayOneShot(levelUp);
            }

            currentRig = col.gameObject.GetComponent<Rigidbody>();
            Destroy(currentRig);
            col.gameObject.GetComponent<Collider>().enabled = false;
            col.transform.SetParent(parentSet.transform);
            GameplayScript_Handler.gsh.AddAndDisplay(PlayerName, 20);
            Sounds.PlayOneShot(Consume);
        }

    }

    /// <summary>
    /// Sends the final local score to the handler and to the leaderboard entry named by
    /// GPGSIds.leaderboard_highest_score.
    /// </summary>
    public void completeScore()
    {
        GameplayScript_Handler.gsh.AddAndDisplayComeplete(PlayerName, scoreCounter);
        LeaderBoardHandler.leaderBoardHandler.addScoreToLeaderBoard(GPGSIds.leaderboard_highest_score, scoreCounter);
    }

    /// <summary>
    /// Removes the name's entry and adds it again with zero points, then empties the fill.
    /// scoreCounter and the scale are left as they are.
    /// </summary>
    public void ResetPlayer()
    {

        GameplayScript_Handler.gsh.removeName(PlayerName);
        GameplayScript_Handler.gsh.AddAndDisplay(PlayerName,0);
        Size.fillAmount = 0;
    }
}
