/*
 * Drives an enemy with a NavMeshAgent through idle, patrol, chase and shoot behaviors. Update
 * picks one behavior each frame and calls doIdle, doWalk, doRun or doShoot, which set the agent's
 * speed and ease StateID, the value fed to the animator. Firing happens in FixedUpdate, gated by
 * the CanFire flag that doShoot sets, and raycasts at the player before damaging them. setAlert
 * switches the enemy from its start behavior to its alert behavior, either following the player or
 * cycling waypoints. ApplyDamage lowers Health, alerts the enemy and plays a hit reaction, and at
 * zero OnDead spawns a ragdoll, reports the kill and destroys the enemy.
 */
using UnityEngine;
using UnityEngine.AI;
using System.Collections.Generic;

public class TerroristAI : MonoBehaviour {





    public NavMeshAgent agent;
    public GameObject model;
    public GameObject gunModel;
    public GameObject muzzle;
    public GameObject BulletEffect;
    public Animator animator;
    /// <summary>
    /// Parent whose direct children are read once in Start as patrol points; it must be assigned.
    /// </summary>
    public Transform wayPoints;
    public List<Transform> totalWaypoints = new List<Transform>();
    /// <summary>
    /// Positions copied in Start; patrol targets come from this list, so moving the child
    /// transforms later does not move the targets.
    /// </summary>
    public List<Vector3> _totalWaypoints = new List<Vector3>();

    public enum AlertBehave {WAYPOINTS,FOLLOWER };
    public enum StartBehave {IDLE,WALKER };

    /// <summary>
    /// While true, Update halts the agent and FixedUpdate does not fire; set from outside through
    /// setFreez.
    /// </summary>
    public bool CanFreez;
    public StartBehave _StartBehave;
    public AlertBehave _AlertBehave;

    public bool isAlerted;
    /// <summary>
    /// When true the enemy calls setAlert in Start, so it begins already alerted.
    /// </summary>
    public bool canAlertOther;

    /// <summary>
    /// Seconds accumulated in FixedUpdate while the player is in the line of fire; a shot happens
    /// each time it reaches FireRate.
    /// </summary>
    private float _fireRateCounter;
    private float _reloadCounter;
    public bool isDead;
    public Transform PlayerTarget;

    public float StayTime = 5.0f;
    public float ShootingDistance = 5.0f;
    public float ShootTime = 3.0f;
    public float FireRate = 0.3f;
    public float ReloadTime = 5.0f;
    public float Health = 100.0f;

    public float speedOfchange = 2.0f;
    public float walkSpeed = 1.5f;
    public float runSpeed = 3.5f;

    /// <summary>
    /// Animator blend value written to State_ID on each active frame; doIdle, doWalk, doRun and
    /// doShoot pull it toward 0, 1, 2 and 3.
    /// </summary>
    public float StateID;
    public float PlayerDamageApply = 3.5f;
    public float hitForce = 25.0f;

    private bool CanFire;
    /// <summary>
    /// Name of the last hit-reaction trigger, kept so Update can tell when that animation state is
    /// playing.
    /// </summary>
    private string hit = string.Empty;

    private RaycastHit rayHit;

    public AudioClip FireSound;

    public AudioClip[] AlertDialogues;

    private AudioSource Audios;

    private float pointFinder = 0.0f;

    public GameObject DeadBody;
    public void setFreez(bool value)
    {
        CanFreez = value;
    }
    void Start()
    {
        // Only direct children are collected, in hierarchy order, which sets the sequential patrol
        // order.
        for (int i = 0; i < wayPoints.childCount;i++)
        {
            totalWaypoints.Add(wayPoints.GetChild(i));
        }
        if (totalWaypoints.Count > 0)
        {
            _totalWaypoints.Clear();
            for (int i = 0; i < totalWaypoints.Count; i++)
            {
                _totalWaypoints.Add(totalWaypoints[i].position);
            }
        }
        muzzle.SetActive(false);
        Audios = GetComponent<AudioSource>();
        if (canAlertOther)
        {
            setAlert();
        }
        // Registers this enemy with an off-screen indicator when one exists in the scene; OnDead
        // removes it again.
        if(FindObjectOfType<Greyman.OffScreenIndicator>())
        FindObjectOfType<Greyman.OffScreenIndicator>().AddIndicator(transform, 0);

    }
    private void doIdle()
    {
        StateID = Mathf.Lerp(StateID, 0.0f, Time.deltaTime * speedOfchange);
        // Clamping to the range 0..0 leaves StateID at exactly 0, so idle sets the parameter at
        // once instead of easing it.
        StateID = Mathf.Clamp(StateID, 0.0f, 0.0f);
        // The speed check makes the stop run once per change; acceleration 100 and zero velocity
        // bring the agent to a halt almost at once.
        if (agent.speed != 0)
        {

            agent.speed = 0;
            agent.acceleration = 100;
            agent.Stop();
            agent.velocity = Vector3.zero;
        }
    }
    private void doWalk()
    {
        // Lerp with t = deltaTime × speedOfchange closes a fixed share of the gap each frame: at
        // 60 fps and 2.0 that is about 3.3%.
        StateID = Mathf.Lerp(StateID, 1.0f, Time.deltaTime * speedOfchange);
        // The clamp's upper bound makes a drop instant: coming from shooting at 3, walking snaps
        // StateID straight to 1, while a rise from 0 is eased.
        StateID = Mathf.Clamp(StateID, 0.0f, 1.0f);
        // Walking and running use acceleration 8 and resume an agent that idle or shooting
        // stopped.
        if (agent.speed != walkSpeed)
        {
            agent.speed = walkSpeed;
            agent.acceleration = 8.0f;
            agent.Resume();
        }
        // LookRotation needs a non-zero direction, so the model keeps its heading when the agent
        // has no desired movement.
        if (agent.desiredVelocity != Vector3.zero)
        {
            Quaternion lookRotation = Quaternion.LookRotation(agent.desiredVelocity);
            model.transform.rotation = Quaternion.Slerp(model.transform.rotation, lookRotation, Time.deltaTime * speedOfchange * 2.0f);
        }
    }
    private void doRun()
    {
        StateID = Mathf.Lerp(StateID, 2.0f, Time.deltaTime * speedOfchange);
        // A drop from 3 snaps straight to 2; a rise from 0 or 1 is eased.
        StateID = Mathf.Clamp(StateID, 0.0f, 2.0f);
        if (agent.speed != runSpeed)
        {
            agent.speed = runSpeed;
            agent.acceleration = 8.0f;
            agent.Resume();
        }
        if (agent.desiredVelocity != Vector3.zero)
        {
            Quaternion lookRotation = Quaternion.LookRotation(agent.desiredVelocity);
            model.transform.rotation = Quaternion.Slerp(model.transform.rotation, lookRotation, Time.deltaTime * speedOfchange * 2.0f);
        }
    }

    /// <summary>
    /// Time.deltaTime read inside FixedUpdate is the fixed step, so the fire rate does not depend
    /// on frame rate.
    /// </summary>
    void FixedUpdate()
    {
        if (CanFire && !CanFreez)
        {
            // Aims half a unit above the player's pivot.
            Vector3 dir = (PlayerTarget.position + new Vector3(0.0f, 0.5f, 0.0f)) - muzzle.transform.position;
            // The flash shows only on the tick that fires, also when the ray misses the player.
            muzzle.SetActive(false);
            // Only a hit whose collider is tagged Player counts; any other object along the
            // 100-unit ray blocks the shot.
            if (Physics.Raycast(muzzle.transform.position, dir, out rayHit, 100.0f))
            {
                if (rayHit.collider.tag == "Player")
                {
                    Debug.DrawRay(muzzle.transform.position, dir,Color.red);
                    // With FireRate 0.3 and a 0.02 s fixed step this fires about every 15 ticks;
                    // the counter keeps its value when the ray misses or firing stops, so the next
                    // shot can come sooner.
                    _fireRateCounter += Time.deltaTime;
                    if (_fireRateCounter >= FireRate)
                    {
                        _fireRateCounter = 0.0f;
                        if (Audios)
                        {
                            Audios.PlayOneShot(FireSound);
                        }
                        muzzle.SetActive(true);
                        // The player object must carry an FPSPlayer component.
                        PlayerTarget.GetComponent<FPSPlayer>().ApplyDamage(PlayerDamageApply, null, false);
                        // The random offsets are non-negative and added to the unnormalized
                        // direction, so the effect tilts up and to one side, and the same offset
                        // bends it less when the player is far away.
                        Vector3 newdir = dir + new Vector3(Random.Range(0, 0.25f), Random.Range(0, 0.8f), Random.Range(0, 0.25f));
                        Instantiate(BulletEffect, muzzle.transform.position, Quaternion.LookRotation(newdir));
                    }
                    else
                    {
                        muzzle.SetActive(false);

                    }
                }
            }
        }
        else
        {
            muzzle.SetActive(false);
        }
    }
    /// <summary>
    /// Picks a random point within radius of the player, not of this enemy, and snaps it to the
    /// nearest navmesh point within the same radius using area mask 1.
    /// </summary>
    private Vector3 getRandomPoint(float radius)
    {
        Vector3 randomPose = Random.insideUnitSphere * radius;
        randomPose += PlayerTarget.position;
        NavMeshHit hit;
        NavMesh.SamplePosition(randomPose, out hit, radius, 1);
        return hit.position;
    }

    private void doReload()
    {

    }
    /// <summary>
    /// When false it only clears CanFire; when true it eases StateID toward 3, turns the model
    /// toward the player and halts the agent.
    /// </summary>
    private void doShoot(bool canShoot)
    {

        CanFire = canShoot;
        if (canShoot)
        {
            StateID = Mathf.Lerp(StateID, 3.0f, Time.deltaTime * speedOfchange);
            StateID = Mathf.Clamp(StateID, 0.0f, 3.0f);
            Vector3 direction = (PlayerTarget.position - transform.position);

            // Zeroing y limits the turn to yaw, so the model does not tilt toward a player
            // standing higher or lower.
            direction.y = 0;
            Quaternion lookRotation = Quaternion.LookRotation(direction);
            model.transform.rotation = Quaternion.Slerp(model.transform.rotation, lookRotation, Time.deltaTime * speedOfchange * 2.0f);
            if (agent.speed != 0)
            {
                agent.speed = 0;
                agent.acceleration = 100;
                agent.Stop();
                agent.velocity = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Runs once per enemy, since later calls do nothing while isAlerted is true. AlertDialogues
    /// must hold a clip whenever an AudioSource is present, because an empty array makes index 0
    /// out of range.
    /// </summary>
    public void setAlert()
    {
        if (!isAlerted)
        {
            if (Audios)
            {
                Audios.PlayOneShot(AlertDialogues[Random.Range(0, AlertDialogues.Length)]);
            }
            isAlerted = true;
            // If the player is found here, a FOLLOWER gets its first point within 5 units of the
            // player; otherwise Update looks the player up on a later frame.
            if (PlayerTarget == null)
            {
                if (FindObjectOfType<FPSPlayer>())
                {
                    PlayerTarget = FindObjectOfType<FPSPlayer>().gameObject.transform;
                    if (_AlertBehave == AlertBehave.FOLLOWER)
                    {
                        tempPose = getRandomPoint(5.0f);
                        agent.SetDestination(tempPose);
                        if (agent.destination != tempPose)
                        {
                            agent.SetDestination(tempPose);
                        }
                    }
                }
                   
            }
        }
    }
    public bool getAlert()
    {
        return isAlerted;
    }
    public bool canAlertOthers()
    {
        return canAlertOther;
    }
    private float shootTimer = 0.0f;
    private float stayTimer = 0.0f;
    private Vector3 tempPose;
    public int indexOfPosition = 0;
    public bool isRandom = false;
    /// <summary>
    /// Damage after death is ignored. Example: Health 100 and hits of 40 leave 60, then 20, then
    /// -20, which kills on the third hit.
    /// </summary>
    public void ApplyDamage(float _dmg, Vector3 _dir, string _hittedOn)
    {




        if (isDead)
        {
            return;
        }
        Health -= _dmg;
        if (Health <= 0)
        {
            // OnDead runs before isDead is set; Destroy takes effect after the frame, so the alert
            // and hit trigger below still run.
            OnDead(_dir);
            isDead = true;
        }
        if (!getAlert())
        {
            setAlert();
        }
        // Random.Range with ints excludes the maximum, so the trigger is Hitted_1, Hitted_2 or
        // Hitted_3.
        hit = "Hitted_" + Random.Range(1, 4).ToString();
        animator.SetTrigger(hit);
    }
    /// <summary>
    /// Swaps the enemy for the DeadBody prefab at the model's pose and pushes every rigidbody in it
    /// along dir.
    /// </summary>
    private void OnDead(Vector3 dir)
    {
        if (FindObjectOfType<Greyman.OffScreenIndicator>())
            FindObjectOfType<Greyman.OffScreenIndicator>().RemoveIndicator(transform);
        GameObject dead= Instantiate(DeadBody, model.transform.position, model.transform.rotation);
         Transform [] ragdollParts=  dead.GetComponentsInChildren<Transform>();
        foreach (Transform ragdollPart in ragdollParts)
        {

            // The impulse is hitForce divided by fixedDeltaTime × 100: with a 0.02 s step and
            // hitForce 25, each rigidbody gets 12.5 × dir.
            if (ragdollPart.gameObject.GetComponent<Rigidbody>())
                ragdollPart.gameObject.GetComponent<Rigidbody>().AddForce(dir * hitForce / (Time.fixedDeltaTime * 100.0f), ForceMode.Impulse);
        }

        // Reports the kill to the game manager before the enemy object is destroyed.
        lansaLor.GameManager.instance.updateTerroristKills();

        Destroy(this.gameObject);


    }

    /// <summary>
    /// The order of the checks sets priority: game over first, then hit reaction or freeze, then
    /// unalerted patrol, then alerted combat.
    /// </summary>
    void Update()
    {

        // After a win or loss the enemy drops its alert, stops firing and parks its destination at
        // its own position on every frame.
        if (lansaLor.GameManager.instance.gameState == lansaLor.GameState.Completed || lansaLor.GameManager.instance.gameState == lansaLor.GameState.Failed)
        {
            isAlerted = false;
            doShoot(false);
            doIdle();

            agent.SetDestination(transform.position);
            muzzle.SetActive(false);
            return;
        }
        if (!isDead)
        {
            // Halts while the layer-0 state named by hit is past 90% of its playback, or while
            // CanFreez is set; returning here also skips the State_ID update.
            if ((animator.GetCurrentAnimatorStateInfo(0).IsName(hit) &&
                animator.GetCurrentAnimatorStateInfo(0).normalizedTime > 0.9f) || CanFreez)
            {

                if (agent.speed != 0)
                {
                    agent.speed = 0;
                    agent.velocity = Vector3.zero;
                    agent.acceleration = 100;
                    agent.Stop();
                }
                return;
            }
            animator.SetFloat("State_ID", StateID);
        
            if (!isAlerted)
            {
                if (_StartBehave == StartBehave.IDLE)
                {
                    doIdle();
                }
                else if (_StartBehave == StartBehave.WALKER)
                {
                   
                    // A WALKER waits StayTime at each point before choosing the next one, and
                    // idles while it waits.
                    if (agent.remainingDistance < 0.5f)
                    {
                     
                        stayTimer += Time.deltaTime;
                        if (stayTimer >= StayTime)
                        {
                            stayTimer = 0.0f;

                            if (isRandom)
                            {
                                // A random choice may pick the current waypoint again; then no new
                                // destination is set and the enemy waits another StayTime.
                                indexOfPosition = Random.Range(0, _totalWaypoints.Count);
                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                            else
                            {
                                // Sequential order wraps: with 3 waypoints, index 2 becomes 3 and
                                // resets to 0. From the starting index 0 the first target is index
                                // 1. A WALKER needs at least one waypoint, or the list access
                                // throws.
                                indexOfPosition = indexOfPosition + 1;
                                if (indexOfPosition >= _totalWaypoints.Count)
                                {
                                    indexOfPosition = 0;
                                }
                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                        }
                        doIdle();
                    }
                    else
                    {
                        doWalk();
                    }
                }
            }
            else
            {
                // An alerted enemy without a target searches for the player, sends itself to a
                // point near them and does nothing more this frame.
                if (PlayerTarget == null )
                {
                    if (FindObjectOfType<FPSPlayer>())
                    {
                        PlayerTarget = FindObjectOfType<FPSPlayer>().gameObject.transform;
                        tempPose = getRandomPoint(5.0f);
                        agent.SetDestination(tempPose);
                        if (agent.destination != tempPose)
                        {
                            agent.SetDestination(tempPose);
                        }
                    }
                  
                    return;

                }
               
                // A FOLLOWER chases the player until within ShootingDistance, then shoots from
                // random points near them, moving to a new one after every ShootTime seconds of
                // standing.
                if (_AlertBehave == AlertBehave.FOLLOWER)
                {

                    if (Vector3.Distance(PlayerTarget.position, transform.position) < ShootingDistance)
                    {
                        // Within 1 unit of its point it shoots; shootTimer counts only standing
                        // frames and resets when it reaches ShootTime.
                        if (agent.remainingDistance < 1f)
                        {
                            shootTimer += Time.deltaTime;
                            if (shootTimer >= ShootTime)
                            {
                                shootTimer = 0.0f;
                                tempPose = getRandomPoint(5.0f);
                                agent.SetDestination(tempPose);
                                if (agent.destination != tempPose)
                                {
                                    agent.SetDestination(tempPose);
                                }
                            }
                            else
                            {
                                doShoot(true);
                            }
                        }
                        else
                        {
                            doRun();
                            doShoot(false);
                            // Picks a fresh point whenever the destination is not the last one
                            // chosen, as happens right after chasing, when the destination was the
                            // player's position.
                            if (agent.destination != tempPose)
                            {
                                tempPose = getRandomPoint(5.0f);
                                agent.SetDestination(tempPose);
                                
                            }
                        }
                    }
                    else
                    {
                        // Out of range, the destination follows the player's current position each
                        // time it changes.
                        doRun();
                        doShoot(false);
                        if (agent.destination != PlayerTarget.position)
                        {
                            agent.SetDestination(PlayerTarget.position);
                        }
                    }
                }
                else if (_AlertBehave == AlertBehave.WAYPOINTS)
                {
                    // In WAYPOINTS mode the enemy shoots at each point for ShootTime seconds, then
                    // runs to the next one, chosen at random or in order as on patrol, and holds
                    // fire on the way.
                    if (agent.remainingDistance < 0.5f)
                    {
                        shootTimer += Time.deltaTime;
                        if (shootTimer >= ShootTime)
                        {
                            shootTimer = 0.0f;

                            if (isRandom)
                            {
                                indexOfPosition = Random.Range(0, _totalWaypoints.Count);
                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                            else
                            {
                                indexOfPosition = indexOfPosition + 1;
                                if (indexOfPosition >= _totalWaypoints.Count)
                                {
                                    indexOfPosition = 0;
                                }
                                if (agent.destination != _totalWaypoints[indexOfPosition])
                                {
                                    agent.SetDestination(_totalWaypoints[indexOfPosition]);
                                }
                            }
                        }
                        else
                        {
                            // doShoot only enables firing; FixedUpdate still needs a clear ray to
                            // the player before a shot happens.
                            doShoot(true);
                        }
                    }
                    else
                    {
                        doRun();
                        doShoot(false);
                    }
              
                }
            }
        }
    }
}
