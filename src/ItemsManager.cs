/*
 * Runs one buyable, levelled item button in an upgrade list and keeps all of its state in
 * PlayerPrefs under keys ending in nbr: Items, priceItems, valueItems, nbrUp, nbrToUp and finish.
 * Start reads those keys and redraws the button. It picks the locked, unlocked or maxed look,
 * lights the stars and the progress fill for the level milestones 4, 10 and 21, and writes the
 * value and price texts shortened with K, M, B, T and aa to ee suffixes. Update reads the
 * coinsCounter key every frame and switches whether the button can be pressed. Buy spends coins,
 * writes the next level, price, value and progress keys, then calls Start again so the display
 * follows them. Awake runs first, so beginprice keeps the inspector price before Update replaces
 * price with the stored one.
 */
using Facebook.Unity;
using UnityEngine;
using UnityEngine.UI;

public class ItemsManager : MonoBehaviour
{
    /// <summary>
    /// Update and Buy overwrite this with the stored priceItems value, so after Awake it only
    /// mirrors PlayerPrefs; the inspector price lives on in beginprice.
    /// </summary>
    public float price;
    /// <summary>
    /// Base value per level. It is never overwritten from PlayerPrefs. Buy stores this value times
    /// the new level, so with value 5 the stored value is 5 at level 1 and 15 at level 3. Start
    /// shows this field only while no positive value is stored.
    /// </summary>
    public float value;
    /// <summary>
    /// Base for every price: the stored price at level L is beginprice * (L + 1). With beginprice
    /// 100, unlocking stores 200 and the upgrade from level 3 to level 4 stores 500.
    /// </summary>
    public float beginprice;
    /// <summary>
    /// Suffix of every per-item PlayerPrefs key, so two buttons with the same nbr read and write
    /// one shared saved state. Start unlocks items 0 and 9 for free.
    /// </summary>
    public int nbr;
    /// <summary>
    /// ValueText and priceText need a Text component, and Dollar, Icone and Cadre an Image, because
    /// Start and Update fetch these with GetComponent and use the result directly.
    /// </summary>
    public GameObject ValueText;
    public GameObject priceText;
    public GameObject Validate;
    public GameObject Fleche;
    private float bbUnit;
    public GameObject Dollar;
    /// <summary>
    /// Item carries the Animator whose ItemsUpgarde clip plays on each successful purchase.
    /// </summary>
    public GameObject Item;
    public GameObject Cadre;
    /// <summary>
    /// Colours for the different looks: cadreLock and cadreUnlock tint the frame, Yellow marks a
    /// locked item the player can afford, and Desactivate and Desactivate2 grey out the button,
    /// dollar icon and price text. Desactivate also tints a maxed item.
    /// </summary>
    public Color cadreUnlock;
    public Color cadreLock;
    public Color Yellow;
    public Color Desactivate;
    public Color Desactivate2;
    public GameObject Icone;
    public Text Titre;
    public GameObject Particule;

    /// <summary>
    /// Tutorial panels; Buy uses indices 0 to 2, so the array needs at least three entries.
    /// </summary>
    public GameObject[] Tuto;
    public GameObject Alerte;

    /// <summary>
    /// Star images. Index 0 shows once the item is unlocked, and indices 1 to 3 turn white at
    /// levels 4, 10 and 21, so at least four entries are needed.
    /// </summary>
    public GameObject[] Etoile;
    /// <summary>
    /// Its Animator plays the EtoileReward clip once per milestone, when Start finds the level
    /// exactly on that milestone.
    /// </summary>
    public GameObject EtoileReward;

    /// <summary>
    /// nbrUp counts upgrades since the last milestone and nbrToUp is how many fill the bar. Start
    /// and Buy reload both from PlayerPrefs, so these fields are only working copies.
    /// </summary>
    int nbrUp;
    int nbrToUp;
    /// <summary>
    /// Current level from the Items key: 0 is locked, 1 to 21 can be upgraded, and 22 or more is
    /// maxed.
    /// </summary>
    int items,itemsNumber;

    /// <summary>
    /// Progress bar, filled in Start to nbrUp / nbrToUp.
    /// </summary>
    public Image Fill;

    /// <summary>
    /// Suffix of the ItemsNumber counter, which Buy raises by one each time this item is unlocked.
    /// </summary>
    public int stage;


    /// <summary>
    /// Runs before any Update, so price still holds the inspector value here. Saving it in
    /// beginprice gives Buy a fixed base once Update starts copying the stored price into price.
    /// </summary>
    void Awake()
    {
        beginprice = price;
    }
    /// <summary>
    /// Rebuilds the whole button from PlayerPrefs. Unity calls it once, and Buy calls it again
    /// after each purchase, so every step must give the same result when repeated.
    /// </summary>
    void Start()
    {
        // Scale base for the "bb" tier and above, 1e18. The float literal is rounded, so the tier
        // boundaries are approximate. For example, 1000 * bbUnit is about 1e21, the first "cc"
        // value.
        bbUnit = 1000000000000000000;
        // Progress and level are read before the free unlock below. On the first run for items 0
        // or 9 they therefore still hold 0, and the bar and stars only catch up on the next Start
        // call.
        nbrUp = PlayerPrefs.GetInt("nbrUp" + nbr.ToString());
        nbrToUp = PlayerPrefs.GetInt("nbrToUp" + nbr.ToString());
        items = PlayerPrefs.GetInt("Items" + nbr.ToString());


        // Checking nbrToUp first avoids dividing by zero for an item that was never unlocked. For
        // example, nbrUp 2 and nbrToUp 3 give a fill of about 0.67.
        if (nbrToUp > 0)
        {
            Fill.fillAmount = (float)nbrUp / nbrToUp;

            // Stars are lit cumulatively, highest tier first. The reward plays only when the level
            // sits exactly on a milestone and the finish key is one step behind. Advancing finish
            // at once stops it replaying on later Start calls. A level that skips past a milestone
            // lights the star without the reward.
            if (items >= 21)
            {
                Etoile[3].GetComponent<Image>().color = Color.white;
                Etoile[2].GetComponent<Image>().color = Color.white;
                Etoile[1].GetComponent<Image>().color = Color.white;
                if (items == 21 && PlayerPrefs.GetInt("finish" + nbr.ToString()) == 2)
                {
                    EtoileReward.GetComponent<Animator>().Play("EtoileReward");
                    PlayerPrefs.SetInt("finish" + nbr.ToString(), 3);
                }
            }
            else if (items >= 10)
            {
                Etoile[2].GetComponent<Image>().color = Color.white;
                Etoile[1].GetComponent<Image>().color = Color.white;
                if (items == 10 && PlayerPrefs.GetInt("finish" + nbr.ToString()) == 1)
                {
                    EtoileReward.GetComponent<Animator>().Play("EtoileReward");
                    PlayerPrefs.SetInt("finish" + nbr.ToString(), 2);
                }
            }
            else if (items >= 4)
            {
                Etoile[1].GetComponent<Image>().color = Color.white;
                if (items == 4 && PlayerPrefs.GetInt("finish" + nbr.ToString()) == 0)
                {
                    EtoileReward.GetComponent<Animator>().Play("EtoileReward");
                    PlayerPrefs.SetInt("finish" + nbr.ToString(), 1);
                }
            }
        }

        // GetFloat returns 0 when the key is unset, so a new item gets its inspector price saved
        // here. The price text below and the check in Update then have a real price to use.
        if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) <= 0)
        {
            PlayerPrefs.SetFloat("priceItems" + nbr.ToString(), price);

        }
        // Items 0 and 9 start unlocked at level 1 with a progress target of 3. This is written
        // only while their Items key is still 0. The key built with the literal matches the one
        // built from nbr, because nbr equals that literal.
        if (nbr == 0)
        {
            if (PlayerPrefs.GetInt("Items" + 0) == 0)
            {
                Debug.Log("O passe à 1");
                PlayerPrefs.SetInt("Items" + nbr.ToString(), 1);
                PlayerPrefs.SetFloat("priceItems" + nbr.ToString(), price);
                PlayerPrefs.SetFloat("valueItems" + nbr.ToString(), value);
                PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 3);

            }

        }
        if (nbr == 9)
        {
            if (PlayerPrefs.GetInt("Items" + 9) == 0)
            {
                Debug.Log("O passe à 1");
                PlayerPrefs.SetInt("Items" + nbr.ToString(), 1);
                PlayerPrefs.SetFloat("priceItems" + nbr.ToString(), price);
                PlayerPrefs.SetFloat("valueItems" + nbr.ToString(), value);
                PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 3);

            }

        }



        // Levels 1 to 21 get the unlocked look, and the first star shows from here on.
        if (PlayerPrefs.GetInt("Items" + nbr.ToString()) > 0 && PlayerPrefs.GetInt("Items" + nbr.ToString()) < 22)
        {
            Fleche.SetActive(true);
            GetComponent<Image>().color = Color.white;
            Cadre.GetComponent<Image>().color = cadreUnlock;
            priceText.GetComponent<Text>().color = Color.black;
            Dollar.GetComponent<Image>().color = Color.white;
            Titre.color = Color.white;
            Icone.GetComponent<Image>().color = Color.white;
            Etoile[0].SetActive(true);
        }
        else if (PlayerPrefs.GetInt("Items" + nbr.ToString()) >= 22)
        {
            // At 22 or more the item is maxed: the price and dollar icon are hidden, the Validate
            // mark shows and the button is disabled. It stays disabled because Update leaves
            // levels of 22 and above alone.
            priceText.SetActive(false);
            Validate.SetActive(true);
            GetComponent<Button>().interactable = false;
            Fleche.SetActive(false);
            GetComponent<Image>().color = Desactivate;
            Dollar.SetActive(false);
            Titre.color = Color.white;
            Icone.GetComponent<Image>().color = Color.white;
        }
        else if (PlayerPrefs.GetInt("Items" + nbr.ToString()) == 0)
        {
            // Level 0 gets the locked look; Update may later turn it yellow once the player can
            // afford it.
            Fleche.SetActive(false);

            Cadre.GetComponent<Image>().color = cadreLock;
            GetComponent<Button>().interactable = false;
            GetComponent<Image>().color = Color.grey;
            priceText.GetComponent<Text>().color = Desactivate2;
            Dollar.GetComponent<Image>().color = Desactivate;
            Icone.GetComponent<Image>().color = Color.black;
            Etoile[0].SetActive(false);
        }
        else
        {

        }

        // The value text uses the stored value once it is positive, and the inspector value before
        // that. The three branches of a tier share one divisor, so only the tier's lowest bound
        // matters. For example, 2.5e10 divided by 1e9 shows as "$25.00B". The "F" format takes its
        // decimal count from the current culture; it is two in the invariant culture.
        if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) <= 0)
        {
            // Top tier: anything from 1e29 up is still divided by 1e27 and shown in ee, so 5e29
            // reads "$500.00ee". Larger values only lengthen the number before the suffix.
            if (value >= 100000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (value >= 10000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (value >= 1000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (value >= 100000000 * bbUnit)
            {
                // The dd tier starts at 1e24 and divides by 1e24, so 3e25 shows as "$30.00dd".
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (value >= 10000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (value >= 1000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (value >= 100000 * bbUnit)
            {
                // The cc tier starts at 1e21 and divides by 1e21.
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (value >= 10000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (value >= 1000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (value >= 100 * bbUnit)
            {
                // The bb tier divides by bbUnit itself, so 2e18 shows as "$2.00bb".
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (value >= 10 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (value >= 1 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (value >= 100000000000000000)
            {
                // Below the bb tier the bounds are plain literals. The aa tier starts at 1e15 and
                // divides by 1e15, so 3e16 shows as "$30.00aa".
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000000).ToString("F") + "aa";
            }
            else if (value >= 10000000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000000).ToString("F") + "aa";
            }
            else if (value >= 1000000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000000).ToString("F") + "aa";
            }

            else if (value >= 100000000000000)
            {
                // The T tier covers 1e12 up to just under 1e15.
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000).ToString("F") + "T";
            }
            else if (value >= 10000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000).ToString("F") + "T";
            }
            else if (value >= 1000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000000).ToString("F") + "T";
            }
            else if (value >= 100000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000).ToString("F") + "B";
            }
            else if (value >= 10000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000).ToString("F") + "B";
            }
            else if (value >= 1000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000000).ToString("F") + "B";
            }
            else if (value >= 100000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000).ToString("F") + "M";
            }
            else if (value >= 10000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000).ToString("F") + "M";
            }
            else if (value >= 1000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000000).ToString("F") + "M";
            }
            else if (value >= 100000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000).ToString("F") + "K";
            }
            else if (value >= 10000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000).ToString("F") + "K";
            }
            else if (value >= 1000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (value / 1000).ToString("F") + "K";
            }
            else if (value < 1000)
            {
                // Under 1000 no suffix is used and f0 rounds to a whole number, so 999.6 shows as
                // "$1000".
                this.ValueText.GetComponent<Text>().text = "$" + value.ToString("f0");
            }
        }
        else
        {
            // The same tiers as above, applied to the stored value. Each test reads the key again,
            // so the text shows exactly what Buy last wrote.
            if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("F") + "ee";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("F") + "dd";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("F") + "cc";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1 * bbUnit)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / (1 * bbUnit)).ToString("F") + "bb";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000000).ToString("F") + "aa";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000000).ToString("F") + "aa";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000000).ToString("F") + "aa";
            }

            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000).ToString("F") + "T";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000).ToString("F") + "T";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000000).ToString("F") + "T";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000).ToString("F") + "B";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000).ToString("F") + "B";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000000).ToString("F") + "B";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000).ToString("F") + "M";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000).ToString("F") + "M";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000000).ToString("F") + "M";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 100000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000).ToString("F") + "K";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 10000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000).ToString("F") + "K";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) >= 1000)
            {
                this.ValueText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) / 1000).ToString("F") + "K";
            }
            else if (PlayerPrefs.GetFloat("valueItems" + nbr.ToString()) < 1000)
            {
                ValueText.GetComponent<Text>().text = "$" + PlayerPrefs.GetFloat("valueItems" + nbr.ToString()).ToString("f0");
            }
        }
        // The price text uses the same tiers with the f1 format, which gives one decimal. A stored
        // price of 1,240,000 falls in the M tier and shows as "$1.2M".
        if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("f1") + "ee";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("f1") + "ee";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000000 * bbUnit)).ToString("f1") + "ee";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("f1") + "dd";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("f1") + "dd";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000000 * bbUnit)).ToString("f1") + "dd";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("f1") + "cc";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("f1") + "cc";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1000 * bbUnit)).ToString("f1") + "cc";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1 * bbUnit)).ToString("f1") + "bb";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1 * bbUnit)).ToString("f1") + "bb";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1 * bbUnit)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / (1 * bbUnit)).ToString("f1") + "bb";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000000).ToString("f1") + "aa";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000000).ToString("f1") + "aa";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000000).ToString("f1") + "aa";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000).ToString("f1") + "T";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000).ToString("f1") + "T";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000000).ToString("f1") + "T";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000).ToString("f1") + "B";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000).ToString("f1") + "B";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000000).ToString("f1") + "B";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000).ToString("f1") + "M";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000).ToString("f1") + "M";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000000).ToString("f1") + "M";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 100000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000).ToString("f1") + "K";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 10000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000).ToString("f1") + "K";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) >= 1000)
        {
            this.priceText.GetComponent<Text>().text = "$" + (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) / 1000).ToString("f1") + "K";
        }
        else if (PlayerPrefs.GetFloat("priceItems" + nbr.ToString()) < 1000)
        {
            priceText.GetComponent<Text>().text = "$" + PlayerPrefs.GetFloat("priceItems" + nbr.ToString()).ToString("f0");
        }


    }
    // Update is called once per frame
    void Update()
    {
        // Coins and price are read from PlayerPrefs every frame, so the button reacts to a change
        // in those keys within one frame.
        float coins = PlayerPrefs.GetFloat("coinsCounter");

        price = PlayerPrefs.GetFloat("priceItems" + nbr.ToString());
        // A locked item the player can afford turns yellow and can be pressed, so Buy can unlock
        // it. Nothing in Update brings back the locked look if the balance drops again; only Start
        // sets it.
        if (coins >= price && PlayerPrefs.GetInt("Items" + nbr.ToString()) == 0)
        {
            GetComponent<Button>().interactable = true;
            GetComponent<Image>().color = Yellow;
            priceText.GetComponent<Text>().color = Color.black;
            Dollar.GetComponent<Image>().color = Color.white;

            Titre.color = Yellow;
        }
        else
        {

        }
        // For levels 1 to 21 the button follows affordability every frame. With 150 coins and a
        // price of 200 it is greyed out and disabled; at 200 coins it turns white and can be
        // pressed, because the test is >=.
        if (PlayerPrefs.GetInt("Items" + nbr.ToString()) > 0 && PlayerPrefs.GetInt("Items" + nbr.ToString()) < 22)
        {
            Fleche.SetActive(true);
            if (coins >= price)
            {
                GetComponent<Image>().color = Color.white;
                GetComponent<Button>().interactable = true;
                priceText.GetComponent<Text>().color = Color.black;
                Dollar.GetComponent<Image>().color = Color.white;
            }
            else
            {
                GetComponent<Button>().interactable = false;
                GetComponent<Image>().color = Desactivate;
                priceText.GetComponent<Text>().color = Desactivate2;
                Dollar.GetComponent<Image>().color = Desactivate;
            }
        }

    }



    /// <summary>
    /// Purchase handler for this item. It first reloads every value from PlayerPrefs, so it works
    /// from saved values rather than from fields that may be out of date, and it ends by calling
    /// Start to redraw.
    /// </summary>
    public void Buy()
    {
        float coins = PlayerPrefs.GetFloat("coinsCounter");
        price = PlayerPrefs.GetFloat("priceItems" + nbr.ToString());
        nbrUp = PlayerPrefs.GetInt("nbrUp" + nbr.ToString());
        nbrToUp = PlayerPrefs.GetInt("nbrToUp" + nbr.ToString());
        items = PlayerPrefs.GetInt("Items" + nbr.ToString());

        // The tutorial step moves from 2 to 3 on any press. This happens before the coin check, so
        // it also moves on when coins are short. It also turns scrolling back on for the object
        // named PlayerUpgarde, which is looked up by name at call time.
        if(PlayerPrefs.GetInt("Tuto") == 2)
        {
            Tuto[0].SetActive(false);
            Tuto[1].SetActive(true);
            Tuto[2].SetActive(false);
            GameObject.Find("PlayerUpgarde").GetComponent<ScrollRect>().enabled = true;

            PlayerPrefs.SetInt("Tuto", 3);

        }

        // Coins are spent only when they cover the price; otherwise only the tutorial step above
        // can change. The new balance is saved before any level key is written.
        if (coins >= price)
        {
            // Plays the purchase particles; Particule must carry a ParticleSystem.
            Particule.GetComponent<ParticleSystem>().Play();
            coins -= price;

            PlayerPrefs.SetFloat("coinsCounter", coins);
            Item.GetComponent<Animator>().Play("ItemsUpgarde");
            // nbrUp goes up on every purchase. The unlock and milestone branches below overwrite
            // it with 0, so the bar starts again on those levels.
            nbrUp++;
            PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), nbrUp);
            // Level 0 means this purchase unlocks the item. It moves to level 1 with price
            // beginprice * 2, the inspector value, and a progress target of 3 upgrades.
            if (items == 0)
                {
                FB.LogAppEvent("unlocked_newItem");

                PlayerPrefs.SetInt("Items" + nbr.ToString(), 1);
                PlayerPrefs.SetFloat("priceItems" + nbr.ToString(), beginprice * 2);
                PlayerPrefs.SetFloat("valueItems" + nbr.ToString(), value);
                // The GameController on the main camera is restarted by stopping its coroutines
                // and calling its Start directly, after this item's Items key has already been set
                // to 1.
                Camera.main.GetComponent<GameController>().StopAllCoroutines();
                Camera.main.GetComponent<GameController>().Start();
                PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 3);

                // The Items key with no suffix records the nbr of the most recently unlocked item,
                // and ItemsNumber plus stage counts the unlocks in this stage.
                PlayerPrefs.SetInt("Items", nbr);
                PlayerPrefs.SetInt("ItemsNumber" + stage.ToString(), PlayerPrefs.GetInt("ItemsNumber" + stage.ToString()) + 1);

            }
            else
            {
                // Upgrade from level items to items + 1. Price and value grow linearly from the
                // inspector bases. With beginprice 100 and value 5, going from level 2 to level 3
                // stores a price of 400 and a value of 15.
                FB.LogAppEvent("upgrade_Item");
                PlayerPrefs.SetInt("Items" + nbr.ToString(), items + 1);
                PlayerPrefs.SetFloat("priceItems" + nbr.ToString(), beginprice * (2 + items));
                PlayerPrefs.SetFloat("valueItems" + nbr.ToString(), value * (1 + items));
                
                // Milestones are tested on the level before the upgrade, so the bar resets on
                // reaching levels 5, 11 and 22. Traced from the unlock: target 3 fills at level 4,
                // target 5 fills at level 10 and target 10 fills at level 21, matching the star
                // levels in Start. Target 22 is set on reaching the maxed level.
                if (items == 4)
                {
                    PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                    PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 5);
                }
                else if (items == 10)
                {
                    PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                    PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 10);

                }
                else if (items == 21) 
                {
                    PlayerPrefs.SetInt("nbrUp" + nbr.ToString(), 0);
                    PlayerPrefs.SetInt("nbrToUp" + nbr.ToString(), 22);

                }


            }

            // Light haptic feedback fires only when the Vib key is 0 and the haptics instance
            // reports support.
            if (PlayerPrefs.GetInt("Vib") == 0 && iOSHapticFeedback.Instance.IsSupported())
            {
                iOSHapticFeedback.Instance.Trigger(iOSHapticFeedback.iOSFeedbackType.ImpactLight);
            }
            else
            {

            }
            // Redraws from the keys just written. This also lets the star reward in Start fire on
            // the purchase that lands exactly on a milestone level.
            Start();
            

        }
    }

}
