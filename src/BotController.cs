/*
 * Moves a customer bot through a fixed loop of waypoints, driven by an integer state that Update
 * checks on each NavMeshAgent arrival. Spawn starts it at waypoints[0] walking to waypoints[1],
 * where it raises MakeOrder, waits three seconds, then walks to waypoints[2] and sits at
 * waypoints[3]. While seated with the agent off, it polls the table each frame until a tray
 * appears, then passes that tray's items to checkOrderEvent. Leave sends it back out through
 * waypoints[2] to waypoints[0], where Spawn restarts the loop.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;

public class BotController : MonoBehaviour
{
    [SerializeField]
    Texture[] textures;

    [SerializeField]
    Transform[] waypoints;

    public Tray table;

    public event System.Action<Item[]> checkOrderEvent;

    Animator animator;
    NavMeshAgent nav;

    /// <summary>
    /// 0 walking to the order point, 1 waiting after ordering, 2 walking to or sitting at the seat,
    /// 3 leaving, 4 order checked and waiting for Leave.
    /// </summary>
    int state;

    void Awake()
    {
        animator = GetComponentInChildren<Animator>();
        nav = GetComponent<NavMeshAgent>();
        // Off until Spawn or Leave is called, so a placed bot stays idle.
        nav.enabled = false;
        state = 0;
    }

    void Update()
    {
        animator.SetFloat("Speed", nav.velocity.magnitude);
        if (nav.enabled)
        {
            // The lower bound excludes a remaining distance of 0, so that reading is never taken
            // as an arrival.
            if (nav.remainingDistance > 0 && nav.remainingDistance < nav.stoppingDistance)
            {
                switch (state)
                {
                    case 0:
                        state = 1;
                        EventManager.TriggerEvent("MakeOrder");
                        StartCoroutine(Waiting());
                        break;
                    case 2:
                        Sit();
                        break;
                    case 3:
                        Spawn();
                        break;
                }
            }
        }
        else
        {
            // Sit turns the agent off, so this branch runs every frame while seated until
            // CheckOrder finds something on the table.
            if (state == 2)
            {
                CheckOrder();
            }
        }
    }

    IEnumerator Waiting()
    {
        yield return new WaitForSeconds(3);
        nav.SetDestination(waypoints[2].position);
        state = 2;
    }

    public void Spawn()
    {
        // The integer Random.Range excludes its upper bound, so any texture index can be picked
        // and textures must not be empty.
        GetComponentInChildren<Renderer>().material.mainTexture =
            textures[Random.Range(0, textures.Length)];
        transform.position = waypoints[0].position;
        transform.rotation = waypoints[0].rotation;
        state = 0;
        animator.SetInteger("State", state);
        nav.enabled = true;
        nav.SetDestination(waypoints[1].position);
    }

    void Sit()
    {
        state = 2;
        nav.enabled = false;
        transform.position = waypoints[3].position;
        transform.rotation = waypoints[3].rotation;
        animator.SetInteger("State", state);
    }

    void CheckOrder()
    {
        // With nothing on the table the bot keeps waiting; the first item there is read as the
        // tray that holds the order.
        if (table.GetContainedItems().Length < 1)
            return;
        Tray tray = table.GetContainedItems()[0] as Tray;
        Item[] items = tray.GetContainedItems();
        if (checkOrderEvent != null)
            checkOrderEvent(items);
        // Leaving state 2 stops the polling in Update until Leave is called.
        state = 4;
    }

    public void Leave()
    {
        // A bot still walking in to order is respawned instead of being sent out.
        if (state == 0)
        {
            Spawn();
            return;
        }
        nav.enabled = true;
        transform.position = waypoints[2].position;
        nav.SetDestination(waypoints[0].position);
        state = 3;
        animator.SetInteger("State", state);
    }
}
