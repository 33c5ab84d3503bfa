/*
 * Drives a boss through fly, walk and attack phases chosen by its distance to the player, firing
 * ObjectBuffer projectiles and showing a health bar over it. OnEnable sets health from the current
 * wave and starts DistanceAndPlayer on a 0.5 second repeat; that check picks bossState, and Update
 * acts on it each frame while the game runs. ApplyPlayDamage lowers health and, at zero, releases
 * the boss and spawns death effects and score. OnDisable stops the repeat and removes the bar, so
 * a re-enabled boss builds a new one.
 */
using UnityEngine;

public class Boss : MonoBehaviour
{
    public Transform[] bulletPosL, bulletPosR;
    public Transform[] guidePosL, guidePosR;

    float maxHealth ;

    public Transform explosions;

    public Animation mAnima;


    public MuzzleFlashAnimate[] muzzle;
    int bulletIndex, guideIndex;
    float moveSpeed;

    float _currentHealth;
    Transform _thisTransform;
    MaterialFlash _flash;
    public GameObject bloodBarPrefab;
    Transform _bloodBar;

    enum BossState{
        Fly,
        Move,
        Shoot,
        Dead
    }
    BossState bossState;

    /// <summary>
    /// Next allowed fire time for Shoot1, Shoot2 and Shoot3 respectively, compared against
    /// Time.time.
    /// </summary>
    float[] fireTime = new float[3];

    /// <summary>
    /// Starts far away so the boss counts as out of range until the first distance check runs.
    /// </summary>
    float Distance = 1000;

    /// <summary>
    /// Index 0 keeps the fly animation from restarting while flying; index 1 is false only inside
    /// attack range and lets the Shoot state start the attack animation.
    /// </summary>
    bool[] _once = new bool[3];

	// Use this for initialization
	void Start () {
	
	}

    void OnEnable()
    {
        if (UIManager.gameModeVal == 1)
        {            
            Debug.Log("sdsdsds" + NPCManager.currentWaveNum);
            // Health is set in game modes 1 and 0; in other modes maxHealth keeps its earlier value,
            // which is 0 on first enable.
            maxHealth = NPCAttribute.BossBlood01[NPCManager.currentWaveNum]*1.5f;
        }
        else if(UIManager.gameModeVal==0)
        {
            maxHealth = NPCAttribute.BossBlood01[NPCManager.currentWaveNum];
        }
      

        if (_thisTransform == null)
        {
            _thisTransform = transform;
        }

        if (_flash == null)
        {
            _flash = _thisTransform.GetComponent<MaterialFlash>();
        }

        _currentHealth = maxHealth;
        // Runs immediately and then every half second, so state changes lag the player's movement
        // by up to 0.5 seconds.
        InvokeRepeating("DistanceAndPlayer", 0f, 0.5f);
    }

    void OnDisable()
    {
        CancelInvoke("DistanceAndPlayer");
        if (_bloodBar != null)
        {
            // Destroyed objects compare equal to null in Unity, so ShowBloodBar creates a fresh
            // bar after the boss is enabled again.
            Destroy(_bloodBar.gameObject);
        }
    }

    void OnDestroy()
    {
        if (_bloodBar != null)
        {
            Destroy(_bloodBar.gameObject);
        }
    }

    void ApplyPlayDamage(int damage)
    {
        _currentHealth -= damage;
        _flash.Flash();

        if (_currentHealth <= 0)
        {
            ObjectBuffer.DestroyBufferObject(gameObject);
            // Death effects: pool object 12 is spawned at the boss rotated -90 degrees on x, the
            // explosion 5 units above it, and Random.Range(28, 30) picks 28 or 29 because the
            // integer upper bound is exclusive.
            ObjectBuffer.InstantiateObject(12, _thisTransform.position, Quaternion.Euler(-90, 0, 0), true);

            Instantiate(explosions, _thisTransform.position+new Vector3(0,5,0), explosions.rotation);
            ObjectBuffer.InstantiateObject(Random.Range(28, 30), _thisTransform.position, Quaternion.Euler(-90, 0, 0), true);
            PlayerManager.AddScore(100);
        }
    }

    void ShowBloodBar()
    {
        if (_bloodBar == null)
        {
            _bloodBar = NGUITools.AddChild(UIManager.SpecialEffect, bloodBarPrefab).transform;
        }

        // The boss is projected to screen space with the main camera, then back into the UI
        // camera's world space so the bar sits over it.
        Vector3 pos = Camera.main.WorldToScreenPoint(_thisTransform.position);
        Vector3 uiPos = UIManager.UIManagerScript.uiCamera.ScreenToWorldPoint(pos);

        _bloodBar.position = new Vector3(uiPos.x, uiPos.y, 1);
        _bloodBar.localPosition += new Vector3(0, 50, 0);
        // Bar width scales with remaining health, e.g. 750 of 1000 health gives 37.5 of a full 50.
        _bloodBar.localScale = new Vector3(_currentHealth / maxHealth * 50, 10, 1);
    }

    void DistanceAndPlayer()
    {
        if (PlayerManager.playerTransform != null)
        {
            Distance = Vector3.Distance(_thisTransform.position, PlayerManager.playerTransform.position);

            // Within 30 units the boss stops and shoots; between 30 and 40 it walks, and beyond 40
            // it flies, but neither switch happens while the attack animation is still playing, so
            // a started attack finishes first.
            if (Distance <= 30)
            {
                _once[1] = false;
                _once[0] = false;
                bossState = BossState.Shoot;
            }
            else if (Distance <= 40)
            {
                _once[1] = true;
                if (!mAnima.IsPlaying("attack"))
                {
                    _once[0] = false;
                    bossState = BossState.Move;
                }
            }
            else
            {
                _once[1] = true;
                if (!mAnima.IsPlaying("attack"))
                {
                    bossState = BossState.Fly;
                }
            }
        }
    }

	void Update () 
    {
        if (UIManager.gameState != UIManager.GameState.run || PlayerManager.playerTransform == null)
        {
            return;
        }
        
        ShowBloodBar();
        switch (bossState)
        {
            case BossState.Fly:
                muzzle[0].fireRender.enabled = false;
                muzzle[1].fireRender.enabled = false;

                if (!mAnima.IsPlaying("fly") && !_once[0])
                {
                    _once[0] = true;
                    mAnima.Play("fly");
                }

                if (Distance <= 100)
                {
                    Shoot3();
                }
                 Quaternion flyTargetRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
                // Only the yaw of the look rotation is kept so the boss stays level; a Slerp
                // factor of deltaTime times 10 closes about a sixth of the gap per frame at 60
                // fps.
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, flyTargetRotation.eulerAngles.y,0), Time.deltaTime * 10);
                   _thisTransform.Translate(Vector3.forward * Time.deltaTime *40);
                break;
            case BossState.Move:
                muzzle[0].fireRender.enabled = false;
                muzzle[1].fireRender.enabled = false;

                if (!mAnima.IsPlaying("walk"))
                {
                    mAnima.Play("walk");
                }

                Shoot3();
                Quaternion moveTargetRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
                _thisTransform.rotation = Quaternion.Slerp(_thisTransform.rotation, Quaternion.Euler(0, moveTargetRotation.eulerAngles.y,0), Time.deltaTime * 4);
                _thisTransform.Translate(Vector3.forward * Time.deltaTime * 10);
              
                break;
            case BossState.Shoot:
            
                  // The attack animation restarts whenever it stops inside range; guns and muzzle
                  // flashes fire only while it plays, or when the boss is already beyond 30 units
                  // and the next distance check has not yet moved it out of Shoot.
                  if (!mAnima.IsPlaying("attack")  && !_once[1])
                {
                        mAnima.Play("attack");
                }
                else
                {
                        muzzle[0].fireRender.enabled = true;
                        muzzle[1].fireRender.enabled = true;
                        Shoot1();
                        Shoot2();
                }
                    Quaternion shootTargetRotation = Quaternion.LookRotation(PlayerManager.playerTransform.position - _thisTransform.position);
                _thisTransform.rotation = Quaternion.Slerp( _thisTransform.rotation, Quaternion.Euler(0, shootTargetRotation.eulerAngles.y, 0), Time.deltaTime *10);
                break;
        }
	}

    void Shoot1()
    {
        if (Time.time >= fireTime[0])
        {
            // A 0.2 second cooldown; both sides fire from the same index, which cycles through
            // bulletPosL, e.g. 0, 1, 2, 0 with three points.
            fireTime[0] = Time.time + 0.2f;
            ObjectBuffer.InstantiateObject(26, bulletPosL[bulletIndex].position, bulletPosL[bulletIndex].rotation, true);

            ObjectBuffer.InstantiateObject(26, bulletPosR[bulletIndex].position, bulletPosR[bulletIndex].rotation, true);

            if (bulletIndex >= bulletPosL.Length - 1)
            {
                bulletIndex = 0;
            }
            else
            {
                bulletIndex++;
            }
        }
    }

    void Shoot2()
    {
        if (Time.time >= fireTime[1])
        {
            // Shoot2 and Shoot3 share guideIndex, so their launch points advance together through
            // guidePosL.
            fireTime[1] = Time.time + 1.5f;
            ObjectBuffer.InstantiateObject(24, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation, true);

            ObjectBuffer.InstantiateObject(24, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation, true);

            if (guideIndex >= guidePosL.Length - 1)
            {
                guideIndex = 0;
            }
            else
            {
                guideIndex++;
            }
        }
    }

    void Shoot3()
    {
        if (Time.time >= fireTime[2])
        {
            fireTime[2] = Time.time + 1.5f;
            ObjectBuffer.InstantiateObject(25, guidePosL[guideIndex].position, guidePosL[guideIndex].rotation, true);

            ObjectBuffer.InstantiateObject(25, guidePosR[guideIndex].position, guidePosR[guideIndex].rotation, true);

            if (guideIndex >= guidePosL.Length - 1)
            {
                guideIndex = 0;
            }
            else
            {
                guideIndex++;
            }
        }
    }
}
