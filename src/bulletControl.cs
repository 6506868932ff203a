/*
 * Governs projectiles, with behaviour chosen by the object's name. Start adds SelfDestory and,
 * only for objects with a Rigidbody, sets continuous collision detection plus a damage and tag per
 * known name. Missiles are pushed forward every physics step. On any collision it spawns a hit
 * effect unless the device is a small phone, places the effect at the projectile and destroys the
 * projectile. battleID comes from a shared counter in BattleControlCenter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class bulletControl : MonoBehaviour
{

    public int battleID;
    
    public float damage;
    
    public void setBattleID ()
    {
        // The post-increment returns the current count and advances the shared counter, so
        // successive calls get different IDs.
        battleID = BattleControlCenter.nameCount++;
    }

    void Start ()
    {
        gameObject.AddComponent("SelfDestory");
        // Without a Rigidbody, Start returns before the switch, so damage and tag keep their
        // earlier values.
        if (gameObject.GetComponent<Rigidbody>() == null)
        {
            return;
        }
        MeshCollider meshCollider = gameObject.GetComponent<MeshCollider>();
        
        gameObject.rigidbody.collisionDetectionMode = CollisionDetectionMode.ContinuousDynamic;

        // Known names overwrite damage here, including any value setDamage stored before Start
        // ran. Other names keep theirs.
        switch (name)
        {
            
            case "missile":
                damage = 20;
                gameObject.tag = "ziDan_genZhongDaoDan_1";
                break;
            
            case "gatling_bullet":
                damage = 3;
                gameObject.tag = "ziDan_jiaTeLin_1";
                break;
            
            case "cannon_bullet":
                damage = 30;
                gameObject.tag = "ziDan_jiaNongPao_1";
                break;
            
            case "left_grandChild":
                damage = 30;
                gameObject.tag = "ziDan_daFeiBiao_1";
                break;
            
            case "right_grandChild":
                damage = 30;
                gameObject.tag = "ziDan_daFeiBiao_1";
                break;
            
            case "dianCiPaoDan":
                damage = 30;
                gameObject.tag = "ziDan_dianCiPao_1";
                break;
            
            case "xiaoFeiBiao":
                damage = 30;
                gameObject.tag = "ziDan_xiaoFeiBiao_1";
                break;
            
            case "buleiqi_bullet":
                damage = 30;
                gameObject.tag = "ziDan_buLeiQi_1";
                break;
            default:
                break;
        }
    }

    public void setDamage (float damage0)
    {
        damage = damage0;
    }

    void FixedUpdate ()
    {
        if (this.name == "missile")
        {
            if (gameObject.rigidbody != null)
            {
                // A force of 100 along the missile's current facing is added every step, on top of
                // its existing motion.
                gameObject.rigidbody.AddForce(gameObject.transform.forward * 100);
            }
            else
            {
                Debug.Log("gameObject.rigidbody == null");
            }
			
        }
    }

    void OnCollisionEnter (Collision collision)
    {

        GameObject tempGameObj = null;
        switch (this.name)
        {
            case "missile":
                    // On small phones no effect is made, so the positioning below is skipped, but
                    // the projectile is still destroyed.
                    if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaNongPao_baoZha"));
                      
                    tempGameObj.AddComponent("SelfDestory");
                    }
                break;
            case "gatling_bullet":
                if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
                        
                        tempGameObj.AddComponent("SelfDestory");
                    }
                break;
            // Cannon shells reuse the missile explosion, while all other names use the spark
            // effect.
            case "cannon_bullet":
                if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaNongPao_baoZha"));
                     tempGameObj.AddComponent("SelfDestory");
                    }
                break;
            case "left_grandChild":
                if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
                         
                        tempGameObj.AddComponent("SelfDestory");
                    }
                break;
            case "right_grandChild":
                if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));

                    
                        tempGameObj.AddComponent("SelfDestory");
                    }
                break;
            default:
                if (!MyGameData.isSmallPhone)
                    {
                        tempGameObj = (GameObject)Instantiate(Resources.Load("effect/teXiao_jiaTeLin_huoHua"));
                     tempGameObj.AddComponent("SelfDestory");
                    }
                break;
        }
        if (tempGameObj != null)
        {
            tempGameObj.name = name + "_effect";
            
            tempGameObj.transform.position = transform.position;
        }
        
        // The projectile is destroyed on every collision, whatever it hit.
        Destroy(gameObject);

    }

    void OnCollisionExit (Collision collision)
    {
    }

    void OnCollisionStay (Collision collision)
    {
    }

    void missileExplode (Collision collision)
    {
        // Damage is only taken while hp is above 0, and it is truncated to int first. Example: 3.9
        // counts as 3, and hp 10 hit for 30 ends at -20.
        if (MyGlobal.enemy_hp > 0)
        {
            MyGlobal.enemy_hp -= (int)damage;
        }
        Debug.Log("MyGlobal.enemy_hp:" + MyGlobal.enemy_hp);
    }
    
    IEnumerator AutoDestoryGameObject(float waitTime, GameObject gameObject0)
    {
        yield return new WaitForSeconds(waitTime);
        Destroy(gameObject0);
        Debug.Log("AutoDestoryGameObject:" + gameObject0);
    }

    /// <summary>
    /// After the wait, the two grandchild names destroy the object two levels above them. Every
    /// other projectile destroys itself.
    /// </summary>
    IEnumerator AutoDestory(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        if (this.name.Equals("left_grandChild") || this.name.Equals("right_grandChild"))
        {
            Destroy(transform.parent.parent.gameObject);
        }
        else
        {
            Destroy(this.gameObject);
        }
    }

    IEnumerator AddForce(float force, float waitTime)
    {
        
        yield return new WaitForSeconds(waitTime);
    }

    public void setLayer (int layer0)
    {
        gameObject.layer = layer0;
    }
}
