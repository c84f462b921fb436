/*
 * Cycles a button's sprite through three icons, one step every 30 seconds starting at once, by a
 * repeating timer that calls ChangeIcon.
 */
using UnityEngine;
using UnityEngine.UI;

public class IconChangeAndShake : MonoBehaviour
{
    public Button equButton;

    public Sprite equIcon1;
    public Sprite equIcon2;
    public Sprite equIcon3;

    int activeIcon = 1;    

    void Start()
    {
        InvokeRepeating("ChangeIcon", 0, 30);        
    }
   
    public void ChangeIcon()
    {
        switch (activeIcon)
        {
            case 1:
                equButton.image.sprite = equIcon1;
                // Marks the image for rebuild so the new sprite is redrawn.
                equButton.image.SetAllDirty();
                break;
            case 2:
                equButton.image.sprite = equIcon2;
                equButton.image.SetAllDirty();
                break;
            case 3:
                equButton.image.sprite = equIcon3;
                equButton.image.SetAllDirty();
                break;
            default:
                break;
        }

        activeIcon++;

        // Wraps 3 back to 1, so the order is icon 1, 2, 3, 1 and so on.
        if (activeIcon == 4)
        {
            activeIcon = 1;
        }
    }
}
