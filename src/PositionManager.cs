/*
 * Draws a sixteen-slot progress map for one player from the static state in PlayerOne and
 * PlayerTwo. Each slot is a button whose first child is an Image showing ball_hit or ball_missed,
 * where a missed entry of 0 means the slot shows ball_missed. Slots before the player's current
 * position show their result, the current slot is animated or, once that player has finished,
 * shown as played, and later slots are hidden. SetMap runs on every enable, picks the player from
 * PlayersManager.ACTIVE_PLAYER and also writes both score texts; SetMapForPlayer takes the player
 * number as an argument and leaves the scores alone. Player two's name and button are shown only
 * in two-player and vs-CPU games.
 */
using UnityEngine;
using UnityEngine.UI;

public class PositionManager : MonoBehaviour
{
    /// <summary>
    /// Position on the map, counted from 1, so slot n is buttons[n - 1]; each redraw starts it at 1
    /// before copying the player's currentPos.
    /// </summary>
    public static int currentPosition = 1;
    /// <summary>
    /// ball_missed marks a slot whose missed entry is 0; ball_hit marks any other value and is also
    /// the default every slot is reset to.
    /// </summary>
    public Sprite ball_hit, ball_missed;

    /// <summary>
    /// The drawing code compares against position 16 and indexes buttons[15] and missed[15]
    /// directly, so the array needs at least sixteen entries, each with an Animator and an Image on
    /// its first child.
    /// </summary>
    public Button[] buttons = new Button[16];
    public Button playeOneButton, playeTwoButton;
    /// <summary>
    /// Each button is set back to this scale when its Animator is switched off, so it doesn't stay
    /// at whatever size the animation last gave it.
    /// </summary>
    Vector3 originalScale = new Vector3(1f, 1f, 1f);

    public Text playerOneText, playerTwoText;
    public Text playerOneScore, playerTwoScore;

    void OnEnable()
    {
        // Each time the map is opened it is redrawn from current state, for whichever player is
        // active at that moment.
        SetMap();
    }

    // set map for specified playe
    public void SetMapForPlayer(int player) {
        currentPosition = 1;

        // set name
        playerOneText.text = PlayerOne.playerName;
        // Only two-player and vs-CPU games show player two on the map; tournament and one-player
        // hide them.
        if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU) {
            playerTwoText.text = PlayerTwo.playerName;
            playeTwoButton.gameObject.SetActive(true);
        }
        else {
            playeTwoButton.gameObject.SetActive(false);
        }

        // set default behaviour
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animator>().enabled = false;
            buttons[i].transform.localScale = originalScale;
            // set up for players
            buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
            buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
            buttons[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        // player1
        if (player == 1) {
            // The active player's name text animates; the other name's Animator is stopped and its
            // colour set back to white.
            currentPosition = PlayerOne.currentPos;
              
            playerOneText.GetComponent<Animator>().enabled = true;
            playerTwoText.GetComponent<Animator>().enabled = false;
            playerTwoText.color = new Color(1f,1f,1f);   
        } else { // player2
            currentPosition = PlayerTwo.currentPos;
                
            playerOneText.GetComponent<Animator>().enabled = false;
            playerOneText.color = new Color(1f,1f,1f);  
            playerTwoText.GetComponent<Animator>().enabled = true;
            
        }

        // Second pass sorts each slot by comparing i + 1 with currentPosition. Example:
        // currentPosition 4 gives buttons[0] to buttons[2] their hit or miss icons, marks
        // buttons[3] as current, and hides buttons[4] to buttons[15].
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animator>().enabled = false;
            buttons[i].transform.localScale = originalScale;
            // set up for players
            buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
            buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
            buttons[i].transform.GetChild(0).gameObject.SetActive(false);

            if (i + 1 == currentPosition) {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;

                // On the last slot the icon is set from missed[15]; it is shown if the player has
                // finished, otherwise the slot animates with its icon still hidden.
                if (currentPosition == 16 && player == 1) {


                    if (PlayerOne.missed[15] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }

                    if (PlayerOne.PLAYER_ONE_FINISHED) {
                        buttons[15].transform.GetChild(0).gameObject.SetActive(true);
                    } else {
                        buttons[15].GetComponent<Animator>().enabled = true;
                    }       
                } 
                else if (PlayerOne.PLAYER_ONE_FINISHED && player == 1){
                    if (PlayerOne.missed[currentPosition-1] == 0) {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                    buttons[currentPosition].transform.GetChild(0).gameObject.SetActive(true);
                }
                else if (currentPosition == 16 && player == 2) {

                    if (PlayerTwo.missed[15] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }

                    if (PlayerTwo.PLAYER_TWO_FINISHED) {
                        buttons[15].transform.GetChild(0).gameObject.SetActive(true);
                    } else {
                        buttons[15].GetComponent<Animator>().enabled = true;
                    }
                } 
                else if (PlayerTwo.PLAYER_TWO_FINISHED && player == 2){
                    if (PlayerTwo.missed[currentPosition-1] == 0) {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                    buttons[currentPosition].transform.GetChild(0).gameObject.SetActive(true);
                }else {
                    buttons[i].GetComponent<Animator>().enabled = true;
                }

            }
            else if (i + 1 < currentPosition) {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;
                // set up for hit/miss
                if (player == 1) {
                    if (PlayerOne.missed[i] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                } else {
                    if (PlayerTwo.missed[i] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                }

                buttons[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;
                buttons[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Same drawing as SetMapForPlayer, but the player comes from PlayersManager.ACTIVE_PLAYER and
    /// the score texts are also written.
    /// </summary>
    public void SetMap() {
        currentPosition = 1;
        // set name
        playerOneText.text = PlayerOne.playerName;  
        // Player one's score is always written, padded to at least two characters.
        FormatScoreString(playerOneScore, PlayerOne.score);

        // Player two's name, score and button appear only in two-player and vs-CPU games.
        if (PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_TWO_PLAYERS || PlayersManager.CURRENT_GAME_MODE == PlayersManager.GAME_TYPE_VS_CPU) {
            playerTwoText.text = PlayerTwo.playerName;
            FormatScoreString(playerTwoScore, PlayerTwo.score);
            playeTwoButton.gameObject.SetActive(true);
        }
        else {
            // When player two is hidden its score text still reads "00" rather than keeping an old
            // value.
            playerTwoScore.text = "00";
            playeTwoButton.gameObject.SetActive(false);
        }
        

        // set default behaviour
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animator>().enabled = false;
            buttons[i].transform.localScale = originalScale;
            // set up for players
            buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
            buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
            buttons[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        // player1
        if (PlayersManager.ACTIVE_PLAYER == 1) {
            currentPosition = PlayerOne.currentPos;
              
            playerOneText.GetComponent<Animator>().enabled = true;
            playerTwoText.GetComponent<Animator>().enabled = false;
            playerTwoText.color = new Color(1f,1f,1f);   
        } else { // player2
            currentPosition = PlayerTwo.currentPos;
                
            playerOneText.GetComponent<Animator>().enabled = false;
            playerOneText.color = new Color(1f,1f,1f);  
            playerTwoText.GetComponent<Animator>().enabled = true;
            
        }

        // Same three-way sort of slots as in SetMapForPlayer, with ACTIVE_PLAYER in place of the
        // player argument.
        for (int i = 0; i < buttons.Length; i++)
        {
            buttons[i].GetComponent<Animator>().enabled = false;
            buttons[i].transform.localScale = originalScale;
            // set up for players
            buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
            buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
            buttons[i].transform.GetChild(0).gameObject.SetActive(false);

            if (i + 1 == currentPosition) {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;

                // On the last slot the icon comes from missed[15]; a finished player sees it,
                // otherwise the slot animates.
                if (currentPosition == 16 && PlayersManager.ACTIVE_PLAYER == 1) {


                    if (PlayerOne.missed[15] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }

                    if (PlayerOne.PLAYER_ONE_FINISHED) {
                        buttons[15].transform.GetChild(0).gameObject.SetActive(true);
                    } else {
                        buttons[15].GetComponent<Animator>().enabled = true;
                    }       
                } 
                else if (PlayerOne.PLAYER_ONE_FINISHED && PlayersManager.ACTIVE_PLAYER == 1){
                    if (PlayerOne.missed[currentPosition-1] == 0) {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                    buttons[currentPosition].transform.GetChild(0).gameObject.SetActive(true);
                }
                else if (currentPosition == 16 && PlayersManager.ACTIVE_PLAYER == 2) {


                    if (PlayerTwo.missed[15] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }

                    if (PlayerTwo.PLAYER_TWO_FINISHED) {
                        buttons[15].transform.GetChild(0).gameObject.SetActive(true);
                    } else {
                        buttons[15].GetComponent<Animator>().enabled = true;
                    }
                } 
                else if (PlayerTwo.PLAYER_TWO_FINISHED && PlayersManager.ACTIVE_PLAYER == 2){
                    if (PlayerTwo.missed[currentPosition-1] == 0) {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[currentPosition].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                    buttons[currentPosition].transform.GetChild(0).gameObject.SetActive(true);
                }else {
                    buttons[i].GetComponent<Animator>().enabled = true;
                }

            }
            else if (i + 1 < currentPosition) {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;
                // set up for hit/miss
                if (PlayersManager.ACTIVE_PLAYER == 1) {
                    if (PlayerOne.missed[i] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                } else {
                    if (PlayerTwo.missed[i] == 0) {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_missed;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }else {
                        buttons[i].transform.GetChild(0).GetComponent<Image>().sprite = ball_hit;
                        buttons[i].transform.GetChild(0).GetComponent<Image>().SetAllDirty();
                    }
                }

                buttons[i].transform.GetChild(0).gameObject.SetActive(true);
            }
            else {
                buttons[i].GetComponent<Animator>().enabled = false;
                buttons[i].transform.localScale = originalScale;
                buttons[i].transform.GetChild(0).gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Pads the score to at least two characters with a leading zero. Examples: 7 becomes "07", 0
    /// becomes "00", 12 stays "12", 100 stays "100", and -5 stays "-5" since it is already two
    /// characters long.
    /// </summary>
    private void FormatScoreString(Text text, int points) {
        string pointsString = points+"";
        if (pointsString.Length < 2) {
            text.text = "0"+pointsString;
        } else {
            text.text =  pointsString;
        }
    }
    
}
