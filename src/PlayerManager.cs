/*
 * Drives one conveyed or falling object and its payout. Non-Player objects get a random push at
 * start and are destroyed at a "Stop" trigger. Any object reaching a "coins" trigger adds its
 * saved value to the "coinsCounter" pref, raises the crush counters and may unlock daily-reward
 * days, then destroys itself, and its parent once that parent is empty. Player-tagged objects slow
 * down in "Gravity" zones and recover at "GravityStop". Touching the object named "Convoyeur" sets
 * coll, after which Update sets the velocity every frame.
 */
using LionKit;
using UnityEngine;
using UnityEngine.Advertisements;

using UnityEngine.UI;

public class PlayerManager : MonoBehaviour
{
    public GameObject BallScratch;

    public GameObject textO;
    /// <summary>
    /// Suffix of the "valueItems" pref key, read in Start and again on payout.
    /// </summary>
    public int nbr;
    public bool coll;
    public float value;
    float timeForce;
    int nbrColl;
    private float items;
    public GameObject Splash;

    public int stage;

    

   public Sprite cadeau;
    // Start is called before the first frame update
    void Start()
    {
        // On stage 1, non-Player objects start as triggers so they pass through colliders; the
        // second "GravityStop" branch of OnTriggerEnter2D makes them solid again.
        if (stage==1 && gameObject.tag!="Player")
        {
            GetComponent<Collider2D>().isTrigger = true;  
        }
        if (PlayerPrefs.GetInt("Select")==11 && gameObject.tag == "Player")
        {
        GetComponent<SpriteRenderer>().sprite = cadeau;
        }    

        // A key that was never saved reads as 0.
        value = PlayerPrefs.GetFloat("valueItems"+nbr);

        if (nbr==0)
        {
                 // With no "Items0" pref saved, item 0 pays 2.
                 if (PlayerPrefs.GetInt("Items"+0)==0)
                {
                    value=2;
                }
        }    

        items = PlayerPrefs.GetInt("Items");

    if (gameObject.tag!="Player")
        {
        // Integer Random.Range excludes its maximum, so each force axis lies in -300..299.
        int x = Random.Range(-300,300);
        int y = Random.Range(-300,300);
        GetComponent<Rigidbody2D>().AddForce (new Vector2 (x, y));
        }
    else if(items >=1)
        {
        // The Player object is offset once, by up to 0.6 on x and 0.8 on y, when at least one item
        // is recorded.
        transform.position = new Vector3(transform.position.x+ Random.Range(-0.6f,0.6f), transform.position.y+Random.Range(-0.8f,0.8f), transform.position.z);
        }
    }

    void Update()
    {
        // coll is never cleared here, so from the first conveyor contact the velocity is forced
        // every frame to (0.35 × timeForce, 0), which cancels any vertical speed; e.g. a stage
        // timeForce of 2 gives (0.7, 0).
        if (coll ==true)
        {   
            timeForce = PlayerPrefs.GetFloat("timeForce"+stage);
            GetComponent<Rigidbody2D>().velocity = new Vector2 (0.35f,0) * timeForce;
        }
    }
     void OnTriggerEnter2D(Collider2D collision) {
         if (collision.gameObject.tag=="Stop")
         {
            if (gameObject.tag!="Player")
               { 
                  GameObject parent = transform.parent.gameObject;
                    // Destroy takes effect at the end of the frame, so this object still counts
                    // among the children, and a count of 1 means it is the last one and the parent
                    // goes too. Non-Player objects must have a parent here.
                    if (parent.transform.childCount <=1)
                    {
                        Destroy (parent);
                    }
               }
               Destroy (gameObject);
        }

        // Reaching "coins" pays out. The value is re-read here so upgrades bought after Start are
        // used; with none saved, the value from Start stays. The floating text is parented with
        // worldPositionStays false so it takes the UI container's layout.
        if (collision.gameObject.tag=="coins")
        {
        value = PlayerPrefs.GetFloat("valueItems"+nbr, value);

        GameObject valueText =  Instantiate(textO, new Vector3(0f,0f,0f), Quaternion.identity);
        valueText.transform.SetParent(GameObject.Find("CoinsAnim").transform,false);

                // Doubling applies to both the floating text and the saved total: a value of 2
                // adds 4 coins.
                if (AdsX2.doubleMoney == true)
                {
                    valueText.GetComponent<ValueText>().value = value*2;
                    float coinsCounter= PlayerPrefs.GetFloat("coinsCounter");
                    coinsCounter += (value*2);
                    PlayerPrefs.SetFloat("coinsCounter",coinsCounter);

                }
                else
                {
                    valueText.GetComponent<ValueText>().value = value;
                    float coinsCounter= PlayerPrefs.GetFloat("coinsCounter");
                    coinsCounter += value;
                    PlayerPrefs.SetFloat("coinsCounter",coinsCounter);

                }
              
        int itemsCrush = PlayerPrefs.GetInt("itemsCrush");
        int itemsCrushed = PlayerPrefs.GetInt("itemsCrushed");
        
        // Both crush counters grow by 2 while the level-up boost is on, otherwise by 1.
        if (AdsLevelUp.levelUp == true)
        {
           itemsCrushed+=2;
           itemsCrush+=2;
            PlayerPrefs.SetInt("itemsCrush",itemsCrush);
            PlayerPrefs.SetInt("itemsCrushed",itemsCrushed);
        }
        else
        {
           itemsCrushed+=1;
           itemsCrush+=1;
        PlayerPrefs.SetInt("itemsCrush",itemsCrush);
        PlayerPrefs.SetInt("itemsCrushed",itemsCrushed); 

        }

            // Day 8 unlocks once, at 500000 crushed. Below that count, or once its flag is set,
            // the else branch unlocks day 4 once from 50000, so a count of 60000 unlocks only day
            // 4.
            if(itemsCrushed>=500000 && PlayerPrefs.GetInt("Achete"+8)==0)  
            {
                PlayerPrefs.SetInt("Achete"+8, 1);
                Camera.main.GetComponent<DailyReward>().UnlockDay8();
            }
            else
            {
                if(itemsCrushed>=50000)  
                {

                    if (PlayerPrefs.GetInt("Achete"+4)==0)
                    {
                    PlayerPrefs.SetInt("Achete"+4, 1);
                    Camera.main.GetComponent<DailyReward>().UnlockDay4();
                    }
                }
            }
      

         
          if (gameObject.tag!="Player")
         { 
            GameObject parent = transform.parent.gameObject;
            if (parent.transform.childCount <=1)
            {
            Destroy(parent);
            }
         }
            Destroy (gameObject);
        }
            if (collision.gameObject.tag=="Gravity")
            {
                if (gameObject.tag =="Player")
                {
                    // Entering a gravity zone quarters the speed and weakens gravity; leaving it
                    // doubles the speed. A body entering at 8 units/s moves at 2 inside and leaves
                    // at 4, plus whatever gravity added.
                    GetComponent<Rigidbody2D>().velocity = (GetComponent<Rigidbody2D>().velocity)/4;
                    GetComponent<Rigidbody2D>().gravityScale =0.2f;
                }

            }

            if (collision.gameObject.tag=="GravityStop")
            {
                if (gameObject.tag =="Player")
                {
                    GetComponent<Rigidbody2D>().velocity = (GetComponent<Rigidbody2D>().velocity)*2;
                    GetComponent<Rigidbody2D>().gravityScale =1;
                }

            }
            if (collision.gameObject.tag=="GravityStop")
            {
                if (gameObject.tag !="Player" && stage ==1)
                {
                    GetComponent<Collider2D>().isTrigger = false; 
                } 
            }
    }

    private void OnCollisionEnter2D(Collision2D collision)
    {

        // nbrColl stops a second Destroyer contact from spawning a second BallScratch. Destroy is
        // deferred, so transform.position is still valid for the spawn.
        if (collision.gameObject.tag=="Destroyer" && gameObject.tag =="Player" && nbrColl==0){
            Destroy (gameObject);
            Instantiate (BallScratch, transform.position, Quaternion.identity);
            nbrColl++;
                // A "Vib" of 0 means vibration is on.
                if (PlayerPrefs.GetInt("Vib")==0)
                {
                    if( iOSHapticFeedback.Instance.IsSupported() )
                    {  
                        iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactMedium);
                    }
                }
           

        }

        if (collision.gameObject.name=="Convoyeur")
        {
            coll=true;
        }
    }
}
