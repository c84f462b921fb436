/*
 * Runs an equipment shop with four categories: balls, rims, lanes and clubs. Each category has a
 * browse position, an array of owned flags and an active index. OnEnable calls SetShopState, which
 * reads all of these from PlayerPrefs, redraws each category's card and reapplies the equipped
 * look. The left and right buttons move a position with wraparound and start an animation, and the
 * itemNChange methods redraw one card from its current position. OnClicked turns the pressed
 * button's name into a category and buys or equips the item at that position, then saves the
 * choice and applies it through the Set*Texture methods, which recolor shared materials or write
 * pixels into loaded textures.
 */
using UnityEngine;
using UnityEngine.UI;

public class EquipmentManager : MonoBehaviour {

    public Text ballText;
    public Text rimText;
    public Text laneText;
    public Text clubText;
    /// <summary>
    /// One animator per category, in ball, rim, lane, club order. The left and right buttons play
    /// the states itemLeftN and itemRightN on them.
    /// </summary>
    public Animator animator1, animator2, animator3, animator4;

    public Image ballImage;
    public Image rimImage;
    public Image laneImage;
    public Image clubImage;

    /// <summary>
    /// Card markers: the check shows when the browsed item is owned and active, and the coin shows
    /// when it is not owned. Both are hidden when it is owned but not active.
    /// </summary>
    public GameObject ballImageCheck;
    public GameObject rimImageCheck;
    public GameObject laneImageCheck;
    public GameObject clubImageCheck;

    public GameObject ballImageCoin;
    public GameObject rimImageCoin;
    public GameObject laneImageCoin;
    public GameObject clubImageCoin;
 
    public Text ballPriceText;
    public Text rimPriceText;
    public Text lanePriceText;
    public Text clubPriceText;

    /// <summary>
    /// Prices are indexed by the 0-based browse position, so ball position 12 costs 30. The lengths
    /// are 20, 25, 25 and 36, but club browsing wraps at 19, so only the first 20 club prices are
    /// ever read.
    /// </summary>
    private int[] ballPrices = { 10, 10, 10, 10, 10, 20, 20, 20, 20, 20, 30, 30, 30, 30, 30, 50, 50, 50, 50, 50 };
    private int[] rimPrices = { 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10, 10 };
    private int[] lanePrices = { 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30, 30 };
    private int[] clubPrices = { 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40, 40 };

    /// <summary>
    /// Components are written as 0 to 255 values divided by 255 because Unity's Color takes floats
    /// from 0 to 1. SetBallTexture and SetClubTexture pick from this palette.
    /// </summary>
    static public Color ORANGE = new Color(231.0f / 255.0f, 79.0f / 255.0f, 0.0f / 255.0f);
    static public Color YELLOW = new Color(200.0f / 255.0f, 130.0f / 255.0f, 0.0f / 255.0f);
    static public Color RED = new Color(172.0f / 255.0f, 1.0f / 255.0f, 45.0f / 255.0f);
    static public Color PURPLE = new Color(174.0f / 255.0f, 9.0f / 255.0f, 103.0f / 255.0f);
    static public Color CYAN = new Color(0.0f / 255.0f, 167.0f / 255.0f, 212.0f / 255.0f);
    static public Color BLUE_DARK = new Color(36.0f / 255.0f, 62.0f / 255.0f, 89.0f / 255.0f);
    static public Color GREEN = new Color(48.0f / 255.0f, 200.0f / 255.0f, 3.0f / 255.0f);
    static public Color BLUE = new Color(10.0f / 255.0f, 67.0f / 255.0f, 148.0f / 255.0f);
    static public Color PINK = new Color(237.0f / 255.0f, 66.0f / 255.0f, 204.0f / 255.0f);
    static public Color WHITE = Color.white;

    /// <summary>
    /// Pos is the item shown on the card and active is the equipped item; both are 0-based. Being
    /// static, they are shared by every instance and can be read as EquipmentManager.ballPos and so
    /// on.
    /// </summary>
    static public int ballPos = 0;
    static public int rimPos = 0;
    static public int lanePos = 0;
    static public int clubPos = 0;

    static public int activeBall = 0;
    static public int activeRim = 0;
    static public int activeLane = 0;
    static public int activeClub = 0;

    /// <summary>
    /// Ownership flags: 1 means owned, 0 means not. They are loaded from the PlayerPrefs keys
    /// "Ball"+index, "Rim"+index and so on, and index 0 is forced to owned on load.
    /// </summary>
    private int[] balls = new int[20];
    private int[] rims= new int[25];
    private int[] lanes = new int[25];
    private int[] clubs = new int[20];

    private GameManager gManager;

    /// <summary>
    /// These are shared material assets edited in place, so a color or texture change shows on
    /// every renderer that uses them.
    /// </summary>
    public Material currentBallMaterial;
    public Material currentBallMaterialAddon;
    public Material currentBallMaterialDevider;
    public Material currentRimMaterial;
    /// <summary>
    /// A scratch reference reused by the rim, lane and club texture methods and cleared after each
    /// use.
    /// </summary>
    private Texture2D textureOrg;

    void Start ()
    {
        // GameManager must be on the same GameObject. The buy paths and SaveShopState call through
        // gManager and would throw if it were missing.
        gManager = GetComponent<GameManager>();
    }

    void OnEnable()
    {
        // Unity runs OnEnable before Start on the first activation, so this path uses only fields
        // of this component and not gManager.
        SetShopState();
    }

    public void SetShopState()
    {
        // State is loaded before drawing; otherwise the cards would show positions and ownership
        // left over from the last time.
        LoadShopState();

       
        SetCurrentItemsInShop();
    }

    /// <summary>
    /// For each category this sets the price, a 1-based "n/total" counter and a thumbnail loaded
    /// from Resources by the 1-based number. It then reapplies the equipped look and sets the
    /// markers. For example, ballPos 4 shows "5/20" and loads "BallThumbs/5".
    /// </summary>
    private void SetCurrentItemsInShop()
    {
        ballPriceText.text = (ballPrices[ballPos]).ToString();
        ballText.text = (ballPos + 1).ToString() + "/" + 20;
        ballImage.sprite = Resources.Load<Sprite>("BallThumbs/" + (ballPos + 1));
        ballImage.SetAllDirty();

        // Passes the active ball, not the browsed one, so the model keeps showing what is equipped
        // while the player browses.
        SetBallTexture(activeBall);

        if (balls[ballPos] == 1 && ballPos == activeBall)
        {
            ballImageCoin.SetActive(false);
            ballImageCheck.SetActive(true);
        }
        else if (balls[ballPos] == 1)
        {
            ballImageCheck.SetActive(false);
            ballImageCoin.SetActive(false);
        }
        else
        {
            ballImageCheck.SetActive(false);
            ballImageCoin.SetActive(true);
        }

        rimPriceText.text = rimPrices[rimPos].ToString();
        rimText.text = (rimPos + 1).ToString() + "/" + 25;
        rimImage.sprite = Resources.Load<Sprite>("RimThumbs/" + (rimPos + 1));
        rimImage.SetAllDirty();

        SetRimTexture(activeRim);

        if (rims[rimPos] == 1 && rimPos == activeRim)
        {
            rimImageCoin.SetActive(false);
            rimImageCheck.SetActive(true);
        }
        else if (rims[rimPos] == 1)
        {
            rimImageCheck.SetActive(false);
            rimImageCoin.SetActive(false);
        }
        else
        {
            rimImageCheck.SetActive(false);
            rimImageCoin.SetActive(true);
        }

        lanePriceText.text = lanePrices[lanePos].ToString();
        laneText.text = (lanePos + 1).ToString() + "/" + 25;
        laneImage.sprite = Resources.Load<Sprite>("LaneThumbs/" + (lanePos + 1));
        laneImage.SetAllDirty();

        SetLaneTexture(activeLane);

        if (lanes[lanePos] == 1 && lanePos == activeLane)
        {
            laneImageCoin.SetActive(false);
            laneImageCheck.SetActive(true);
        }
        else if (lanes[lanePos] == 1)
        {
            laneImageCheck.SetActive(false);
            laneImageCoin.SetActive(false);
        }
        else
        {
            laneImageCheck.SetActive(false);
            laneImageCoin.SetActive(true);
        }

        clubPriceText.text = clubPrices[clubPos].ToString();
        clubText.text = (clubPos + 1).ToString() + "/" + 20;
        clubImage.sprite = Resources.Load<Sprite>("ClubThumbs/" + (clubPos + 1));
        clubImage.SetAllDirty();

        SetClubTexture(activeClub);

        if (clubs[clubPos] == 1 && clubPos == activeClub)
        {
            clubImageCoin.SetActive(false);
            clubImageCheck.SetActive(true);
        }
        else if (clubs[clubPos] == 1)
        {
            clubImageCheck.SetActive(false);
            clubImageCoin.SetActive(false);
        }
        else
        {
            clubImageCheck.SetActive(false);
            clubImageCoin.SetActive(true);
        }

        // Frees thumbnail sprites that the cards no longer reference after the swaps above.
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Type 0 to 3 selects ball, rim, lane or club and stores only that category's position and
    /// active index; ownership is written by the Buy methods. Any other type writes nothing but
    /// still refreshes the coin display.
    /// </summary>
    public void SaveShopState(int type)
    {
        switch (type)
        {
            case 0:
                PlayerPrefs.SetInt("BallPos", ballPos);
                PlayerPrefs.SetInt("ActiveBall", activeBall);
                break;
            case 1:
                PlayerPrefs.SetInt("RimPos", rimPos);
                PlayerPrefs.SetInt("ActiveRim", activeRim);
                break;
            case 2:
                PlayerPrefs.SetInt("LanePos", lanePos);
                PlayerPrefs.SetInt("ActiveLane", activeLane);
                break;
            case 3:
                PlayerPrefs.SetInt("ClubPos", clubPos);
                PlayerPrefs.SetInt("ActiveClub", activeClub);
                break;
        }

        gManager.GetUIManager().UpdateUIValues(gManager.coins);
    }

    /// <summary>
    /// PlayerPrefs.GetInt returns 0 for a missing key, so on a fresh install everything is unowned
    /// except index 0 and all positions and active indices are 0. The forced flag for index 0 is
    /// kept only in memory.
    /// </summary>
    public void LoadShopState()
    {
        for (int i = 0; i < balls.Length; ++i)
        {
            balls[i] = PlayerPrefs.GetInt("Ball" + i);
        }
        balls[0] = 1;

        for (int i = 0; i < rims.Length; ++i)
        {
            rims[i] = PlayerPrefs.GetInt("Rim" + i);
        }
        rims[0] = 1;

        for (int i = 0; i < lanes.Length; ++i)
        {
            lanes[i] = PlayerPrefs.GetInt("Lane" + i);
        }
        lanes[0] = 1;

        for (int i = 0; i < clubs.Length; ++i)
        {
            clubs[i] = PlayerPrefs.GetInt("Club" + i);
        }
        clubs[0] = 1;

        activeBall = PlayerPrefs.GetInt("ActiveBall");
        activeRim = PlayerPrefs.GetInt("ActiveRim");
        activeLane = PlayerPrefs.GetInt("ActiveLane");
        activeClub = PlayerPrefs.GetInt("ActiveClub");

        ballPos = PlayerPrefs.GetInt("BallPos");
        rimPos = PlayerPrefs.GetInt("RimPos");
        lanePos = PlayerPrefs.GetInt("LanePos");
        clubPos = PlayerPrefs.GetInt("ClubPos");
    }

    /// <summary>
    /// Has three outcomes. If the ball is unowned and affordable, it is marked owned, equipped and
    /// paid for, and the purchase is logged. If it is already owned, it is only equipped. Otherwise
    /// the coin shop opens and the method returns without saving. Ownership is checked second in
    /// the else branch so an owned item is never charged again. Example: with 25 coins, unowned
    /// ball 12 at price 30 opens the coin shop.
    /// </summary>
    void BuyBall(int ball)
    {
        if (gManager.coins >= ballPrices[ball] && balls[ball] == 0)
        {
            // Ownership is saved at once under the same key LoadShopState reads, then the coin
            // total is saved through GameManager.SaveSettings.
            PlayerPrefs.SetInt("Ball" + ball, 1);
            balls[ball] = 1;
            activeBall = ball;
            ballImageCheck.SetActive(true);
            ballImageCoin.SetActive(false);

            gManager.coins -= ballPrices[ball];
            gManager.SaveSettings();
            // The event name uses ballPos. It equals ball whenever the call comes from OnClicked.
            gManager.GetFirebase().LogFirebaseEvent("BALL_" + ballPos + "_BOUGHT");
        }
        else if (balls[ball] == 1)
        {
            ballImageCheck.SetActive(true);
            activeBall = ball;
        }
        else
        {
            gManager.GetUIManager().Shop(6); // Open Coin Shop
            return;
        }

        // Both the buy path and the equip path reach here, so the new active index is saved and
        // shown on the model in either case.
        SaveShopState(0);
        SetBallTexture(activeBall);
    }

    /// <summary>
    /// Same three-way buy, equip or coin-shop flow as BuyBall, using rim prices, the "Rim" keys and
    /// save type 1.
    /// </summary>
    void BuyRim(int rim)
    {
        if (gManager.coins >= rimPrices[rim] && rims[rim] == 0)
        {
            PlayerPrefs.SetInt("Rim" + rim, 1);
            rims[rim] = 1;
            activeRim = rim;
            rimImageCheck.SetActive(true);
            rimImageCoin.SetActive(false);

            gManager.coins -= rimPrices[rim];
            gManager.SaveSettings();
            gManager.GetFirebase().LogFirebaseEvent("RIM_" + rimPos + "_BOUGHT");
        }
        else if (rims[rim] == 1)
        {
            rimImageCheck.SetActive(true);
            activeRim = rim;
        }
        else
        {
            gManager.GetUIManager().Shop(6); // Open Coin Shop
            return;
        }

        SaveShopState(1);
        SetRimTexture(activeRim);
    }

    /// <summary>
    /// Same flow as BuyBall for lanes, using the "Lane" keys and save type 2.
    /// </summary>
    void BuyLane(int lane)
    {
        if (gManager.coins >= lanePrices[lane] && lanes[lane] == 0)
        {
            PlayerPrefs.SetInt("Lane" + lane, 1);
            lanes[lane] = 1;
            activeLane = lane;
            laneImageCheck.SetActive(true);
            laneImageCoin.SetActive(false);

            gManager.coins -= lanePrices[lane];
            gManager.SaveSettings();
            gManager.GetFirebase().LogFirebaseEvent("LANE_" + lanePos + "_BOUGHT");
        }
        else if (lanes[lane] == 1)
        {
            laneImageCheck.SetActive(true);
            activeLane = lane;
        } else
        {
            gManager.GetUIManager().Shop(6); // Open Coin Shop
            return;
        }

        SaveShopState(2);
        SetLaneTexture(activeLane);
    }

    /// <summary>
    /// Same flow as BuyBall for clubs, using the "Club" keys and save type 3.
    /// </summary>
    void BuyClub(int club)
    {
        if (gManager.coins >= clubPrices[club] && clubs[club] == 0)
        {
            PlayerPrefs.SetInt("Club" + club, 1);
            clubs[club] = 1;
            activeClub = club;
            clubImageCheck.SetActive(true);
            clubImageCoin.SetActive(false);

            gManager.coins -= clubPrices[club];
            gManager.SaveSettings();
            gManager.GetFirebase().LogFirebaseEvent("CLUB_" + clubPos + "_BOUGHT");
        }
        else if (clubs[club] == 1)
        {
            clubImageCheck.SetActive(true);
            activeClub = club;
        }
        else
        {
            gManager.GetUIManager().Shop(6); // Open Coin Shop
            return;
        }

        SaveShopState(3);
        SetClubTexture(activeClub);
    }

    /// <summary>
    /// Moves left through the 20 balls, wrapping from 0 to 19. Only the animation starts here; the
    /// card is redrawn by item1Change.
    /// </summary>
    public void ButtonL1Clicked()
    {
        if (ballPos > 0)
            ballPos--;
        else
            ballPos = 19;

        animator1.Play("itemLeft1");
    }

    /// <summary>
    /// Moves right, wrapping from 19 back to 0.
    /// </summary>
    public void ButtonR1Clicked()
    {
        if (ballPos < 19)
            ballPos++;
        else
            ballPos = 0;

        animator1.Play("itemRight1");
    }

    /// <summary>
    /// Redraws the ball card for the new position using the same marker rules as
    /// SetCurrentItemsInShop, but leaves the materials alone, so browsing does not change the
    /// equipped look.
    /// </summary>
    public void item1Change()
    {
        ballPriceText.text = (ballPrices[ballPos]).ToString();
        ballText.text = (ballPos + 1).ToString() + "/" + 20;
        ballImage.sprite = Resources.Load<Sprite>("BallThumbs/" + (ballPos + 1));
        ballImage.SetAllDirty();

        if (balls[ballPos] == 1 && ballPos == activeBall)
        {
            ballImageCoin.SetActive(false);
            ballImageCheck.SetActive(true);
        }
        else if (balls[ballPos] == 1)
        {
            ballImageCheck.SetActive(false);
            ballImageCoin.SetActive(false);
        }
        else
        {
            ballImageCheck.SetActive(false);
            ballImageCoin.SetActive(true);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Rims wrap between 0 and 24, which covers 25 items.
    /// </summary>
    public void ButtonL2Clicked()
    {
        if (rimPos > 0)
            rimPos--;
        else
            rimPos = 24;

        animator2.Play("itemLeft2");
    }

    public void ButtonR2Clicked()
    {
        if (rimPos < 24)
            rimPos++;
        else
            rimPos = 0;

        animator2.Play("itemRight2");
    }

    /// <summary>
    /// Redraws the rim card only, without touching the rim material.
    /// </summary>
    public void item2Change()
    {

        rimPriceText.text = rimPrices[rimPos].ToString();
        rimText.text = (rimPos + 1).ToString() + "/" + 25;
        rimImage.sprite = Resources.Load<Sprite>("RimThumbs/" + (rimPos + 1));
        rimImage.SetAllDirty();

        if (rims[rimPos] == 1 && rimPos == activeRim)
        {
            rimImageCoin.SetActive(false);
            rimImageCheck.SetActive(true);
        }
        else if (rims[rimPos] == 1)
        {
            rimImageCheck.SetActive(false);
            rimImageCoin.SetActive(false);
        }
        else
        {
            rimImageCheck.SetActive(false);
            rimImageCoin.SetActive(true);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Lanes wrap between 0 and 24.
    /// </summary>
    public void ButtonL3Clicked()
    {
        if (lanePos > 0)
            lanePos--;
        else
            lanePos = 24;

        animator3.Play("itemLeft3");
    }

    public void ButtonR3Clicked()
    {
        if (lanePos < 24)
            lanePos++;
        else
            lanePos = 0;

        animator3.Play("itemRight3");
    }

    /// <summary>
    /// Redraws the lane card only, without touching the floor texture.
    /// </summary>
    public void item3Change()
    {
        lanePriceText.text = lanePrices[lanePos].ToString();
        laneText.text = (lanePos + 1).ToString() + "/" + 25;
        laneImage.sprite = Resources.Load<Sprite>("LaneThumbs/" + (lanePos + 1));
        laneImage.SetAllDirty();

        if (lanes[lanePos] == 1 && lanePos == activeLane)
        {
            laneImageCoin.SetActive(false);
            laneImageCheck.SetActive(true);
        }
        else if (lanes[lanePos] == 1)
        {
            laneImageCheck.SetActive(false);
            laneImageCoin.SetActive(false);
        }
        else
        {
            laneImageCheck.SetActive(false);
            laneImageCoin.SetActive(true);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Clubs wrap between 0 and 19, which matches the 20 entries of the clubs array.
    /// </summary>
    public void ButtonL4Clicked()
    {
        if (clubPos > 0)
            clubPos--;
        else
            clubPos = 19;

        animator4.Play("itemLeft4");
    }

    public void ButtonR4Clicked()
    {
        if (clubPos < 19)
            clubPos++;
        else
            clubPos = 0;

        animator4.Play("itemRight4");
    }

    /// <summary>
    /// Redraws the club card only, without touching the floor texture.
    /// </summary>
    public void item4Change()
    {
        clubPriceText.text = clubPrices[clubPos].ToString();
        clubText.text = (clubPos + 1).ToString() + "/" + 20;
        clubImage.sprite = Resources.Load<Sprite>("ClubThumbs/" + (clubPos + 1));
        clubImage.SetAllDirty();

        if (clubs[clubPos] == 1 && clubPos == activeClub)
        {
            clubImageCoin.SetActive(false);
            clubImageCheck.SetActive(true);
        }
        else if (clubs[clubPos] == 1)
        {
            clubImageCheck.SetActive(false);
            clubImageCoin.SetActive(false);
        }
        else
        {
            clubImageCheck.SetActive(false);
            clubImageCoin.SetActive(true);
        }
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Uses the pressed button's GameObject name to pick a category. Any other name leaves id at 0,
    /// so no switch case matches and only the asset unload runs.
    /// </summary>
    public void OnClicked(Button button)
    {
        int id = 0;

        //What is the name of the Button?
        string name = button.name;
        Debug.Log(name);

        //Evaluate the name
        if (name.Equals("ImageBall"))
        {
            id = 1;
        }
        else if (name.Equals("ImageRim"))
        {
            id = 2;
        }
        else if (name.Equals("ImageLane"))
        {
            id = 3;
        }
        else if (name.Equals("ImageClub"))
        {
            id = 4;
        }
        
        switch (id)
        {
            case 1:
                BuyBall(ballPos);
                break;
            case 2:
                BuyRim(rimPos);
                break;
            case 3:
                BuyLane(lanePos);
                break;
            case 4:
                BuyClub(clubPos);
                break;
        }

        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Sets the body, addon and Devider colors for ball indices 0 to 19. Any other index falls to
    /// the default, which matches case 0. Example: 15 gives a BLUE_DARK body, a WHITE addon and a
    /// RED devider.
    /// </summary>
    public void SetBallTexture(int num)
    {
        Color color = new Color();
        Color colorAddon = new Color();
        Color colorDevider = new Color();
        switch (num)
        {
            case 0:
                color = ORANGE;
                colorAddon = ORANGE;
                colorDevider = Color.black;
                break;
            case 1:
                color = YELLOW;
                colorAddon = YELLOW;
                colorDevider = Color.black;
                break;
            case 2:
                color = WHITE;
                colorAddon = WHITE;
                colorDevider = Color.black;
                break;
            case 3:
                color = RED;
                colorAddon = RED;
                colorDevider = Color.black;
                break;
            case 4:
                color = CYAN;
                colorAddon = CYAN;
                colorDevider = Color.black;
                break;
            case 5:
                color = BLUE;
                colorAddon = BLUE;
                colorDevider = Color.black;
                break;
            case 6:
                color = BLUE_DARK;
                colorAddon = BLUE_DARK;
                colorDevider = Color.black;
                break;
            case 7:
                color = GREEN;
                colorAddon = GREEN;
                colorDevider = Color.black;
                break;
            case 8:
                color = PURPLE;
                colorAddon = PURPLE;
                colorDevider = Color.black;
                break;
            case 9:
                color = PINK;
                colorAddon = PINK;
                colorDevider = Color.black;
                break;
            case 10:
                color = ORANGE;
                colorAddon = YELLOW;
                colorDevider = Color.black;
                break;
            case 11:
                color = WHITE;
                colorAddon = ORANGE;
                colorDevider = Color.black;
                break;
            case 12:
                color = WHITE;
                colorAddon = RED;
                colorDevider = Color.black;
                break;
            case 13:
                color = CYAN;
                colorAddon = ORANGE;
                colorDevider = Color.black;
                break;
            case 14:
                color = RED;
                colorAddon = YELLOW;
                colorDevider = Color.black;
                break;
            case 15:
                color = BLUE_DARK;
                colorAddon = WHITE;
                colorDevider = RED;
                break;
            case 16:
                color = BLUE;
                colorAddon = GREEN;
                colorDevider = Color.black;
                break;
            case 17:
                color = GREEN;
                colorAddon = WHITE;
                colorDevider = Color.black;
                break;
            case 18:
                color = PURPLE;
                colorAddon = PINK;
                colorDevider = Color.black;
                break;
            case 19:
                color = BLUE;
                colorAddon = GREEN;
                colorDevider = RED;
                break;
            default:
                color = ORANGE;
                colorAddon = ORANGE;
                colorDevider = Color.black;
                break;
        }
        // These writes change the shared material assets, so every renderer that uses them is
        // recolored.
        currentBallMaterial.color = color;
        currentBallMaterialAddon.color = colorAddon;
        currentBallMaterialDevider.color = colorDevider;
    }

    /// <summary>
    /// Puts "RimTextures/"+(num+1) into the rim material's _MainTex, then copies a 128×64 logo into
    /// the bottom-left corner of the "boardTable" texture. For example, num 0 loads "RimTextures/1"
    /// and "SmallLogos/1". SetPixels with a 128×64 block needs the logo to supply at least 8192
    /// colors, and both textures must be readable. Apply uploads the change to the GPU.
    /// </summary>
    public void SetRimTexture(int num)
    {
        Texture2D texture = Resources.Load<Texture2D>("RimTextures/" + (num+1));
        currentRimMaterial.SetTexture(Shader.PropertyToID("_MainTex"), texture);

        textureOrg = Resources.Load<Texture2D>("boardTable");
        Texture2D texture2 = Resources.Load<Texture2D>("SmallLogos/" + (num + 1));
        textureOrg.SetPixels(0,0,128,64,texture2.GetPixels());
        textureOrg.Apply();

        // Drops the local references before UnloadUnusedAssets so this component does not hold
        // them.
        texture2 = null;
        textureOrg = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Copies the bottom 1024×512 block of the chosen lane texture into the top half of
    /// "floorTexture", starting at y 512, so the floor texture must be at least 1024×1024. For
    /// example, num 2 loads "LaneTextures/3".
    /// </summary>
    public void SetLaneTexture(int num)
    {
        textureOrg = Resources.Load<Texture2D>("floorTexture");
        Texture2D texture2 = Resources.Load<Texture2D>("LaneTextures/" + (num + 1));
        textureOrg.SetPixels(0, 512, 1024, 512, texture2.GetPixels(0, 0, 1024, 512));
        textureOrg.Apply();

        texture2 = null;
        textureOrg = null;
        Resources.UnloadUnusedAssets();
    }

    /// <summary>
    /// Fills the bottom-left 512×512 block of the same "floorTexture" with one solid color. This
    /// region does not overlap the area the lane method writes. Indices 10 to 19 use inline colors,
    /// and any other index falls to ORANGE, unlike case 0, which is RED.
    /// </summary>
    public void SetClubTexture(int num)
    {
        textureOrg = Resources.Load<Texture2D>("floorTexture");
        // The read is used only to get an array of the right size, 262144 entries for 512×512;
        // every entry is overwritten below.
        Color[] current = textureOrg.GetPixels(0, 0, 512, 512);
        Color new_color = new Color();
        switch (num)
        {
            case 0:
                new_color = RED;
                break;
            case 1:
                new_color = YELLOW;
                break;
            case 2:
                new_color = WHITE;
                break;
            case 3:
                new_color = ORANGE;
                break;
            case 4:
                new_color = CYAN;
                break;
            case 5:
                new_color = BLUE;
                break;
            case 6:
                new_color = BLUE_DARK;
                break;
            case 7:
                new_color = GREEN;
                break;
            case 8:
                new_color = PURPLE;
                break;
            case 9:
                new_color = PINK;
                break;
            case 10:
                new_color = new Color(255.0f / 255.0f, 216.0f / 255.0f, 0.0f / 255.0f);
                break;
            case 11:
                new_color = new Color(64.0f / 255.0f, 64.0f / 255.0f, 64.0f / 255.0f);
                break;
            case 12:
                new_color = new Color(127.0f / 255.0f, 0.0f / 255.0f, 0.0f / 255.0f);
                break;
            case 13:
                new_color = new Color(0.0f / 255.0f, 255.0f / 255.0f, 144.0f / 255.0f);
                break;
            case 14:
                new_color = new Color(91.0f / 255.0f, 127.0f / 255.0f, 0.0f / 255.0f);
                break;
            case 15:
                new_color = new Color(168.0f / 255.0f, 255.0f / 255.0f, 227.0f / 255.0f);
                break;
            case 16:
                new_color = new Color(255.0f / 255.0f, 172.0f / 255.0f, 127.0f / 255.0f);
                break;
            case 17:
                new_color = new Color(173.0f / 255.0f, 255.0f / 255.0f, 174.0f / 255.0f);
                break;
            case 18:
                new_color = new Color(178.0f / 255.0f, 184.0f / 255.0f, 255.0f / 255.0f);
                break;
            case 19:
                new_color = new Color(255.0f / 255.0f, 178.0f / 255.0f, 228.0f / 255.0f);
                break;
            default:
                new_color = ORANGE;
                break;
        }

        for (int i = 0; i < current.Length; i++)
        {
            current[i] = new_color;
        }

        textureOrg.SetPixels(0, 0, 512, 512, current);
        textureOrg.Apply();

        textureOrg = null;
        Resources.UnloadUnusedAssets();
    }
}
