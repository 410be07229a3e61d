/*
 * Same hit logic as AtmAttacker, but owned directly by a CharaCtrl, so team, weight, facing and
 * the local height offset come from that character and its CharaPart. On entry it damages
 * non-protected enemy bodies within the vertical band, using scaled damage, weight-based knockback
 * and facing-dependent direction. It also damages enemy projectiles. While isCatching is set, it
 * pulls overlapping enemies toward CatchPos each physics step.
 */
using UnityEngine;
using Cinemachine;

public class AtmChara : MonoBehaviour
{

    public CharaCtrl ParentCharaCtrl;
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

    float tmpScale;

    void Start()
    {
        if (GetComponent<CinemachineImpulseSource>() != null)
        {

            // Optional component: it is cached only when present, and hits without it shake
            // nothing.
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
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
            {
                OtherBdChara = other.GetComponent<bdChara>();

                // A protected target skips every effect of the touch, including the camera shake
                // and the fire meter gain.
                if (!OtherBdChara.ParentCharaCtrl.isProtect)
                {

                    otherPosX = OtherBdChara.ParentCharaCtrl.bdPos[0].position.x;
                    otherPosY = OtherBdChara.ParentCharaCtrl.bdPos[0].position.y;
                    otherPosZ = OtherBdChara.ParentCharaCtrl.bdPos[1].localPosition.y + OtherBdChara.ParentCharaCtrl.CharaPart.transform.localPosition.y;
                    relativeX = tmpAttackPos[0].position.x - otherPosX;
                    relativeY = tmpAttackPos[0].position.y - otherPosY;
                    // Attacker height is the local y of tmpAttackPos[1] plus the owner's CharaPart
                    // local y, matching how otherPosZ is built for the target.
                    relativeZ = tmpAttackPos[1].localPosition.y + ParentCharaCtrl.CharaPart.transform.localPosition.y - otherPosZ;

                    trueBreakDefence = (1 + ParentCharaCtrl.ParentCharaCtrlCenter.addDamageScale) / (1 + OtherBdChara.ParentCharaCtrl.ParentCharaCtrlCenter.addDefenceScale) * breakDefence;
                    // Multiplier example: addDamageScale 0.2 and target addDefenceScale 0.5 give
                    // 1.2 / 1.5 = 0.8, so breakDefence 10 becomes 8, and damage is scaled the same
                    // way.
                    trueDamage = (1 + ParentCharaCtrl.ParentCharaCtrlCenter.addDamageScale) / (1 + OtherBdChara.ParentCharaCtrl.ParentCharaCtrlCenter.addDefenceScale) * damage;


                    // The band spans -(scopeUp + target scopeDown) to scopeDown + target scopeUp.
                    // A touch outside it uses up the trigger entry and is not retried while the
                    // overlap continues.
                    if (relativeY >= -scopeUp - OtherBdChara.scopeDown && relativeY <= scopeDown + OtherBdChara.scopeUp)
                    {
                        // Weight example: 40 against 100 is below half, so tmpScale is 0.4 and
                        // every knockback component is multiplied by it.
                        if (ParentCharaCtrl.weight >= 0.5 * OtherBdChara.ParentCharaCtrl.weight)
                        {
                            tmpScale = 1;
                        }
                        else
                        {
                            tmpScale = ParentCharaCtrl.weight / OtherBdChara.ParentCharaCtrl.weight;
                        }


                        if (MyImpulse != null)
                        {
                            MyImpulse.GenerateImpulse();
                        }


                        // Meter gain uses the raw damage, not trueDamage.
                        ParentCharaCtrl.AddFireMp(damage);
                        // Tested before BeenHurt runs, so this character is recorded as the
                        // attacker only when the target was alive before this hit.
                        if (OtherBdChara.ParentCharaCtrl.hp > 0 && trueDamage > 0)
                        {
                            OtherBdChara.ParentCharaCtrl.BeenAttackedChara = ParentCharaCtrl;

                        }

                        // Matching direction1 values pass the pushes as given; differing values
                        // negate hitX and breakX.
                        if (OtherBdChara.ParentCharaCtrl.direction1 == ParentCharaCtrl.direction1)
                        {
                            OtherBdChara.ParentCharaCtrl.BeenHurt(trueBreakDefence, trueDamage, hitType, hurtType, hurtTime, tmpScale * hitX, tmpScale * hitY, tmpScale * hitZ, tmpScale * breakX, tmpScale * breakY, tmpScale * breakZ, tmpCantDashTime);


                            // Hurt types 2 to 4 set a flippable target's direction1 to the
                            // negative of this character's whenever hitX is zero or more.
                            if (hurtType == 2 || hurtType == 3 || hurtType == 4)
                            {
                                if (hitX >= 0 && OtherBdChara.ParentCharaCtrl.isBeenHurtCanFlip == 1)
                                {
                                    OtherBdChara.ParentCharaCtrl.direction1 = -ParentCharaCtrl.direction1;
                                }
                            }
                            // Hurt type 1 needs the same flip permission, plus either hp at or
                            // below zero after BeenHurt or a scaled push of at least 50, such as
                            // hitX 60 at tmpScale 1.
                            if (hurtType == 1 && (OtherBdChara.ParentCharaCtrl.hp <= 0 || tmpScale * hitX >= 50) && (hitX >= 0 && OtherBdChara.ParentCharaCtrl.isBeenHurtCanFlip == 1))

                            {
                                OtherBdChara.ParentCharaCtrl.direction1 = -ParentCharaCtrl.direction1;
                            }
                        }
                        else if (OtherBdChara.ParentCharaCtrl.direction1 != ParentCharaCtrl.direction1)
                        {

                            // No direction change follows a hit on a target whose facing differs.
                            OtherBdChara.ParentCharaCtrl.BeenHurt(trueBreakDefence, trueDamage, hitType, hurtType, hurtTime, -tmpScale * hitX, tmpScale * hitY, tmpScale * hitZ, -tmpScale * breakX, tmpScale * breakY, tmpScale * breakZ, tmpCantDashTime);
                        }




                        //检测伤害点
                        if (HitEffect != null)
                        {
                            //获取停留区域

                            addX = relativeX / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.x / 2;
                            // Each offset scales one relative component by half the box size over
                            // 0.1 plus half the summed absolute components. For example, relativeX
                            // 1, relativeY 1 and relativeZ 0 with a 1 by 2 box give 1 / 1.1 * 0.5
                            // ≈ 0.45 for x and 1 / 1.1 * 1 ≈ 0.91 for y. addZ also uses the box
                            // height.
                            addY = relativeY / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.y / 2;
                            addZ = relativeZ / (0.1f + 0.5f * (Mathf.Abs(relativeX) + Mathf.Abs(relativeY) + Mathf.Abs(relativeZ))) * other.GetComponent<BoxCollider2D>().size.y / 2;


                            if (Mathf.Abs(addX) > Mathf.Abs(relativeX))
                            {
                                addX = relativeX;
                            }

                            // In that example, addY 0.91 is below relativeY 1 and is kept. With a
                            // box height of 4 it would be 1.82, which is clamped to 1, the attack
                            // point itself.
                            if (Mathf.Abs(addY) > Mathf.Abs(relativeY))
                            {
                                addY = relativeY;
                            }

                            if (Mathf.Abs(addZ) > Mathf.Abs(relativeZ))
                            {
                                addZ = relativeZ;
                            }



                            // The effect is placed at the target point plus the clamped offsets,
                            // partway toward the attack point, and takes this character's facing.
                            HitEffect.AddEffectRandomRotate(otherPosX + addX, otherPosY + addY, otherPosZ + addZ, ParentCharaCtrl.direction1);


                        }
                    }
                }
            }

        }

        // Enemy projectile bodies within the band take the raw damage plus blockFire, with no
        // multipliers, no protect check and no meter gain.
        if (other.gameObject.CompareTag("bdFire"))
        {
            if (other.GetComponent<bdFire>().ParentFireCtrl.team != ParentCharaCtrl.team)
            {
                OtherBdFire = other.GetComponent<bdFire>();

                otherPosY = OtherBdFire.ParentFireCtrl.bdPos[0].position.y;
                relativeY = tmpAttackPos[0].position.y - otherPosY;


                if (relativeY >= -scopeUp - OtherBdFire.scopeDown && relativeY <= scopeDown + OtherBdFire.scopeUp)
                {
                    other.GetComponent<bdFire>().ParentFireCtrl.TakeDamage(damage + blockFire);

                }
            }

        }

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (other.gameObject.CompareTag("bdChara"))
        {
            if (other.GetComponent<bdChara>().ParentCharaCtrl.team != ParentCharaCtrl.team)
            {
                // The pull checks isCatching on each stay callback, so turning it on or off during
                // an overlap starts or stops the drag at once.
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
                        // Each distance component is the catch point minus the target, so the
                        // target point plus it lands on CatchPos.
                        distanceZ = CatchPos[1].localPosition.y + ParentCharaCtrl.CharaPart.transform.localPosition.y - otherPosZ;


                        if (distanceY >= -scopeUp - OtherBdChara.scopeDown && distanceY <= scopeDown + OtherBdChara.scopeUp)
                        {
                            if (ParentCharaCtrl.weight >= 0.5 * OtherBdChara.ParentCharaCtrl.weight)
                            {
                                tmpScale = 1;
                            }
                            else
                            {
                                tmpScale = ParentCharaCtrl.weight / OtherBdChara.ParentCharaCtrl.weight;
                            }
                            distance = Mathf.Sqrt(distanceX * distanceX + distanceY * distanceY + distanceZ * distanceZ);


                            // When one step of tmpScale * CatchingSpeed * Time.deltaTime covers
                            // the gap, the target is placed on the catch point. A zero gap takes
                            // this branch whenever the step is not negative, which keeps the
                            // division below off zero.
                            if (tmpScale * CatchingSpeed * Time.deltaTime >= distance)
                            {
                                OtherBdChara.ParentCharaCtrl.SetCharaPos(distanceX + otherPosX, distanceY + otherPosY, distanceZ + otherPosZ);
                            }
                            else
                            {
                                // Otherwise the target advances along the unit direction. For
                                // example, speed 5, step time 0.02 and tmpScale 0.5 give 0.05 per
                                // step.
                                OtherBdChara.ParentCharaCtrl.SetCharaPos(otherPosX + Time.deltaTime * tmpScale * CatchingSpeed * distanceX / distance, otherPosY + Time.deltaTime * tmpScale * CatchingSpeed * distanceY / distance, otherPosZ + Time.deltaTime * tmpScale * CatchingSpeed * distanceZ / distance);
                            }

                        }


                    }



                }

            }


        }


    }
}
