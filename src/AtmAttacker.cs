/*
 * Applies a hit from an attack box owned by an Attacker. On first contact with an enemy
 * character's body, it checks the vertical band and scales damage by both sides' damage and
 * defence multipliers. It then shakes the camera if an impulse source is present, charges the
 * attacker's fire meter, calls BeenHurt with knockback mirrored by facing, and spawns a hit effect
 * between the two points. Contact with an enemy projectile body damages that projectile instead.
 * While isCatching is set, OnTriggerStay2D drags overlapping enemies toward CatchPos each physics
 * step.
 */
using UnityEngine;
using Cinemachine;

public class AtmAttacker : MonoBehaviour
{

    public Attacker ParentAttacker;
    public Transform[] tmpAttackPos;
    public Transform[] CatchPos;
    public EffectObjectPool HitEffect;
    CinemachineImpulseSource MyImpulse;
    private bdChara OtherBdChara;
    private bdFire OtherBdFire;

    /***************等级一***************/
    public float breakDefence;
    public float damage;
    float trueBreakDefence;
    float trueDamage;
    //伤害类型 0无类型 1近程伤害 2远程伤害 3震荡伤害
    public int hitType;
    public int hurtType;
    public float hurtTime;
    //受击者受击停顿时间
    public float tmpCantDashTime;
    //伤害检测的范围
    public float scopeUp;
    public float scopeDown;
    public float hitX;
    public float hitY;
    public float hitZ;
    public float breakX;
    public float breakY;
    public float breakZ;
    public float blockFire;
    public bool isCatching;
    public float CatchingSpeed;

    float otherPosX;
    float otherPosY;
    float otherPosZ;
    float relativeX;
    float relativeY;
    float relativeZ;

    float addX;
    float addY;
    float addZ;

    float distanceX;
    float distanceY;
    float distanceZ;
    float distance;

    /// <summary>
    /// Knockback multiplier from the weight ratio. It is shared by both trigger callbacks and
    /// recomputed before each use.
    /// </summary>
    float tmpScale;

    void Start()
    {
        // Optional component: without it, hits still land but produce no camera shake.
        if (GetComponent<CinemachineImpulseSource>() != null)
        {

            MyImpulse = GetComponent<CinemachineImpulseSource>();

        }
        distanceX = 0;
        distanceY = 0;
        distance = 0;
    }

    void OnTriggerEnter2D(Collider2D other)
    {

        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentAttacker.team)
            {
                OtherBdChara = other.GetComponent<bdChara>();

                // Protected targets are ignored entirely: no damage, effect, meter gain or shake.
                if (!OtherBdChara.ParentCharaCtrl.isProtect)
                {

                    otherPosX = OtherBdChara.ParentCharaCtrl.bdPos[0].position.x;
                    otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                    // Z is built from the local y offsets of bdPos[1] and CharaPart rather than
                    // from world space. relativeZ below uses the same kind of offsets on the
                    // attacker side.
                    otherPosZ = OtherBdChara.ParentCharaCtrl.bdPos[1].localPosition.y + OtherBdChara.ParentCharaCtrl.CharaPart.transform.localPosition.y;
                    relativeX = tmpAttackPos[0].position.x - otherPosX;
                    relativeY = tmpAttackPos[0].position.y - otherPosY;
                    relativeZ = tmpAttackPos[1].localPosition.y + ParentAttacker.MainAttackerPart.transform.localPosition.y - otherPosZ;

                    trueBreakDefence = (1 + ParentAttacker.ParentCharaCtrl.ParentCharaCtrlCenter.addDamageScale) / (1 + OtherBdChara.ParentCharaCtrl.ParentCharaCtrlCenter.addDefenceScale) * breakDefence;
                    // Both values use the factor (1 + attacker addDamageScale) / (1 + target
                    // addDefenceScale). For example, 0.5 and 0.25 give 1.5 / 1.25 = 1.2, so damage
                    // 10 becomes 12.
                    trueDamage = (1 + ParentAttacker.ParentCharaCtrl.ParentCharaCtrlCenter.addDamageScale) / (1 + OtherBdChara.ParentCharaCtrl.ParentCharaCtrlCenter.addDefenceScale) * damage;



                    // With scopeUp 1, scopeDown 0.5 and target scopes of 0.5 each, relativeY must
                    // lie between -1.5 and 1.0. Outside that band the touch does nothing, and
                    // since this is the enter callback it is not retried while the overlap lasts.
                    if (relativeY >= -scopeUp - OtherBdChara.scopeDown && relativeY <= scopeDown + OtherBdChara.scopeUp)
                    {
                        // An attacker with at least half the target's weight gives full knockback;
                        // a lighter one scales it by the ratio. For example, weight 20 against 50
                        // gives 0.4, while 30 against 50 gives 1.
                        if (ParentAttacker.weight>=0.5*OtherBdChara.ParentCharaCtrl.weight )
                        {
                            tmpScale = 1;
                        }
                        else
                        {
                            tmpScale = ParentAttacker.weight / OtherBdChara.ParentCharaCtrl.weight;
                        }

                        if(MyImpulse!=null)
                        {
                            MyImpulse.GenerateImpulse();
                        }



                        // The meter grows by the unscaled damage, not by trueDamage.
                        ParentAttacker.ParentCharaCtrl.AddFireMp(damage);

                        // This is checked before BeenHurt, so the attacker is recorded only when
                        // the target had hp left before this hit and the scaled damage is
                        // positive.
                        if (OtherBdChara.ParentCharaCtrl.hp>0&&trueDamage>0)
                        {
                            OtherBdChara.ParentCharaCtrl.BeenAttackedChara = ParentAttacker.ParentCharaCtrl;

                        }


                        // Equal facing passes hitX and breakX as given; opposite facing negates
                        // them. The push direction therefore depends on both characters'
                        // direction1.
                        if (OtherBdChara.ParentCharaCtrl.direction1 == ParentAttacker.direction1)
                        {
                            OtherBdChara.ParentCharaCtrl.BeenHurt(trueBreakDefence, trueDamage, hitType, hurtType, hurtTime, tmpScale*hitX, tmpScale * hitY, tmpScale * hitZ, tmpScale * breakX, tmpScale * breakY, tmpScale * breakZ, tmpCantDashTime);


                            // For hurt types 2 to 4, a non-negative hitX sets the target's
                            // direction1 to the negative of the attacker's, provided its
                            // isBeenHurtCanFlip is 1.
                            if (hurtType == 2 || hurtType == 3 || hurtType == 4)
                            {
                                if (hitX >= 0 && OtherBdChara.ParentCharaCtrl.isBeenHurtCanFlip == 1)
                                {
                                    OtherBdChara.ParentCharaCtrl.direction1 = -ParentAttacker.direction1;
                                }
                            }
                            if (hurtType == 1)
                            {
                                // Hurt type 1 flips only when hp, read after BeenHurt has run, is
                                // zero or less, or when the scaled push is at least 50. For
                                // example, hitX 100 at tmpScale 0.4 gives 40, so there is no flip
                                // while the target still has hp.
                                if (OtherBdChara.ParentCharaCtrl.hp<=0||tmpScale * hitX>=50)
                                {
                                    if (hitX >= 0 && OtherBdChara.ParentCharaCtrl.isBeenHurtCanFlip == 1)
                                    {
                                        OtherBdChara.ParentCharaCtrl.direction1 = -ParentAttacker.direction1;
                                    }
                                }
                                
                            }
                        }
                        else if (OtherBdChara.ParentCharaCtrl.direction1 != ParentAttacker.direction1)
                        {
                            // A hit on a target with opposite facing never changes its direction
                            // here.
                            OtherBdChara.ParentCharaCtrl.BeenHurt(trueBreakDefence, trueDamage, hitType, hurtType, hurtTime, -tmpScale*hitX, tmpScale * hitY, tmpScale * hitZ, -tmpScale * breakX, tmpScale * breakY, tmpScale * breakZ, tmpCantDashTime);
                        }




                        //检测伤害点
                        if (HitEffect != null)
                        {
                            //获取停留区域
                            addX = relativeX / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.x / 2;
                            // Each offset divides one relative component by 0.1 plus half the sum
                            // of all three absolute components, then multiplies by half the target
                            // box size. For example, relativeX 2, relativeY 0, relativeZ 0 and box
                            // width 1 give 2 / 1.1 * 0.5 ≈ 0.91. The 0.1 keeps the divisor
                            // positive when the two points coincide. addZ uses the box height.
                            addY = relativeY / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.y / 2;
                            addZ = relativeZ / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.y / 2;


                            // Clamping keeps the effect from landing beyond the attack point on
                            // that axis. In the example, 0.91 is below 2 and is kept, so the
                            // effect appears 0.91 from the target toward the attack point.
                            if (Mathf.Abs(addX) > Mathf.Abs(relativeX))
                            {
                                addX = relativeX;
                            }

                            if (Mathf.Abs(addY) > Mathf.Abs(relativeY))
                            {
                                addY = relativeY;
                            }

                            if (Mathf.Abs(addZ) > Mathf.Abs(relativeZ))
                            {
                                addZ = relativeZ;
                            }




                            HitEffect.AddEffectRandomRotate(otherPosX + addX, otherPosY + addY, otherPosZ + addZ, ParentAttacker.direction1);


                        }
                    }
                }
            }

        }

        // Projectile bodies are checked separately from characters. Within the band they take
        // damage plus blockFire, with no multipliers and no protect check.
        if (other.gameObject.CompareTag("bdFire"))
        {
            if (other.GetComponent<bdFire>().ParentFireCtrl.team != ParentAttacker.team)
            {
                OtherBdFire = other.GetComponent<bdFire>();

                otherPosY = OtherBdFire.ParentFireCtrl.bdPos[0].position.y;
                relativeY = tmpAttackPos[0].position.y - otherPosY;


                if (relativeY >= -scopeUp - OtherBdFire.scopeDown && relativeY <= scopeDown + OtherBdFire.scopeUp)
                {
                    other.GetComponent<bdFire>().ParentFireCtrl.TakeDamage(damage+blockFire);

                }
            }

        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentAttacker.team)
            {
                // Dragging happens on every physics step while the enemy overlaps and isCatching
                // is true. First-contact damage is handled separately in OnTriggerEnter2D.
                if (isCatching)
                {

                    OtherBdChara = other.GetComponent<bdChara>();

                    if (!OtherBdChara.ParentCharaCtrl.isProtect)
                    {

                        otherPosX = OtherBdChara.ParentCharaCtrl.bdPos[0].position.x;
                        otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                        otherPosZ = OtherBdChara.ParentCharaCtrl.bdPos[1].localPosition.y + OtherBdChara.ParentCharaCtrl.CharaPart.transform.localPosition.y;
                        distanceX = CatchPos[0].position.x - otherPosX;
                        distanceY = CatchPos[0].position.y - otherPosY;
                        // The distance components point from the target to the catch point, so
                        // adding them to the target's position puts it on CatchPos.
                        distanceZ = CatchPos[1].localPosition.y + ParentAttacker.MainAttackerPart.transform.localPosition.y - otherPosZ;


                        if (distanceY >= -scopeUp - OtherBdChara.scopeDown && distanceY <= scopeDown + OtherBdChara.scopeUp)
                        {
                            if (ParentAttacker.weight>= 0.5 * OtherBdChara.ParentCharaCtrl.weight)
                            {
                                tmpScale = 1;
                            }
                            else
                            {
                                tmpScale = ParentAttacker.weight / OtherBdChara.ParentCharaCtrl.weight;
                            }
                            distance = Mathf.Sqrt(distanceX * distanceX + distanceY * distanceY + distanceZ * distanceZ);


                            // The step length is tmpScale * CatchingSpeed * Time.deltaTime. If it
                            // reaches the gap, the target snaps onto the catch point. A gap of 0
                            // also takes this branch whenever the step is not negative, which
                            // keeps the division below away from zero.
                            if (tmpScale * CatchingSpeed * Time.deltaTime >= distance)
                            {
                                OtherBdChara.ParentCharaCtrl.SetCharaPos(distanceX + otherPosX, distanceY + otherPosY, distanceZ + otherPosZ);
                            }
                            else
                            {
                                // Otherwise the target moves one step along the unit direction.
                                // For example, speed 10, step time 0.02 and tmpScale 1 give a step
                                // of 0.2, so a gap of 0.5 shrinks to 0.3.
                                OtherBdChara.ParentCharaCtrl.SetCharaPos(otherPosX + Time.deltaTime * tmpScale * CatchingSpeed * distanceX / distance, otherPosY + Time.deltaTime * tmpScale * CatchingSpeed * distanceY / distance, otherPosZ + Time.deltaTime * tmpScale * CatchingSpeed * distanceZ / distance);
                            }

                        }


                    }



                }

            }


        }


    }

}
