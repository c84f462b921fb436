/*
 * Manages a crowd of spectators. At start it collects every child tagged "Audience", turns each
 * one toward the active ball and starts a random idle animation. The public reaction methods then
 * cross-fade all spectators into one animation and play a matching sound through aManager. Start
 * must fill the audience array before any reaction is called.
 */
using UnityEngine;

public class AudienceManager : MonoBehaviour
{
    public Transform ballOne;
    public Transform ballTwo;
    /// <summary>
    /// Null until Start calls GetChildrenByOrder; after that it holds one entry per tagged child.
    /// </summary>
    GameObject[] audience;
    public AudioManager aManager;

    void Awake()
    {
        
    }

    void Start()
    {
        GetChildrenByOrder();
        for(int i=0;i<audience.Length;i++)
        {
            SetTarget(ballOne.position, ballTwo.position, audience[i].transform);
        }
        Idle();
    }

    /// <summary>
    /// Walks the children twice, first counting the tagged ones and then filling an array of
    /// exactly that size, so the order follows the hierarchy.
    /// </summary>
    void GetChildrenByOrder()
    {
        int index = 0;

        int count = 0;
        audience = new GameObject[count];

        // Includes this object itself and, by default, leaves out inactive children.
        Transform[] children = gameObject.GetComponentsInChildren<Transform>();

        for(int i=0;i<children.Length;i++)
        {
            if (children[i].tag.Equals("Audience"))
            {
                count++;
            }
        }

        audience = new GameObject[count];

        for (int i = 0; i < children.Length; i++)
        {
            if (children[i].tag.Equals("Audience"))
            {
                audience[index] = children[i].gameObject;
                index++;
            }
        }
    }

    public void SetTarget(Vector3 _ballOne, Vector3 _ballTwo, Transform human)
    {
        Vector3 target = new Vector3();

        // Faces the crowd toward whichever ball Player.activeBall names; any value other than
        // TYPE_ONE picks ball two.
        if(Player.activeBall == BALL_TYPE.TYPE_ONE)
        {
            // Swaps the ball's height for the manager's own y, so LookAt turns spectators toward
            // the ball at a fixed height.
            target = new Vector3(_ballOne.x, transform.position.y, _ballOne.z);
        }
        else
        {
            target = new Vector3(_ballTwo.x, transform.position.y, _ballTwo.z);
        }

        human.LookAt(target);
    }

    public void Idle()
    {
        // Any exception, such as a missing Animator, ends the loop silently, and later spectators
        // keep their current state.
        try
        {
            for (int i = 0; i < audience.Length; i++)
            {

                string idle = string.Empty;

                // The integer overload leaves out the upper bound, so rand is 1 or 2.
                int rand = Random.Range(1, 3);

                switch (rand)
                {
                    case 1:
                        idle = "idle1";
                        break;
                    case 2:
                        idle = "idle2";
                        break;
                    default:
                        idle = "idle1";
                        break;
                }

                SetTarget(ballOne.position, ballTwo.position, audience[i].transform);
                // A zero-length fade on layer 0 switches at once, and the random start point from
                // 0 to 1 keeps spectators from moving in step.
                audience[i].GetComponent<Animator>().CrossFade(idle, 0.0f, 0, Random.Range(0.0f, 1.0f));
            }
        }
        catch { }
    }

    public void Applause()
    {
        try
        {
            for (int i = 0; i < audience.Length; i++)
            {
                // The 0.05 fade and a random offset up to 0.75 stagger the crowd's reaction.
                audience[i].GetComponent<Animator>().CrossFade("applause", 0.05f, 0, Random.Range(0.0f, 0.75f));
            }

            // Each reaction plays its own AudioManager sound.
            aManager.Play(AudioManager.SOUND_APPLAUSE);

        }
        catch { }
    }

    public void Cheer()
    {
        try
        {
            for (int i = 0; i < audience.Length; i++)
            {
                audience[i].GetComponent<Animator>().CrossFade("cheer", 0.05f, 0, Random.Range(0.0f, 0.75f));
            }

            aManager.Play(AudioManager.SOUND_CHEERING);

        }
        catch { }
    }

    public void Booing()
    {
        try
        {
            for (int i = 0; i < audience.Length; i++)
            {
                audience[i].GetComponent<Animator>().CrossFade("booing", 0.05f, 0, Random.Range(0.0f, 0.75f));
            }

            aManager.Play(AudioManager.SOUND_BOOING);

        }
        catch { }
    }

    /// <summary>
    /// Reuses the "booing" animation but plays the separate miss sound.
    /// </summary>
    public void Missed()
    {
        try
        {
            for (int i = 0; i < audience.Length; i++)
            {
                audience[i].GetComponent<Animator>().CrossFade("booing", 0.05f, 0, Random.Range(0.0f, 0.75f));
            }

            aManager.Play(AudioManager.SOUND_MISSED);
        }
        catch { }
    }
}
