/*
 * Tracks one car's health and timed status effects in battle and turns physics contacts into
 * damage. Collision and trigger callbacks sort the other collider by tag. Direct hits lower hp at
 * once, while saws and flamethrowers go into lists that FixedUpdate drains every physics step.
 * FixedUpdate also runs the fire, dizziness, catch and push timers, copies dizziness, catch and
 * push state to the AI controller, and detects death, after which the car explodes and its parts
 * are scattered into the shared pool. Colliders on the car's own layer are ignored throughout, so
 * the layer marks its side.
 */
using System.Collections;
using System;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

/// <summary>
/// A car is treated as the player exactly when its GameObject is named "player". Every other car is
/// handled as AI and must carry an AIControler, because the AI branches use it directly.
/// </summary>
public class CarFightData : MonoBehaviour {

    /// <summary>
    /// hp goes down without a lower clamp, so it can end below zero. Death is detected in
    /// FixedUpdate through hp &lt;= 0.
    /// </summary>
    public float hp = 100; //生命值
    /// <summary>
    /// Only set through setTotalHp here; nothing in this class caps hp against it.
    /// </summary>
    public float totalHp = 100; //最大血量

    /// <summary>
    /// Copy of the body layer written by setLayer; the contact handlers compare against
    /// gameObject.layer directly.
    /// </summary>
    public int layer = -1;  //所在layer

    /// <summary>
    /// Set once by whichever death check fires. After that both death checks and all collision and
    /// trigger handlers return early, so the explosion and scattering run only once.
    /// </summary>
    private bool Dead = false;  //是否寄了
    private Transform tr;
    private GameObject gob;

    private AIControler aIControler;    //用于Debuff标记
    private MyCarControler myCarControler;

    //buff全部控制
    private int bodylayer;

    /// <summary>
    /// Countdown in seconds that checkPush runs while the AI is flagged as pushed; it goes back to
    /// 0.5 after the flag is cleared.
    /// </summary>
    private float beenPushedTime = 0.5f;
    public bool beInFire = false;

    //着火
    private GameObject dianJuTeXiao;

    private GameObject fireTeXiao;
    private ParticleSystem fire_ps;
    public bool isOnFire = false;
    /// <summary>
    /// Each timed effect uses a pair of fields: the ...CD field is the full length the timer is
    /// reset to, and the ...Time field is the live countdown that its check method lowers by the
    /// fixed step.
    /// </summary>
    public float fireDebuffCD = 3.0f;
    public float onfireTime = 3.0f;

    //眩晕
    private GameObject dizzyTeXiao;

    private ParticleSystem dizzy_ps;
    public bool isOnDizzy = false;
    public float dizzyDebuffCD = 0.5f;
    public float dizzyTime = 0.5f;

    //护盾
    private GameObject hudunTeXiao;

    private ParticleSystem hudun_ps;
    /// <summary>
    /// While isOnHuDun is true, every damage path in this class subtracts nothing, though the
    /// shield still counts in buffCount.
    /// </summary>
    public bool isOnHuDun = false;
    public float hudunBuffCD = 3.0f;
    public float hudunTime = 3.0f;

    //抓住
    public bool isBeenCatched = false;

    public bool catchPressedDown = false;
    public float beCatchBuffCD = 2.0f;
    public float catchTime = 2.0f;
    /// <summary>
    /// Root transform of the car whose claw grabbed this one; it is set only when the caught car is
    /// AI.
    /// </summary>
    public Transform catcher = null;

    //电磁炮
    public bool isOnDiancipao = false;

    /// <summary>
    /// checkDianCiPao counts diancaipaoYingZhi down and restores it from this value once it drops
    /// below zero.
    /// </summary>
    public float diancaipaoYingZhiCD = 0.02f;
    public float diancaipaoYingZhi = 0.02f;

    /// <summary>
    /// Recomputed from zero at the end of each FixedUpdate; it counts shield, dizziness and fire,
    /// but not being caught.
    /// </summary>
    public int buffCount;

    /// <summary>
    /// Position of this car at the moment an AI car was caught.
    /// </summary>
    public Vector3 zhuaZiColliderPos = Vector3.zero;

    private GameObject zhuaziweizhi;
    private FixedJoint catchJoint;

    // 声音控制器
    private CarAudioController carAudioController;

    /// <summary>
    /// Maps a weapon or bullet battleID to the collider's name for 0.5 s after a trigger hit. While
    /// the key is present, further trigger hits carrying that ID are ignored.
    /// </summary>
    public Dictionary<int, string> BattleIDs = new Dictionary<int, string>();

    /// <summary>
    /// Static, so the counter is shared by every car instance; it only gives each impact effect a
    /// distinct name.
    /// </summary>
    public static int dianCitexiaoNum = 0;

    //buff引用
    public ArrayList buffs;

    /// <summary>
    /// Values of this enum are stored boxed in buffs. Fire, dizziness and catch each add one entry
    /// when their effect starts and remove it with RemoveAt(IndexOf(...)), which throws if the
    /// entry is missing, so every add must be paired with exactly one removal.
    /// </summary>
    public enum buff
    {
        onFire, onDizzy, onHuDun, beCatch
    }

    public void setTotalHp(float hp0)
    {
        this.totalHp = hp0;
    }

    public void setHp(float hp0)
    {
        this.hp = hp0;
    }

    /// <summary>
    /// The layer decides which colliders count as the car's own side, because every contact handler
    /// ignores colliders on the car's own layer.
    /// </summary>
    public void setLayer(int layer0)
    {
        gameObject.layer = layer0;
        this.layer = this.gameObject.layer;
    }

    void Awake()
    {
        gob = gameObject;
        tr = transform;

        //获得AIcontrole
        aIControler = GetComponent<AIControler>();

        bodylayer = gob.layer;
        // buffs is created in Awake, so it exists before any trigger callback can add to it.
        buffs = new ArrayList();
    }

    void Start()
    {
        // The car needs a direct child named carAudioController, because every damage and death
        // path plays its sounds through it.
        carAudioController = this.gameObject.transform.FindChild("carAudioController").gameObject.GetComponent<CarAudioController>();
    }

    void Update()
    {
    }

    /// <summary>
    /// Deaths are checked before this step's saw and fire damage is applied. If hp drops to zero
    /// inside checkSaws or checkFire, the death is handled in the next physics step.
    /// </summary>
    void FixedUpdate()
    {
        //被撞状态判断
        checkPush();

        //挂了？
        checkEnemyLose();

        chePlayer();

        //debuff
        checkSaws();

        checkFire();
        checkDizzy();
        checkCatch();

        checkAllbuff();
    }

    public void checkSaws()
    {
        // The saw sound follows whether any saw is in contact, even under the shield, which blocks
        // only the damage below.
        if (sawListNowAttack.Count != 0)
        {
            if (!carAudioController.IsAudioPlaying(AudioType.s_saw))
            {
                carAudioController.play(AudioType.s_saw);
            }
        }
        else
        {
            if (carAudioController.IsAudioPlaying(AudioType.s_saw))
            {
                carAudioController.stop(AudioType.s_saw);
            }
        }

        if (isOnHuDun)
        {
            return;
        }
        // Each saw in contact takes damage/50 per physics step. A saw with damage 25 removes 0.5
        // hp per step, which is 25 hp per second at a 0.02 s step; two such saws double that.
        if (sawListNowAttack.Count != 0)
        {
            foreach (weaponControl wc in sawListNowAttack)
            {
                float Swap_damage = wc.damage;
                hp -= Swap_damage / 50;
            }
        }
    }

    private void checkAllbuff()
    {
        buffCount = 0;

        if (isOnHuDun)
        {
            buffCount++;
        }
        if (isOnDizzy)
        {
            buffCount++;
        }
        if (isOnFire)
        {
            buffCount++;
        }
    }

    private void checkFire()
    {
        // Each flamethrower in contact deals damage/50 per step directly and sets the burn rate to
        // damage/10. With several in contact, the last one in the list decides the burn rate.
        if (fireListNowAttack.Count != 0)
        {
            foreach (weaponControl wc in fireListNowAttack)
            {
                float Swap_damage = wc.damage;
                if (!isOnHuDun)
                {
                    hp -= Swap_damage / 50.0f;
                }

                fireDebuffDamage = Swap_damage / 10.0f;
            }
        }

        // Burning lasts onfireTime seconds after the latest trigger entry and costs
        // fireDebuffDamage/50 per step. For example, a flamethrower with damage 20 gives 0.4 hp
        // direct plus 0.04 hp of burning each step, so a 3 s burn alone costs about 6 hp at a 0.02
        // s step.
        if (isOnFire)
        {
            onfireTime -= Time.fixedDeltaTime;
            if (!isOnHuDun)
            {
                hp -= fireDebuffDamage / 50f;
            }

            if (onfireTime < 0.0f)
            {
                isOnFire = false;
                onfireTime = fireDebuffCD;

                // The effect is only created when not on a small phone, so its cleanup uses the
                // same check.
                if (!MyGameData.isSmallPhone)
                {
                    if (fireTeXiao != null)
                    {
                        Destroy(this.fireTeXiao);
                        fireTeXiao = null;
                        fire_ps = null;
                    }
                }

                // Exactly one onFire entry exists while burning, because the flamethrower trigger
                // adds it only when isOnFire was false.
                buffs.RemoveAt(buffs.IndexOf(buff.onFire));
            }
        }
    }

    private void checkDizzy()
    {
        if (isOnDizzy)
        {
            // Dizziness lasts dizzyDebuffCD, 0.5 s by default, after the latest hammer hit, since
            // each hit resets dizzyTime.
            dizzyTime -= Time.fixedDeltaTime;
            if (dizzyTime < 0.0f)
            {
                isOnDizzy = false;
                dizzyTime = dizzyDebuffCD;

                if (!MyGameData.isSmallPhone)
                {
                    if (dizzyTeXiao != null)
                    {
                        Destroy(this.dizzyTeXiao);
                        dizzyTeXiao = null;
                        dizzy_ps = null;
                    }
                }

                // The player car has no AI flag to clear; AI cars must have an AIControler here.
                if (gameObject.name != "player")
                {
                    aIControler.dizzy = false;
                }

                // This relies on onDizzy being in the list once while the car is dizzy.
                buffs.RemoveAt(buffs.IndexOf(buff.onDizzy));
            }
        }
    }

    private void checkCatch()
    {
        if (isBeenCatched)
        {
            // Being caught lasts beCatchBuffCD seconds from the first grab. Grabs during that time
            // do not extend it, because the trigger handler ignores them while isBeenCatched is
            // set.
            catchTime -= Time.fixedDeltaTime;
            if (catchTime < 0.0f)
            {
                isBeenCatched = false;
                catchTime = beCatchBuffCD;

                if (gameObject.name != "player")
                {
                    aIControler.beCatch = false;
                }

                buffs.RemoveAt(buffs.IndexOf(buff.beCatch));
            }
        }
    }

    //电磁炮震荡
    private void checkDianCiPao()
    {
        // Clears isOnDiancipao once diancaipaoYingZhi has run below zero, then restores the
        // countdown for the next time.
        if (isOnDiancipao)
        {
            diancaipaoYingZhi -= Time.deltaTime;
            if (diancaipaoYingZhi < 0.0f)
            {
                isOnDiancipao = false;

                diancaipaoYingZhi = diancaipaoYingZhiCD;
            }
        }
    }

    /// <summary>
    /// Runs only for the player car, and not while the invincibility switch or the guide is active;
    /// in those cases playerHp is not updated either.
    /// </summary>
    private void chePlayer()
    {
        if (gameObject.name != "player")
        {
            return;
        }

        if (BattleControlCenter.wudiMethod)
        {
            return;
        }

        //判断结束之后便不进行相关操作
        if(NewPlayerGuide.isOnGuide)
        {
            return;
        }
        
        // hp is published every step for the battle controller. The Dead flag stops the lose state
        // and the explosion from repeating.
        BattleControlCenter.playerHp = hp;
        if (hp <= 0.0f && !Dead)
        {
            BattleControlCenter.myGameState = BattleControlCenter.GameState.lose;
            // Records the battle time at which the player lost.
            BattleControlCenter.gameEndTime = BattleControlCenter.totalTime;

            Dead = true;
            Debug.Log("dead~~~~~~~~~~~~~~" + gameObject.name);

            //播放爆炸效果
            Vector3 boomPos = gameObject.transform.position;
            // The player's explosion is centred one unit above the car; enemy cars use two.
            boomPos.y += 1;

            if (!MyGameData.isSmallPhone)
            {
                GameObject effect1 = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_cheShen_baoZha"));
                ParticleSystem ps1 = effect1.transform.particleSystem;
                effect1.transform.position = boomPos;
                effect1.name = this.name + "_baozha_effect";
                ps1.loop = false;
                ps1.Play();

                // Each child of the explosion prefab is moved and renamed, and its own system is
                // played once.
                foreach (Transform tf in effect1.transform.GetComponentInChildren<Transform>())
                {
                    // GetComponentInChildren returns the prefab's own Transform first, and
                    // enumerating a Transform yields its direct children, so this loop visits each
                    // direct child of the effect.
                    GameObject childEffect = tf.gameObject;
                    ParticleSystem ps = tf.particleSystem;
                    childEffect.transform.position = boomPos;
                    childEffect.name = this.name + "_deathTeXiao";
                    ps.loop = false;
                    ps.Play();
                }
            }
            // Audio and shadow are moved to the pool before the scatter loop. They are then no
            // longer children, so they get no rigidbody and are not thrown with the wreck; the
            // shadow is also hidden.
            carAudioController.transform.parent = BattleControlCenter.pool.transform;
            Transform shadowTF = this.transform.FindChild("shadow");
            shadowTF.parent = BattleControlCenter.pool.transform;
            shadowTF.gameObject.GetComponent<MyShadowControl>().setHide(true);

            // Every transform still under the car becomes a loose rigidbody in the pool on the
            // Default layer and is pushed with force 500 from the explosion point within radius
            // 100. The Main Camera is instead detached to the scene root and gets no rigidbody.
            Transform[] childrenTram = this.gameObject.GetComponentsInChildren<Transform>();
            foreach (Transform child in childrenTram)
            {
                if (child.name == "Main Camera")
                {
                    child.parent = null;
                    continue;
                }
                GameObject childG = child.gameObject;
                childG.AddComponent<Rigidbody>();
                child.parent = BattleControlCenter.pool.transform;
                child.gameObject.layer = LayerMask.NameToLayer("Default");
                childG.rigidbody.AddExplosionForce(500, boomPos, 100);

            }
            //ai死亡处理
            BattleControlCenter.ai_gameObjects.Remove(gameObject);
            // The car is dropped from the shared AI list and its AIControler component is removed.
            Destroy(gameObject.GetComponent<AIControler>());

            //松爪操作
            if (catchJoint != null)
            {
                Destroy(catchJoint);
            }
        }
    }

    /// <summary>
    /// Only AI cars carry the pushed state: bePushed sets it, and this method clears it 0.5 s
    /// later.
    /// </summary>
    private void checkPush()
    {
        if (gameObject.name == "player")
        {
            return;
        }

        if (aIControler.beenPushed)
        {
            if (aIControler == null)
            {
                return;
            }
            if (beenPushedTime > 0.0f)
            {
                beenPushedTime -= Time.fixedDeltaTime;
            }
            else
            {
                aIControler.beenPushed = false;
                beenPushedTime = 0.5f;
            }
        }
    }

    /// <summary>
    /// Handles death for AI cars in the same way as chePlayer does for the player, except that the
    /// parts are scattered 0.1 s after the explosion effect and sound start.
    /// </summary>
    private void checkEnemyLose()
    {
        if (!Dead)
        {
            if (gameObject.name == "player")
            {
                return;
            }

            if (hp <= 0.0f)
            {
                Dead = true;
                Debug.Log("dead~~~~~~~~~~~~~~" + gameObject.name);

                //播放爆炸效果
                Vector3 boomPos = gameObject.transform.position;
                boomPos.y += 2;

                //声音
                carAudioController.play(AudioType.s_bomb1);

                //播放小人爆炸效果
                if (!MyGameData.isSmallPhone)
                {
                    GameObject effect1 = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_cheShen_baoZha"));
                    ParticleSystem ps1 = effect1.transform.particleSystem;
                    effect1.transform.position = boomPos;
                    effect1.name = this.name + "_deathTeXiao";
                    ps1.loop = false;
                    ps1.Play();

                    foreach (Transform tf in effect1.transform.GetComponentInChildren<Transform>())
                    {
                        GameObject childEffect = tf.gameObject;
                        ParticleSystem ps = effect1.transform.particleSystem;
                        childEffect.transform.position = boomPos;
                        childEffect.name = this.name + "_deathTeXiao";
                        ps.loop = false;
                        ps.Play();
                    }
                }

                // The delayed action runs as a coroutine on this component. Dead is already set,
                // so no second death can begin before it runs.
                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    carAudioController.transform.parent = BattleControlCenter.pool.transform;
                    Transform shadowTF = this.transform.FindChild("shadow");
                    shadowTF.parent = BattleControlCenter.pool.transform;
                    shadowTF.gameObject.GetComponent<MyShadowControl>().setHide(true);
                    //炸飞车身
                    Transform[] childrenTram = this.gameObject.GetComponentsInChildren<Transform>();
                    foreach (Transform child in childrenTram)
                    {
                        GameObject childG = child.gameObject;
                        childG.AddComponent<Rigidbody>();
                        child.parent = BattleControlCenter.pool.transform;
                        child.gameObject.layer = LayerMask.NameToLayer("Default");
                        childG.rigidbody.AddExplosionForce(500, boomPos, 100);
                    }
                }, 0.1f));

                //ai死亡处理
                int index = BattleControlCenter.ai_gameObjects.IndexOf(gameObject);
                Destroy(gameObject.GetComponent<AIControler>());

                //松爪操作
                if (catchJoint != null)
                {
                    Destroy(catchJoint);
                }

                // Removal from ai_gameObjects happens at once, not with the delayed scatter.
                BattleControlCenter.ai_gameObjects.Remove(gameObject);
            }
        }
    }

    /// <summary>
    /// Saw-type weapons currently touching this car. OnCollisionEnter adds each weapon at most
    /// once, and checkSaws applies their damage every step.
    /// </summary>
    public List<weaponControl> sawListNowAttack = new List<weaponControl>();

    /// <summary>
    /// Flamethrowers whose trigger is currently inside this car; each is added on trigger entry and
    /// removed on trigger exit.
    /// </summary>
    public List<weaponControl> fireListNowAttack = new List<weaponControl>();
    /// <summary>
    /// Burn strength. It is set to a flamethrower's damage/10 while one is in contact and keeps
    /// that value after the flamethrower leaves.
    /// </summary>
    public float fireDebuffDamage = 10;

    //电击
    private void playDianJuEffect(Collision collision)
    {
        // Spawns a short spark effect at the first contact point and parents it to the car, so the
        // sparks move with it.
        if (MyGameData.isSmallPhone)
        {
            return;
        }

        if (collision.contacts.Length == 0)
        {
            return;
        }
        GameObject effect1 = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_juZi_huoHua"));
        ParticleSystem ps1 = effect1.transform.particleSystem;

        ContactPoint contactPoint = collision.contacts[0];
        Quaternion rotatio0n = Quaternion.FromToRotation(Vector3.up, contactPoint.normal);

        Vector3 pos0 = contactPoint.point;

        effect1.transform.position = pos0;
        effect1.transform.parent = transform;
        effect1.name = this.name + "_juzi_effect";
        ps1.loop = false;
        ps1.Play();

        effect1.AddComponent<SelfDestory>().setSelfDestoryTime(1.0f);
    }

    void OnCollisionEnter(Collision collision)
    {
        if (Dead)
        {
            return;
        }

        int length = collision.contacts.Length;

        ContactPoint cp = collision.contacts[0];

        Collider collider = cp.otherCollider;
        GameObject go = collider.gameObject;
        string name0 = collider.name;
        string tag = collider.tag;

        int layer = collider.gameObject.layer;

        //逻辑:相同layer的碰撞体之间，肯定不是相撞关系
        float damage = 0.0f;
        // Colliders that share the car's layer belong to its own side and never cause damage or
        // pushes.
        if (gameObject.layer == layer)
        {
            return;
        }

        // Bullet tags take their bulletControl damage at once. Saw-type tags only register the
        // weapon for checkSaws and show sparks. Tags not listed here do nothing.
        switch (tag)
        {
            case "ziDan_buLeiQi_1":
                damage = collider.GetComponent<bulletControl>().damage;
                carAudioController.play(AudioType.s_bomb2);

                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;
                break;
            case "ziDan_jiaNongPao_1":
                damage = collider.GetComponent<bulletControl>().damage;
                carAudioController.play(AudioType.s_bomb2);

                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;
                break;
            case "ziDan_jiaTeLin_1":
                damage = collider.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;

                int ram1 = UnityEngine.Random.Range(0, 2);
                if (ram1 == 0)
                {
                    carAudioController.play(AudioType.s_hit1);
                }
                else
                {
                    carAudioController.play(AudioType.s_hit2);
                }

                break;
            case "ziDan_daFeiBiao_1":
                damage = collider.GetComponent<bulletControl>().damage;

                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;

                carAudioController.play(AudioType.s_bomb2);
                // Besides the damage, this bullet shoves an AI car with half the default push
                // force.
                bePushed(collider, 5000000);
                Debug.Log("ziDan_daFeiBiao_1");
                break;
            case "ziDan_xiaoFeiBiao_1":
                damage = collider.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;
                carAudioController.play(AudioType.s_bomb2);
                break;
            case "ziDan_genZhongDaoDan_1":
                damage = collider.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;
                carAudioController.play(AudioType.s_bomb2);
                break;

            case "ziDan_dianCiPao_1":
                damage = collider.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;
                carAudioController.play(AudioType.s_bomb2);
                break;

            // Saw-type weapons do no damage on contact here; being in sawListNowAttack is what
            // makes checkSaws hurt the car each step.
            case "wuQi_changJu_1":
                weaponControl swapWeaponControl = collider.GetComponent<weaponControl>();

                if (!sawListNowAttack.Contains(swapWeaponControl))
                {
                    sawListNowAttack.Add(swapWeaponControl);
                }
                playDianJuEffect(collision);
                break;
            case "wuQi_duanJu_1":
                weaponControl swapWeaponControl2 = collider.GetComponent<weaponControl>();

                if (!sawListNowAttack.Contains(swapWeaponControl2))
                {
                    sawListNowAttack.Add(swapWeaponControl2);
                }
                playDianJuEffect(collision);
                break;
            case "wuQI_yuanJu_1":
                weaponControl swapWeaponControl3 = collider.GetComponent<weaponControl>();
                if (!sawListNowAttack.Contains(swapWeaponControl3))
                {
                    sawListNowAttack.Add(swapWeaponControl3);
                }
                playDianJuEffect(collision);
                break;

            case "wuQi_dianZhuan_1":
                weaponControl swapWeaponControl4 = collider.GetComponent<weaponControl>();

                if (!sawListNowAttack.Contains(swapWeaponControl4))
                {
                    sawListNowAttack.Add(swapWeaponControl4);
                }
                playDianJuEffect(collision);
                break;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        // Clearing the whole list means saw damage stops as soon as any collision of this car
        // ends, whichever collider that collision was with.
        sawListNowAttack.Clear();

        if (collision.collider == null)
        {
            return;
        }

        if (collision.contacts.Length == 0)
        {
            return;
        }

        ContactPoint cp = collision.contacts[0];

        Collider collider = cp.otherCollider;
        if (collider == null)
        {
            return;
        }

        GameObject go = collider.gameObject;
        string name0 = collider.name;
        string tag = collider.tag;

        int layer = collider.gameObject.layer;

        //逻辑:相同layer的碰撞体之间，肯定不是相撞关系
        if (gameObject.layer == layer)
        {
            return;
        }

        if (cp.thisCollider == null || cp.otherCollider == null)
        {
            return;
        }

        //还有这个武器的判断（特别是锯子类的）
        //都放在这儿了

        switch (tag)
        {
            case "wuQi_changJu_1":
                weaponControl swapWeaponControl = collider.GetComponent<weaponControl>();

                if (sawListNowAttack.Contains(swapWeaponControl))
                {
                    sawListNowAttack.Remove(swapWeaponControl);
                }
                break;
            case "wuQi_duanJu_1":
                weaponControl swapWeaponControl2 = collider.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(swapWeaponControl2))
                {
                    sawListNowAttack.Remove(swapWeaponControl2);
                }
                break;
            case "wuQI_yuanJu_1":
                weaponControl swapWeaponControl3 = collider.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(swapWeaponControl3))
                {
                    sawListNowAttack.Remove(swapWeaponControl3);
                }
                break;

            case "wuQi_dianZhuan_1":
                weaponControl swapWeaponControl4 = collider.GetComponent<weaponControl>();
                if (sawListNowAttack.Contains(swapWeaponControl4))
                {
                    sawListNowAttack.Remove(swapWeaponControl4);
                }
                break;
            default:
                break;
        }
    }

    void OnTriggerEnter(Collider other)
    {
        // Reacts only when the other collider is itself a trigger.
        if (!other.isTrigger)
        {
            return;
        }

        if (Dead)
        {
            return;
        }

        string name0 = other.name;
        string tag = other.tag;
        int layer = other.gameObject.layer;

        //逻辑:相同layer的碰撞体之间，肯定不是相撞关系
        if (gameObject.layer == layer)
        {
            return;
        }

        float damage = 0.0f;

        weaponControl wp = other.GetComponent<weaponControl>();
        bulletControl bc = other.GetComponent<bulletControl>();

        // A weapon or bullet with a given battleID can hit at most once per 0.5 s. Its ID is
        // stored on the first contact, removed by a delayed callback, and any later entry in that
        // window returns early. For example, a hammer that leaves and re-enters within 0.3 s deals
        // no second hit.
        if (wp != null)
        {
            int BattleID = wp.battleID;
            if (BattleIDs.ContainsKey(BattleID))
            {
                return;
            }
            if (other != null)
            {
                BattleIDs.Add(BattleID, other.name);

                StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                {
                    if (BattleIDs.ContainsKey(BattleID))
                    {
                        BattleIDs.Remove(BattleID);
                    }
                }, 0.5f));
            }
        }

        if (bc != null)
        {
            int BattleID = bc.battleID;
            if (BattleIDs.ContainsKey(BattleID))
            {
                return;
            }
            BattleIDs.Add(BattleID, other.name);
            StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
            {
                if (other != null)
                {
                    if (BattleIDs.ContainsKey(BattleID))
                    {
                        BattleIDs.Remove(BattleID);
                    }
                }
            }, 0.5f));
        }

        switch (tag)
        {
            //长矛
            case "wuQi_changMao_1":
                damage = other.gameObject.GetComponent<weaponControl>().damage;

                // If the attacker's root has no rigidbody, its speed is unknown and the hit is
                // ignored entirely.
                if (other.transform.root.gameObject.rigidbody == null)
                {
                    return;
                }
                Vector3 velocity = other.transform.root.gameObject.rigidbody.velocity;
                float speed = velocity.magnitude;
                // Spear damage scales with the attacker's speed: scale = speed / 30 * 2, capped at
                // 3. At 15 units/s the scale is 1 and the base damage applies; at 60 units/s the
                // scale would be 4 and is capped to 3.
                float scale = speed / 30 * 2;

                if (scale > 3)
                {
                    scale = 3;
                }

                damage *= scale;

                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;

                bePushed(other);

                //暂定
                carAudioController.play(AudioType.s_spear);
                break;

            //生化
            case "ziDan_huoYanQiang_1":
                // The burn effect and the onFire entry are created only when the car is not
                // already burning. Every entry still restarts the burn timer at fireDebuffCD and
                // registers the flamethrower for direct damage.
                if (!isOnFire)
                {
                    buffs.Add(buff.onFire);
                    onfireTime = dizzyDebuffCD;
                    isOnFire = true;

                    if (!MyGameData.isSmallPhone)
                    {
                        if (fireTeXiao == null)
                        {
                            fireTeXiao = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_huoYanQiang_ranShao"));
                            fire_ps = fireTeXiao.transform.particleSystem;
                        }
                        Vector3 pos = gameObject.transform.position;
                        pos.y += 2;
                        fireTeXiao.transform.position = pos;
                        fireTeXiao.name = this.name + "_fire_effect";
                        fireTeXiao.transform.parent = transform;

                        fire_ps.loop = true;
                        fire_ps.Play();
                    }
                }

                onfireTime = fireDebuffCD;
                isOnFire = true;
                weaponControl w = other.GetComponent<weaponControl>();

                if (!fireListNowAttack.Contains(w))
                {
                    fireListNowAttack.Add(w);
                }
                break;

            //四大法器		
            //--->		
            case "wuQi_zaChui_1":
                damage = other.GetComponent<weaponControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage;

                // The onDizzy entry is added only when the dizziness starts; a hit while dizzy
                // renews the timer, and checkDizzy removes the one entry when it ends.
                if (!isOnDizzy)
                {
                    buffs.Add(buff.onDizzy);
                }
                dizzyTime = dizzyDebuffCD;
                isOnDizzy = true;

                // The dizzy effect is reused while it exists and is moved two units above the car
                // on each hit.
                if (!MyGameData.isSmallPhone)
                {
                    if (dizzyTeXiao == null)
                    {
                        dizzyTeXiao = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_xuanYun"));
                        dizzy_ps = dizzyTeXiao.transform.particleSystem;
                    }
                    Vector3 pos3 = gameObject.transform.position;
                    pos3.y += 2;
                    dizzyTeXiao.transform.position = pos3;
                    dizzyTeXiao.name = this.name + "_dizzy_effect";
                    dizzyTeXiao.transform.parent = transform;
                    dizzy_ps.loop = true;
                    dizzy_ps.Play();
                }
                if (gameObject.name != "player")
                {
                    aIControler.dizzy = true;
                }

                //声音
                carAudioController.play(AudioType.s_trap2);

                break;
            //极斜权
            case "wuQi_jiXieQuan_1":
                damage = other.GetComponent<weaponControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                // Pushes an AI car with the default force away from the weapon.
                bePushed(other);
                hp -= damage;
                carAudioController.play(AudioType.s_hit2);
                break;

            case "wuQi_lunChui_1":
                damage = other.GetComponent<weaponControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                bePushed(other);
                hp -= damage;
                carAudioController.play(AudioType.s_trap2);
                break;

            case "ziDan_daFeiBiao_1":
                damage = other.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                bePushed(other, 5000000);
                Debug.Log("ziDan_daFeiBiao_1");
                carAudioController.play(AudioType.s_hit2);
                hp -= damage;
                break;

            //电磁炮
            case "ziDan_dianCiPao_1":
                damage = other.GetComponent<bulletControl>().damage;
                if (isOnHuDun)
                {
                    damage = 0;
                }
                hp -= damage; //基类伤害一样

                diancaipaoYingZhi = diancaipaoYingZhiCD;
                //震荡这里暂时就不放了

                //特效
                if (!MyGameData.isSmallPhone)
                {
                    // The impact effect is placed at the point on the bullet's bounds nearest the
                    // car's position and is destroyed 0.1 s later.
                    GameObject teXiao = (GameObject)GameObject.Instantiate(Resources.Load("effect/teXiao_dianCiPao_jiZhong"));
                    ParticleSystem ps = teXiao.transform.particleSystem;

                    StartCoroutine(DelayToInvoke.DelayToInvokeDo(() =>
                    {
                        GameObject.Destroy(teXiao);
                        teXiao = null;
                        ps = null;
                    }, 0.1f));

                    //碰撞点
                    Vector3 pointPos = other.ClosestPointOnBounds(transform.position);

                    teXiao.transform.position = pointPos;

                    teXiao.name = this.name + "_dianci_effect_" + dianCitexiaoNum;
                    dianCitexiaoNum++;

                    ps.loop = false;
                    ps.Play();
                }

                // Destroy on a Collider removes only that component, not the bullet object, so
                // this collider cannot trigger again.
                GameObject.Destroy(other);
                break;

            //机械爪
            case "peiJian_jiXieZhua_1":
                // A grab is ignored while the car is already caught. For the player car only the
                // buff and timer are set. For AI cars, the catching car's zhuaZiControl is told to
                // hold this transform, and the AI controller gets the claw transform and this
                // car's offset from the catcher root.
                if (!isBeenCatched)
                {
                    Debug.Log("被抓！");
                    buffs.Add(buff.beCatch);
                    catchTime = beCatchBuffCD;
                    isBeenCatched = true;

                    if (gameObject.name != "player")
                    {
                        aIControler.beCatch = true;

                        catcher = other.transform.root;
                        Debug.Log("catcher: " + catcher.name);
                        zhuaZiColliderPos = this.transform.position;

                        zhuaziweizhi = other.gameObject;
                        zhuaZiControl zhuaZiCtrol = catcher.GetComponent<zhuaZiControl>();
                        zhuaZiCtrol.catchSth = true;
                        zhuaZiCtrol.enemy = this.transform;

                        zhuaZiCtrol.targetPos = catcher.transform.position; ;

                        aIControler.catcherPos = zhuaziweizhi.transform;
                        aIControler.catchOffSet = this.transform.position - catcher.transform.position;
                    }
                }
                break;
            default:
                break;
        }
    }

    void OnTriggerExit(Collider other)
    {
        if (!other.isTrigger)
        {
            return;
        }

        if (Dead)
        {
            return;
        }

        string name0 = other.name;
        string tag = other.tag;
        int layer = other.gameObject.layer;

        //逻辑:相同layer的碰撞体之间，肯定不是相撞关系
        if (gameObject.layer == layer)
        {
            return;
        }

        // Only the flamethrower needs exit handling. Removing it stops its direct damage, while
        // burning continues until onfireTime runs out.
        switch (tag)
        {
            //生化
            case "ziDan_huoYanQiang_1":
                weaponControl w = other.GetComponent<weaponControl>();
                if (fireListNowAttack.Contains(w))
                {
                    fireListNowAttack.Remove(w);
                }
                break;

            default:
                break;
        }
    }

    private void bePushed(Collider collider, float force)
    {

        // Pushes apply only to AI cars; the player car is never moved here.
        if (gameObject.name == "player")
        {
            return;
        }
        // The direction is horizontal and points away from the collider. The y part is zeroed
        // before normalizing, so a collider straight above gives a zero vector and no push.
        Vector3 direc = transform.position - collider.transform.position;
        direc.y = 0.0f;
        direc = direc.normalized;

        // The AI stays flagged as pushed until checkPush clears the flag 0.5 s later.
        if (!aIControler.beenPushed)
        {
            aIControler.beenPushed = true;
        }

        if (rigidbody != null)
        {
            Vector3 forceDirec = direc * force;
            rigidbody.AddForce(forceDirec);
        }
        else
        {
            Debug.Log("rigidbody == null");
        }
    }

    private void bePushed(Collider collider)
    {
        // Default push force, used by the spear, jiXieQuan and lunChui hits.
        bePushed(collider, 10000000);
    }

    private void bePushed(Collision collision)
    {
        if (gameObject.name == "player")
        {
            return;
        }

        Debug.Log("bePushed~~");

        // Collision.collider is the other object's collider, so the push points away from it.
        bePushed(collision.collider);
    }
}
