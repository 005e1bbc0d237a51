/*
 * Shows which player holds which car control by putting each control's sprite on one of that
 * player's two slot images and firing one of three random animator triggers on it. setControls
 * gets, for each control number, the player who holds it. It fills a player's first slot before
 * the second and records each filled slot in an eight-entry flag array. Every slot left unfilled
 * in the same call is then hidden, so icons from an earlier assignment do not linger.
 */
using UnityEngine;
using UnityEngine.UI;

public class AssignSymbol : MonoBehaviour
{
    /// <summary>
    /// Number of slot images: two per player for four players. In the flag array, indexes 0 to 3
    /// stand for the first slots of players one to four and indexes 4 to 7 for their second slots.
    /// </summary>
    private const int spriteSize = 8;

    public GameObject p1Control1;
    public GameObject p1Control2;
    public GameObject p2Control1;
    public GameObject p2Control2;
    public GameObject p3Control1;
    public GameObject p3Control2;
    public GameObject p4Control1;
    public GameObject p4Control2;

    public Sprite steer;
    public Sprite accel;
    public Sprite gear;
    public Sprite navi;
    public Sprite horn;
    public Sprite wiper;
    public Sprite air;
    public Sprite slight;
    public Sprite door;

    public int nPlayers;

    public void setControls(int[] playerControls)
    {
        // Marks which of the eight slots receive a control in this call; any slot still false at
        // the end gets hidden.
        bool[] alreadySet = new bool[spriteSize];

        for (int i = 0; i < nPlayers; i++)
        {
            alreadySet[i] = false;
        }


        System.Random random = new System.Random();

        // Index i is the control number and playerControls[i] is the player holding it, so the
        // sprite follows i while the slot follows the player. Example: {2,0,2,1,3} puts control 0
        // on p3Control1, control 1 on p1Control1, control 2 on p3Control2, control 3 on p2Control1
        // and control 4 on p4Control1.
        for (int i = 0; i < playerControls.Length; i++)
        {
            Image playerImage;
            Animator playerAnimator;

            // A player's first control in this call takes the first slot and any further one takes
            // the second slot. Values other than 0, 1 and 2 all go to the fourth player.
            if (playerControls[i] == 0)
            {
                if (!alreadySet[0])
                {
                    alreadySet[0] = true;
                    playerImage = p1Control1.GetComponent<Image>();
                    playerAnimator = p1Control1.GetComponent<Animator>();
                }
                else
                {
                    alreadySet[4] = true;
                    playerImage = p1Control2.GetComponent<Image>();
                    playerAnimator = p1Control2.GetComponent<Animator>();
                }
            }
            else if (playerControls[i] == 1)
            {
                if (!alreadySet[1])
                {
                    alreadySet[1] = true;
                    playerImage = p2Control1.GetComponent<Image>();
                    playerAnimator = p2Control1.GetComponent<Animator>();
                }
                else
                {
                    alreadySet[5] = true;
                    playerImage = p2Control2.GetComponent<Image>();
                    playerAnimator = p2Control2.GetComponent<Animator>();
                }
            }
            else if (playerControls[i] == 2)
            {
                if (!alreadySet[2])
                {
                    alreadySet[2] = true;
                    playerImage = p3Control1.GetComponent<Image>();
                    playerAnimator = p3Control1.GetComponent<Animator>();
                }
                else
                {
                    alreadySet[6] = true;
                    playerImage = p3Control2.GetComponent<Image>();
                    playerAnimator = p3Control2.GetComponent<Animator>();
                }
            }
            else
            {
                if (!alreadySet[3])
                {
                    alreadySet[3] = true;
                    playerImage = p4Control1.GetComponent<Image>();
                    playerAnimator = p4Control1.GetComponent<Animator>();
                }
                else
                {
                    alreadySet[7] = true;
                    playerImage = p4Control2.GetComponent<Image>();
                    playerAnimator = p4Control2.GetComponent<Animator>();
                }
            }

            // The upper bound of Next is exclusive, so this yields 0, 1 or 2, one value per
            // animator trigger.
            int nextAnimation = random.Next(0, 3);

            if (nextAnimation == 0)
            {
                playerAnimator.SetTrigger("switch1");
            }
            else if (nextAnimation == 1)
            {
                playerAnimator.SetTrigger("switch2");
            }
            else
            {
                playerAnimator.SetTrigger("switch3");
            }


            // The image is re-enabled because the cleanup loop below may have hidden this slot in
            // an earlier call.
            playerImage.enabled = true;
            playerImage.sprite = getSpriteById(i);

        }

        // Hides every slot that no control landed on; in the example above these are p1Control2,
        // p2Control2 and p4Control2.
        for (int i = 0; i < alreadySet.Length; i++)
        {
            if (!alreadySet[i])
            {
                Image playerImage;
                switch (i)
                {
                    case 0:
                        playerImage = p1Control1.GetComponent<Image>();
                        break;
                    case 1:
                        playerImage = p2Control1.GetComponent<Image>();
                        break;
                    case 2:
                        playerImage = p3Control1.GetComponent<Image>();
                        break;
                    case 3:
                        playerImage = p4Control1.GetComponent<Image>();
                        break;
                    case 4:
                        playerImage = p1Control2.GetComponent<Image>();
                        break;
                    case 5:
                        playerImage = p2Control2.GetComponent<Image>();
                        break;
                    case 6:
                        playerImage = p3Control2.GetComponent<Image>();
                        break;
                    default:
                        playerImage = p4Control2.GetComponent<Image>();
                        break;
                }

                playerImage.enabled = false;
            }
        }
    }

    /// <summary>
    /// Maps a control number, as numbered by the ControlAssign constants, to its sprite. 8 and any
    /// number outside 0 to 7 yield the door sprite.
    /// </summary>
    private Sprite getSpriteById(int id)
    {
        switch(id)
        {
            case ControlAssign.I_STEER:
                return steer;
            case ControlAssign.I_ACCEL:
                return accel;
            case ControlAssign.I_GEAR:
                return gear;
            case ControlAssign.I_NAVI:
                return navi;
            case ControlAssign.I_HORN:
                return horn;
            case ControlAssign.I_SCRWIPER:
                return wiper;
            case ControlAssign.I_AIRTEMP:
                return air;
            case ControlAssign.I_LIGHT:
                return slight;
            default:
                return door; //8
        }
    }

   

}
