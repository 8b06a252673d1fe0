/*
 * Runs one pooled monster: it rebuilds level-scaled stats and a life bar on each reuse, then moves
 * the monster along a Seeker path or flies it to a target and attacks. ResetSpawn hooks OnHit into
 * the Targetable and loops SimpleAI or FlyingAI until State becomes Dead. OnHit turns a
 * projectile's event entries into damage and status effects. The burn and slow coroutines share
 * the isBurn and isFrozen flags and the body materials. Update counts down the attack timer that
 * both AI loops wait on, and the life bar timer that OnHit sets.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EasyEditor;
using PathologicalGames;
using Pathfinding;
public class EnemiesAI : MonoBehaviour
{
  
    [Inspector(group = "Basic Info")]
    public string MonsterName;
    /// <summary>
    /// Scales the cached stats in UpdateHealth. Example: with CacheHP 20 at Level 3, a normal
    /// monster has 60 HP and a boss has 600.
    /// </summary>
    public int Level;
    public bool isBoss;
    /// <summary>
    /// Chooses the loop in ResetSpawn. True runs FlyingAI with no pathfinding; false requests
    /// Seeker paths and follows them in SimpleAI.
    /// </summary>
    public bool isFlyingType;
    [Range(1f, 10f)]
    public float speed = 5f;
    /// <summary>
    /// Current health rather than a fixed base: UpdateHealth overwrites it from CacheHP on every
    /// spawn, and hits subtract from it.
    /// </summary>
    public float BaseHP;
    [Inspector(group = "Stats")]
    public float FullHealth;
    [Range(5, 250)]
    public int GoldAmount;
    [Range(0, 250)]
    public int Exp;
    //Defense Stats
    [Range(-1f, 1f)]
    public float NormalDefence = 1f;
    /// <summary>
    /// Each elemental defence multiplies the matching entry in OnHit, so 1 takes it whole, 0
    /// ignores it, and a negative value lowers the hit's total. Example: Fire 40 with FireDefence
    /// -0.5 adds -20.
    /// </summary>
    [Range(-1f, 1f)]
    public float FireDefence;
    [Range(-1f, 1f)]
    public float WaterDefence;
    [Range(-1f, 1f)]
    public float EarthDefence;
    [Range(-1f, 1f)]
    public float WindDefence;
    [Range(-1f, 1f)]
    public float LightDefence;
    [Range(-1f, 1f)]
    public float DarkDefence;
    //Attack Stats
    public bool CanHitMultiple;
    [Range(3f,50f)]
    public float AttackDistance;
    [Range(0.1f, 10f)]
    public float AttackInterVal = 1f;
    private float AttackInterValCurrent;
    public float AttackMin;
    public float AttackMax;
    /// <summary>
    /// Sent to the fire controller as the MonsterDamage event value when ResetSpawn starts.
    /// </summary>
    public float AttackDamage = 5f;
    public _StatusStat StatusStat = _StatusStat.None;
    //Mechanics
    [HideInInspector]
    public Transform AttackTarget;
    /// <summary>
    /// OnHit is added to it in ResetSpawn and removed in OnDespawned, so hits reach this script
    /// only between those two calls.
    /// </summary>
    public Targetable GetTargetable;
    Seeker GetSeeker;
    [HideInInspector]
    public TurretAI ShooterAI;
    Transform thisTran;
    GameObject thisGameObject;
    Rigidbody thisRigidBody;
    /// <summary>
    /// The layer read in Awake. ResetSpawn restores it because SetToDead moves the object to layer
    /// 2.
    /// </summary>
    int DefaultLayer;    
    /// <summary>
    /// OnPathComplete claims each good path and releases the one it replaces, so this script holds
    /// at most one claimed path.
    /// </summary>
    Path Path;
    int currentWaypointIndex = 0;  
    /// <summary>
    /// SimpleAI moves on to the next waypoint once it is this close to the current one.
    /// </summary>
    float NextWayPointDistance = 5;
 
    //Action Flags
    bool AlreadyTriggered;

    /// <summary>
    /// Keeps TweeningLifeBar from starting a second fade while one is running.
    /// </summary>
    bool isTweening;
    
    /// <summary>
    /// Prefix for the hit text, such as a critical or slow label. OnHit clears it on every hit.
    /// </summary>
    string DamageText = string.Empty;
 
    //Pool State
    public _State State = _State.Idle;
    //LifeBar
    EnergyBar GetLifeBar;
    [Inspector(group = "Inspector Variables")]
    public Transform LifeBarPoition;


    public GameObject TweenObject;
    public Animator AnimController;


    #region ElementStauses
    bool isBurn;
    bool isStun;
    bool isFrozen;
    bool isSlow;
    #endregion
    /// <summary>
    /// Holds the running ApplyHit, so a burn tick can stop the flash.
    /// </summary>
    IEnumerator HitFlash;

    bool DecisionMade;
    bool PathisReady;
    public enum _SeekerType
    {
        Townhall = 0,
        Wall,
        Turret,
        Platform,       
        Resource,
        All
    }
    public enum _State
    {
        Moving = 0,
        Dead,
        Idle,
        Attacking,
        Wondering
        
    }

    public enum _StatusStat
    {
        Burn = 0,
        Stun,
        Frozen,
        Slow,
        None
        
    }

    AreaTargetTracker GetTracker;
    /// <summary>
    /// Only Townhall sets AttackTarget in OnSpawned; every other value leaves it as it was.
    /// </summary>
    public EnemiesAI._SeekerType SeekerType;
    [Inspector(group = "Inspector Variables")]
    public Transform Detection;
    EventFireController GetFireController;

    /// <summary>
    /// Renderers that the hit, burn and slow routines switch between the Normal, Hit, Fire and
    /// Frost materials.
    /// </summary>
    public List<MeshRenderer> BodyParts = new List<MeshRenderer>();

    public Material NormalShader;
    public Material HitShader;
    public Material FireShader;
    public Material FrostShader;
    /// <summary>
    /// Copies the prefab values once, so UpdateHealth rebuilds from the same base on each reuse.
    /// Example: Level 3 always gives 3 × CacheGold, never 3 × a previous spawn's gold.
    /// </summary>
    void Awake()
    {
        CacheGold = GoldAmount;
        CacheHP = BaseHP;
        CacheExp = Exp;
        
        CacheSpeed = speed;
        CacheAttackDamage = AttackDamage;
        
        thisGameObject = gameObject;
        thisTran = transform;
        thisRigidBody = thisGameObject.GetComponent<Rigidbody>();
        // Detection has to carry an AreaTargetTracker, because ClearSight and SimpleAI read it.
        GetTracker = Detection.GetComponent<AreaTargetTracker>();
        GetFireController = thisGameObject.GetComponent<EventFireController>();
        GetSeeker = thisGameObject.GetComponent<Seeker>();
        DefaultLayer = thisGameObject.layer;
        AttackInterValCurrent = AttackInterVal;
        // Saved so that OnSpawned can undo the doubled body scale from SetAsBoss.
        CacheBodyScale = TweenObject.transform.localScale;


    }
    int CacheGold;
    int  CacheExp;
    float CacheHP;
    float CacheSpeed;
    float ShowLifeBar;
    float CacheAttackDamage;
    Vector3 CacheBodyScale;
    
    /// <summary>
    /// Replaces the fire controller's event list with a single entry, so each call drops whatever
    /// entries were there before.
    /// </summary>
    public void CreateEventInfo(string infoName, float infoValue, float duration)
    {
        EventInfoList info = GetFireController.eventInfoList;
        info.Clear();
        var item = new EventInfo();
        item.name = infoName;
        item.value = infoValue;
        item.duration = duration;
        info.Add(item);
        GetFireController.eventInfoList = info;
		
    }

    /// <summary>
    /// Resets what a reused monster shows. Stats and the life bar are rebuilt later, in ResetSpawn.
    /// </summary>
    void OnSpawned()
    {
        // Zero keeps the life bar hidden in Update until a hit sets the timer to 5.
        ShowLifeBar = 0;
        switch(SeekerType)
        {
            case _SeekerType.Townhall:
                AttackTarget = GamePlayLogic.Instance.HeartOfIsland;
                break;

            case _SeekerType.Turret:
                break;

            case _SeekerType.Wall:
                break;

            case _SeekerType.Platform:
                break;

            case _SeekerType.All:
                break;

            case _SeekerType.Resource:
                break;
        }

        foreach(var item in BodyParts)
        {
            item.material = NormalShader;
        }
        
        // The death routines disable this collider, so it has to be turned back on for hits to
        // land.
        thisGameObject.GetComponent<CapsuleCollider>().enabled = true;
        // A reused monster comes back as a plain one: not a boss (SetAsBoss follows for one), and
        // free of the burn and slow flags that a death in the middle of them leaves set.
        isBoss = false;
        TweenObject.transform.localScale = CacheBodyScale;
        isBurn = false;
        isFrozen = false;
    }
    /// <summary>
    /// Unhooks OnHit and returns the life bar's parent to the Bar pool. UpdateHealth spawns a new
    /// bar on the next reuse.
    /// </summary>
    void OnDespawned()
    {

        GetTargetable.RemoveOnHitDelegate(OnHit);

        if(GetLifeBar!= null)
        {
            PathologicalGames.PoolManager.Pools["Bar"].Despawn(GetLifeBar.transform.parent);
        }
	}

    /// <summary>
    /// UpdateHealth reads isBoss here, so SetAsBoss has to run before this point for boss stats and
    /// the boss bar to apply.
    /// </summary>
    public IEnumerator ResetSpawn()
    {
        UpdateHealth();
        GetTargetable.AddOnHitDelegate(OnHit);
        thisGameObject.layer = DefaultLayer;
        State = _State.Idle;
        if(GetLifeBar!=null)
        {
            NGUITools.SetActive(GetLifeBar.gameObject, true);
        }
        // For one second after spawning, the monster cannot be targeted and does not move.
        yield return new WaitForSeconds(1);
        GetTargetable.isTargetable = true;
        AlreadyTriggered = false;
        // Sends this spawn's level-adjusted AttackDamage to the fire controller as its only event
        // entry.
        CreateEventInfo("MonsterDamage", AttackDamage, 0);
          
        if(!isFlyingType)
        {
            while( State != _State.Dead)
            {
                // A path is requested only when none exists or the seeker is idle. SimpleAI then
                // waits for it, and each round ends with a 3-second pause.
                if(Path == null || GetSeeker.IsDone())
                {
                    // AttackTarget has to be set by this point; in this class only the Townhall
                    // seeker type sets it.
                    GetSeeker.StartPath(thisTran.position, AttackTarget.position , OnPathComplete);

  
                   yield return StartCoroutine(SimpleAI());

                }
                Debug.Log("Seeker is null or is not yet done calculating path");
                yield return new WaitForSeconds(3);
            }
        }
        else
        {
            // Flying monsters pick their own target on each FlyingAI round.
            AttackTarget = null;
            while (State != _State.Dead)
            {
                yield return StartCoroutine(FlyingAI());
            }
        }     
    }

 
   
    /// <summary>
    /// Seeker callback. A path with an error is released at once; a good path replaces the old one
    /// and restarts the walk at waypoint 0.
    /// </summary>
    public void OnPathComplete(Path p)
	{
		p.Claim(this);


		if (!p.error)
		{
			if (Path != null) Path.Release(this);
				Path = p;
			// Reset the waypoint counter so that we start to move towards the first point in the path
			currentWaypointIndex = 0;
		}
		else
		{
			p.Release (this);
			Debug.Log ("Oh noes, the target was not reachable: "+p.errorLog);
		}
	}
    /// <summary>
    /// Example with CacheHP 20 at Level 3: a normal monster gets 60 HP and +3 damage, and a boss
    /// gets 600 HP and +4.5 damage. Both get three times the cached gold and Exp of CacheExp × 3 ×
    /// 2.
    /// </summary>
    void UpdateHealth()
    {
        if (isBoss)
        {
            BaseHP = CacheHP * Level *10;
            GoldAmount = CacheGold * Level;
            Exp = CacheExp * Level * 2;

            // Grows the monster over 3 seconds, starting from the zero scale that a death leaves.
            thisTran.DOScale(new Vector3(1.5f, 1.5f, 1.5f), 3);
            speed = CacheSpeed;
            AttackDamage = CacheAttackDamage + (Level * 1.5f);

            // The boss bar prefab has a name label, which the next line fills in.
            GetLifeBar = PoolManager.Pools["Bar"].Spawn("EnergyBarBoss").GetChild(0).GetComponent<EnergyBar>();
            GetLifeBar.transform.parent.GetComponent<BarInfo>().BossName.text = MonsterName;
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().target = LifeBarPoition;
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().gameCamera = GamePlayLogic.Instance.GameCamera;
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().uiCamera = GamePlayLogic.Instance.GuiCamera;
        }
        else
        {
            BaseHP = CacheHP*Level;
            Exp = CacheExp * Level * 2;
            GoldAmount = CacheGold * Level;

            thisTran.DOScale(Vector3.one, 3);
            speed = CacheSpeed;
            AttackDamage = CacheAttackDamage + Level;
            
            GetLifeBar = PoolManager.Pools["Bar"].Spawn("EnergyBarNormal").transform.GetChild(0).GetComponent<EnergyBar>();
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().target = LifeBarPoition;
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().gameCamera = GamePlayLogic.Instance.GameCamera;
            GetLifeBar.transform.parent.GetComponent<UIFollowTarget>().uiCamera = GamePlayLogic.Instance.GuiCamera;
        }
       
        // Set after either branch, so a new spawn's bar starts from full health.
        FullHealth = BaseHP;        
    }
    /// <summary>
    /// Fades the bar in, holds it for 5 seconds, then fades it out. A call made while a fade is
    /// running does nothing.
    /// </summary>
    public IEnumerator TweeningLifeBar()
    {
        if (!isTweening)
        {
            isTweening = true;
            TweenAlpha.Begin(GetLifeBar.gameObject, 0.5f, 1);
            yield return new WaitForSeconds(5f);
            TweenAlpha.Begin(GetLifeBar.gameObject, 0.5f, 0);
            isTweening = false;
        }
    }
    /// <summary>
    /// A death with no turret credit: it lowers the wave count, awards Exp and gold, and ends the
    /// wave at zero. Unlike SetToDead, it leaves SpawnMonsterList unchanged.
    /// </summary>
    public void AutoDeath()
    {
        AlreadyTriggered = true;
        GetTargetable.isTargetable = false;
        // Stopping the coroutines first ends the AI loop and any burn or slow timers before the
        // object goes back to the pool.
        this.StopAllCoroutines();
        thisGameObject.GetComponent<CapsuleCollider>().enabled = false;
        WaveSet.Instance.TotalMonster = (int)WaveSet.Instance.TotalMonster - 1;
        DatabaseController.Instance.GetSaveSystem.GetKillAmount(Exp, GoldAmount);
        
        if((int)WaveSet.Instance.TotalMonster <= 0)
        {
            WaveSet.Instance.WaveEnd();
        }
        State = _State.Dead;
        // Zero scale hides the body until it despawns; UpdateHealth scales it back up on reuse.
        thisTran.localScale = Vector3.zero;
        PoolManager.Pools["Monsters"].Despawn(transform, 0.3f);
        if(!isBoss)
        {
            PoolManager.Pools["Particles"].Spawn("MonsterDeath", transform.position, Quaternion.identity);
        }
        else
        {
            PoolManager.Pools["Particles"].Spawn("BossDeath", transform.position, Quaternion.identity);
        }
        

        
    }
    /// <summary>
    /// Clears a monster with no rewards, wave count change or kill credit.
    /// </summary>
    public void PlayerLoseSetToDead()
    {
        this.StopAllCoroutines();
        AlreadyTriggered = true;
        GetTargetable.isTargetable = false;
        State = _State.Dead;
        thisTran.localScale = Vector3.zero;
        PoolManager.Pools["Monsters"].Despawn(transform, 0.3f);
    }
    /// <summary>
    /// Turret kill: credits the turret, awards Exp and gold, and removes the monster from the wave
    /// list and its count.
    /// </summary>
    public void SetToDead(TurretAI SendBackToTurret)
    {
        this.StopAllCoroutines();
        AlreadyTriggered = true;
        GetTargetable.isTargetable = false;
        // Layer 2 is Unity's built-in Ignore Raycast layer, so rays pass through the dying
        // monster.
        thisGameObject.layer = 2;
        thisGameObject.GetComponent<CapsuleCollider>().enabled = false;
        WaveSet.Instance.TotalMonster = (int)WaveSet.Instance.TotalMonster - 1;
        SendBackToTurret.AddToCurrentKill(1);
        DatabaseController.Instance.GetSaveSystem.GetKillAmount(Exp, GoldAmount);

        if ((int)WaveSet.Instance.TotalMonster <= 0)
        {
            WaveSet.Instance.WaveEnd();                
        }
        State = _State.Dead;
        thisTran.localScale = Vector3.zero;

        WaveSet.Instance.SpawnMonsterList.Remove(transform);
        Transform DeathParticle;
        if (!isBoss)
        {
            DeathParticle = PoolManager.Pools["Particles"].Spawn("MonsterDeath", thisTran.position, Quaternion.identity);
        }
        else
        {
            DeathParticle = PoolManager.Pools["Particles"].Spawn("BossDeath", thisTran.position, Quaternion.identity);
        }
        // Hides the bar at once with a zero-length fade.
        TweenAlpha.Begin(GetLifeBar.gameObject, 0, 0);
        // The 2-second delay lets the death particle play; the particle itself goes back to its
        // pool after 5 seconds.
        PoolManager.Pools["Monsters"].Despawn(transform, 2f);
        PoolManager.Pools["Particles"].Despawn(DeathParticle, 5f);
    }

    /// <summary>
    /// Flags the monster for boss stats in UpdateHealth and doubles its body. OnSpawned undoes both
    /// on reuse.
    /// </summary>
    public void SetAsBoss()
    {
        isBoss = true;
        gameObject.tag = "BOSS";
        TweenObject.transform.localScale = new Vector3(2, 2, 2);
    }
    /// <summary>
    /// Casts a ray from Detection toward the target, as far as the tracker's x range, against every
    /// layer except this object's own. It returns true only when the first thing hit is the target,
    /// so anything in between blocks sight.
    /// </summary>
    bool ClearSight(Transform _Target)
    {
        RaycastHit _RaycastHit;
        if (Physics.Raycast(Detection.position, _Target.position - Detection.position,out _RaycastHit, GetTracker.range.x,~(1 << thisGameObject.layer)))
        {
            if(_RaycastHit.transform == _Target)
            {
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// ForwardAttackEvent.Attack calls this.
    /// </summary>
    public void TriggerAttack()
    {
        GetFireController.FireImmediately(true);        
    }
    /// <summary>
    /// One round of flying behaviour, either an attack run or a wander; ResetSpawn repeats it until
    /// State is Dead.
    /// </summary>
    IEnumerator FlyingAI()
    {
        // The integer overload leaves out the upper bound, so x and z fall in -40..39 and height
        // in 10..29. The floor calls below leave these whole numbers unchanged.
        float MapBoundriesX = UnityEngine.Random.Range(-40, 40);
        float MapBoundriesY = UnityEngine.Random.Range(10, 30);
        float MapBoundriesZ = UnityEngine.Random.Range(-40, 40);
        

        Vector3 WonderPOS = new Vector3(Mathf.FloorToInt(MapBoundriesX), Mathf.FloorToInt(MapBoundriesY), Mathf.FloorToInt(MapBoundriesZ));

        int Decision = NGUITools.RandomRange(0, 1);
        //Attack Decision
        switch(Decision)
        {
            case 0:
                State = _State.Attacking;

                //search for attackable turrets
                AttackTarget = null;
                // The first turret in list order that is not disabled becomes the target.
                foreach (Transform T in GamePlayLogic.Instance.AttackAbleTurrets)
                {
                    if (T.GetComponent<TurretAI>().isDisabled)
                    {
                        continue;
                    }else
                    {
                        AttackTarget = T;
                        break;
                    }
                }
                //If there is any,attack them
                if(AttackTarget != null)
                {                   
                    // Flies toward the turret until within AttackDistance, stopping early if the
                    // turret becomes disabled.
                    while (Vector3.Distance(thisTran.localPosition, AttackTarget.gameObject.transform.localPosition) > AttackDistance)
                    {
                        AnimController.SetBool("isMoving", true);
                        Vector3 dir = (AttackTarget.gameObject.transform.localPosition - thisTran.position).normalized;
                        if (AttackTarget.GetComponent<TurretAI>().isDisabled)
                        {
                            break;
                        }
                        else
                        {
                            thisTran.Translate(dir * speed * Time.deltaTime);
                            yield return new WaitForFixedUpdate();
                        }
                    }

                    // Attacks each time the interval runs out, for as long as the turret stays
                    // active.
                    while (!AttackTarget.gameObject.GetComponent<TurretAI>().isDisabled)
                    {
                        
                        while (AttackInterValCurrent > 0)
                        {
                            yield return new WaitForFixedUpdate();
                        }
                        AnimController.SetTrigger("TrigAttack");
                        AttackInterValCurrent = AttackInterVal;
                        yield return new WaitForFixedUpdate();
                    }

                }else
                {
                    // With no active turret, the monster heads for HeartOfIsland instead.
                    AttackTarget = GamePlayLogic.Instance.HeartOfIsland.transform;

                    while (Vector3.Distance(thisTran.localPosition, AttackTarget.localPosition) > AttackDistance)
                    {
                        AnimController.SetBool("isMoving", true);
                        Vector3 dir = (AttackTarget.transform.localPosition - thisTran.position).normalized;
                        thisTran.Translate(dir * speed * Time.deltaTime);
                        yield return new WaitForFixedUpdate();
                    }

                    // After each attack the turret list is scanned again, and the loop is left as
                    // soon as an active turret takes over as target.
                    while (DatabaseController.Instance.GetSaveSystem.DyMaxHealth > 0)
                    {
                        
                        while (AttackInterValCurrent > 0)
                        {
                            yield return new WaitForFixedUpdate();
                        }
                        AnimController.SetTrigger("TrigAttack");
                        AttackInterValCurrent = AttackInterVal;
                        yield return new WaitForFixedUpdate();

                        //check the attackable turrets if the are clear, stop the attack routine
                        foreach (Transform T in GamePlayLogic.Instance.AttackAbleTurrets)
                        {
                            if (T.GetComponent<TurretAI>().isDisabled)
                            {
                                continue;
                            }
                            else
                            {
                                AttackTarget = T;
                                break;
                            }
                        }

                        if (AttackTarget != GamePlayLogic.Instance.HeartOfIsland.transform)
                        {
                            break;
                        }
                    }
                }
                break;
            case 1:
                // The tween takes 10 seconds. The loop waits until the monster is within 1 unit,
                // then idles for 5 seconds, because the integer Range(5,6) always returns 5.
                thisTran.DOLocalMove(WonderPOS, 10);
                AnimController.SetBool("isMoving", true);
                
                while(Vector3.Distance(thisTran.localPosition, WonderPOS) > 1)
                {
                    yield return new WaitForFixedUpdate();
                }
                AnimController.SetBool("isMoving", false);
                yield return new WaitForSeconds(UnityEngine.Random.Range(5,6));
                break;
        }
    }
    
    
    /// <summary>
    /// Waits for a usable path, walks its waypoints toward AttackTarget, then attacks whatever the
    /// tracker holds.
    /// </summary>
    IEnumerator SimpleAI()
    {
        // Waits until OnPathComplete has stored a path with at least one point.
        while (Path == null || Path.vectorPath.Count <= 0)
        {
            yield return null;
        }      

        yield return StartCoroutine(Path.WaitForPath());

        
		// Walks until within 1 unit of the target, or until the waypoints run out.
		while(Vector3.Distance(thisTran.position, AttackTarget.position) > 1 )
        {
            if(currentWaypointIndex != Path.vectorPath.Count)
            {
                AnimController.SetBool("isMoving", true);
                if (Vector3.Distance(thisTran.position, Path.vectorPath[currentWaypointIndex]) > NextWayPointDistance)
                {
                    TweenObject.transform.DOLookAt(Path.vectorPath[currentWaypointIndex], 0.5f, AxisConstraint.Y);
                    Vector3 dir = (Path.vectorPath[currentWaypointIndex] - thisTran.position).normalized;
                    thisTran.Translate(dir * speed * Time.deltaTime);
                }
                else
                {
                    currentWaypointIndex++;
                }
            }
            else
            {
                // Resets the index so the next round starts at the first waypoint.
                currentWaypointIndex = 0;
                break;
            }

            yield return new WaitForFixedUpdate();
        }       
        
        AnimController.SetBool("isMoving", false);
        
        // Faces the first tracked target and attacks each time the interval runs out, for as long
        // as the tracker holds any target.
        while(GetTracker.targets.Count > 0)
		{
            TweenObject.transform.DOLookAt(GetTracker.targets[0].transform.position, 0.5f, AxisConstraint.Y);
            while (AttackInterValCurrent > 0)
            {
                yield return new WaitForFixedUpdate();
            }
            AnimController.SetTrigger("TrigAttack");
			AttackInterValCurrent = AttackInterVal;
        }        
    }
 
    /// <summary>
    /// Both timers count down by the frame's time; ShowLifeBar above zero keeps the bar visible.
    /// </summary>
    void Update()
    {
        
        // Keeps falling below zero between attacks; the loops only check whether it is above zero.
        AttackInterValCurrent -= Time.deltaTime;
        ShowLifeBar -= Time.deltaTime;

        if(GetLifeBar!=null)
        {
            if (ShowLifeBar > 0)
            {
                GetLifeBar.gameObject.SetActive(true);

            }
            else
            {
                GetLifeBar.gameObject.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Sums a hit's event entries into TotalDamage, starts any status effects, then either kills
    /// the monster or shows the life bar and a flash.
    /// </summary>
    protected void OnHit(EventInfoList infoList, Target target)
    {
        if (State == _State.Dead) return;
       
        // The hitting object has to carry a ProjectileFlight.
        ShooterAI = target.eventTrigger.gameObject.GetComponent<ProjectileFlight>().ShooterAI;
        int TotalDamage = 0;
        int MultiplyBy = 0;
        DamageText = string.Empty;


        foreach (EventInfo info in infoList)
        {
            switch (info.name)
            {
                case "Damage":
                    // Plain damage is added whole, with no defence applied.
                    TotalDamage += (int)info.value;
                break;
                
                // Critical multiplies the hit's whole damage, added up after the list: TurretAI puts
                // its Damage entry last. Example: 20 damage, multiplier 2 gives 20 + 40 = 60.
                case "Critical":
                    int CritRate = UnityEngine.Random.Range(0, 100);
                    // The value is a percent chance: Range(0,100) yields 0..99, so a value of 25
                    // passes on 26 of 100 rolls. The duration field holds the multiplier.
                    if (CritRate <= info.value)
                    {
                        DamageText = "CRITICAL!";
                        PoolManager.Pools["Particles"].Spawn("CriticalHit", new Vector3(thisTran.position.x, thisTran.position.y + 1, thisTran.position.z), Quaternion.identity);
                        MultiplyBy = (int)info.duration;
                    }
                    break;

                case "Water":
                    // The int cast truncates toward zero. Example: 15 × 0.5 = 7.5 adds 7.
                    float WaterResult = info.value * WaterDefence;
                    TotalDamage += (int)WaterResult;
                    break;
                case "Earth":
                    float EarthResult = info.value * EarthDefence;
                    TotalDamage += (int)EarthResult;
                    break;
                case "Wind":
                    float WindResult = info.value * WindDefence;
                    TotalDamage += (int)WindResult;
                    break;
                case "Fire":
                    float FireResult = info.value * FireDefence;
                    TotalDamage += (int)FireResult;
                    break;

                case "Light":
                    float LightResult = info.value * LightDefence;
                    TotalDamage += (int)LightResult;
                    break;

                case "Dark":
                    float DarkResult = info.value * DarkDefence;
                    TotalDamage += (int)DarkResult;
                    break;
                        
               //burn
                case "Burn":
                    float BurnRate = UnityEngine.Random.Range(0, 100);
                    if (BurnRate <= info.value && State != _State.Dead)
                    {
					    // Tick damage equals the chance value, so Burn 30 gives a 30% chance of 30
					    // per second for 5 seconds. ApplyBurnDamage starts ApplyBurn itself, which
					    // sets isBurn before it yields, so the call on the next line returns at
					    // its isBurn check.
					    StartCoroutine(ApplyBurnDamage(5, Mathf.FloorToInt(info.value)));
                        StartCoroutine(ApplyBurn(5));
                    }
                    break;
                case "FireExplode":
                    float FireExplodeRate = UnityEngine.Random.Range(0, 100);
                    if (FireExplodeRate <= info.value)
                    {
                        // FireAttribute 50–79 deals 150 and 80 or more deals 300; below 50, the
                        // roll has no effect.
                        if ((int)DatabaseController.Instance.GetSaveSystem.FireAttribute >= 50 && (int)DatabaseController.Instance.GetSaveSystem.FireAttribute <= 79)
                        {
                            PoolManager.Pools["Particles"].Spawn("Explode1", thisTran.position, Quaternion.identity);
                            // Lowers only this monster's BaseHP, scaled by FireDefence.
                            ApplyAOEdamge(150);
                        }
                        else if ((int)DatabaseController.Instance.GetSaveSystem.FireAttribute >= 80)
                        {
                            PoolManager.Pools["Particles"].Spawn("Explode2", thisTran.position, Quaternion.identity);
                            ApplyAOEdamge(300);
                        }
                        
                    }
                    break;

                //slow

                case "Slow":
                    float SlowRate = UnityEngine.Random.Range(0, 100);
                    if (SlowRate <= info.value)
                    {
                        // The entry's duration gives the slow's length in seconds.
                        StartCoroutine(ApplySlow(info.duration));
                        DamageText = "SLOW";
                    }
                    break;

                //freeze
                case "Freeze":
                    float FreezeRate = UnityEngine.Random.Range(0, 100);
                    if (FreezeRate <= info.value)
                    {
                        // ApplyFreeze only spawns effects; the slowing itself comes from
                        // ApplyFreezeSlow.
                        ApplyFreeze();
                        DamageText ="SLOW";
                    }
                    break;
            }
        }
 
        TotalDamage += TotalDamage * MultiplyBy;
        BaseHP -= TotalDamage;
        // Percent of full health, truncated by the cast: 45 of 60 gives 75.
        GetLifeBar.SetValueCurrent((int)((BaseHP / FullHealth) * 100));
        ShooterAI.DamageTargetText(DamageText + " "  + TotalDamage, false, 2, thisTran);

        // AlreadyTriggered stops a second lethal hit from counting the kill twice.
        if (BaseHP <= 0 && !AlreadyTriggered)
        {
            SetToDead(ShooterAI);
              
        }
        else
        {
            ShowLifeBar = 5;
            StartCoroutine(HitFlash = ApplyHit());
        }      
    }
    
    /// <summary>
    /// Maps the world position through the game camera's viewport onto the GUI camera, floats the
    /// label up 100 over 3 seconds, fades it over 2.8 seconds, and returns it to the pool after 5
    /// seconds.
    /// </summary>
    public void DamageTargetText(object TextDisplay, Color DamageColor, float duration, Transform Target)
    {       
        UILabel damageText = PoolManager.Pools["HudText"].Spawn("DamageText").GetComponent<UILabel>();
        Vector2 ViewPort = GamePlayLogic.Instance.GameCamera.WorldToViewportPoint(Target.position);
        damageText.transform.position = GamePlayLogic.Instance.GuiCamera.ViewportToWorldPoint(ViewPort);
        damageText.color = DamageColor;
        damageText.text = TextDisplay.ToString();
        damageText.transform.DOLocalMoveY(damageText.transform.localPosition.y + 100,3);
        TweenAlpha.Begin(damageText.gameObject, 2.8f, 0);
        PoolManager.Pools["HudText"].Despawn(damageText.transform, 5);
    }
    /// <summary>
    /// Spawns shard particles and sound 1 unit above the monster; it changes no stats.
    /// </summary>
    void ApplyFreeze()
    {                
            PoolManager.Pools["Particles"].Spawn("FreezeShards", new Vector3(thisTran.position.x, thisTran.position.y + 1, thisTran.position.z), Quaternion.identity);
            PoolManager.Pools["ProjectileAudio"].Spawn("IceShard", new Vector3(thisTran.position.x, thisTran.position.y + 1, thisTran.position.z), Quaternion.identity);            
    }
    /// <summary>
    /// A five-second ApplySlow, started from outside this class.
    /// </summary>
    public void ApplyFreezeSlow()
    {
        StartCoroutine(ApplySlow(5));
    }
    /// <summary>
    /// Blinks the hit material five times, two physics steps per blink. It stops as soon as a burn
    /// or slow is showing, so their material stays.
    /// </summary>
    IEnumerator ApplyHit()
    {
        
        for (int i = 0; i < 5; i++)
        {
            if (isBurn)
            {
                yield break;
            }
           if (isFrozen)
            {
                yield break;
            }

            foreach (MeshRenderer mesh in BodyParts)
            {
                mesh.material = HitShader;
            }
            yield return new WaitForFixedUpdate();
            foreach (MeshRenderer mesh in BodyParts)
            {
                mesh.material = NormalShader;
            }
            yield return new WaitForFixedUpdate();
        }

        foreach (MeshRenderer mesh in BodyParts)
        {
            mesh.material = NormalShader;
        }
    }

    /// <summary>
    /// Halves speed for Duration seconds under the Frost material. A second slow while one is
    /// active is ignored rather than extended. On expiry it restores CacheSpeed, not the speed from
    /// before the slow.
    /// </summary>
    IEnumerator ApplySlow(float Duration)
    {
        if (State == _State.Dead)
        {
            yield break;
        }
        if (isFrozen)
        {
            yield break;
        }
        isFrozen = true;
        float DefaultSpeed = CacheSpeed;
        speed = speed * 0.5f;
        foreach(MeshRenderer mesh in BodyParts)
        {
            mesh.material = FrostShader;
        }
        yield return new WaitForSeconds(Duration);
        speed = DefaultSpeed;
        foreach (MeshRenderer mesh in BodyParts)
        {
            mesh.material = NormalShader;
        }
        isFrozen = false;
    }
    /// <summary>
    /// Shows the Fire material for Duration seconds while isBurn is set. If the monster dies
    /// meanwhile, the flag and material stay until OnSpawned.
    /// </summary>
    IEnumerator ApplyBurn(float Duration)
    {
        if (State == _State.Dead)
        {
            yield break;
        }
        if (isBurn)
        {
            yield break;
        }
        isBurn = true;
        foreach (MeshRenderer mesh in BodyParts)
        {
            mesh.material = FireShader;
        }
        yield return new WaitForSeconds(Duration);
        if (State == _State.Dead)
        {
            yield break;
        }
        foreach (MeshRenderer mesh in BodyParts)
        {
            mesh.material = NormalShader;
        }
        isBurn = false;
    }

    /// <summary>
    /// Example: 150 with FireDefence 0.5 removes 75 HP.
    /// </summary>
    void ApplyAOEdamge(int Damage)
    {
        float FireResult = Damage * FireDefence;
        BaseHP -= FireResult;
        GetLifeBar.SetValueCurrent((int)((BaseHP / FullHealth) * 100));
        ShooterAI.DamageTargetText(FireResult, false, 2, thisTran);
    }
	/// <summary>
	/// Deals Damage once per second for Duration ticks; example: 5 ticks of 8 deal 40 in total. It
	/// does nothing if isBurn is already set; else ApplyBurn sets it and shows the fire as long.
	/// </summary>
	public IEnumerator ApplyBurnDamage(int Duration, int Damage)
    {
	    // A burn already in progress is neither restarted nor stacked.
	    if(!isBurn)
		{
			StartCoroutine(ApplyBurn(Duration));
			
			
			for(int i = 0; i < Duration; i++)
			{
			    if (State == _State.Dead)
                {
                    isBurn = false;
					break;
                }
                BaseHP -= Mathf.FloorToInt(Damage);
                GetLifeBar.SetValueCurrent((int)((BaseHP / FullHealth) * 100));
				// Stops a running flash, whose material swaps would otherwise cover the fire
				// material.
				if (HitFlash != null) StopCoroutine(HitFlash);
                ShooterAI.DamageTargetText("[ff0000]BURN! " + Damage + "[-]", true, 2, thisTran);
                // A burn tick can kill the monster; SetToDead stops this coroutine too.
                if (BaseHP <= 0 && !AlreadyTriggered)
                {
                    SetToDead(ShooterAI);
                    break;
                }
                yield return new WaitForSeconds(1);
			}                     
			isBurn = false;
		}
	}
}
