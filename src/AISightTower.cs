/*
 * Marks where a team's tower sees an enemy. The trigger callbacks set IsFindEnemy for enemy
 * existChara colliders. Each physics step, FixedUpdate copies that state onto the map: it moves
 * the team's target marker to this sight's position, or back to its parent's origin. All three
 * methods do nothing unless the map's game controller exists and GameMode is 0 or 1.
 */
using UnityEngine;

public class AISightTower : MonoBehaviour
{
    public TowerCtrl ParentTowerCtrl;
    /// <summary>
    /// Set by OnTriggerStay2D, cleared by OnTriggerExit2D and read by FixedUpdate. It is not tied
    /// to any particular enemy.
    /// </summary>
    public bool IsFindEnemy;

    void Start()
    {

    }

    void OnTriggerStay2D(Collider2D other)
    {
        if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl!=null)
        {
            if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode == 0|| ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode==1)
            {
                if (other.gameObject.CompareTag("existChara"))
                {
                    if (other.GetComponent<existChara>().ParentCharaCtrl.team != ParentTowerCtrl.team)
                    {
                        // This is set again on every physics step that an enemy stays inside, so
                        // it recovers one step after another enemy's exit has cleared it.
                        IsFindEnemy = true;

                    }
                }
            }
        }
        
    }

    void OnTriggerExit2D(Collider2D other)
    {
        if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl != null)
        {
            if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode == 0 || ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode == 1)
            {
                if (other.gameObject.CompareTag("existChara"))
                {
                    if (other.GetComponent<existChara>().ParentCharaCtrl.team != ParentTowerCtrl.team)
                    {
                        // Any enemy leaving clears the flag, even while other enemies remain
                        // inside.
                        IsFindEnemy = false;

                    }
                }
            }
        }
    }


    void FixedUpdate()
    {
        if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl != null)
        {
            if (ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode == 0 || ParentTowerCtrl.ParentMapCtrl.TheGameCtrl.GameMode == 1)
            {
                if (IsFindEnemy)
                {
                    // Only teams 1 to 4 have markers; any other team value leaves every marker
                    // untouched.
                    if (ParentTowerCtrl.team == 1)
                    {
                        // Assigning a Vector2 to a Transform position converts it with z set to 0,
                        // so the marker takes this sight's x and y and a z of 0.
                        ParentTowerCtrl.ParentMapCtrl.Team1TargetMapPos.position = new Vector2(transform.position.x, transform.position.y);
                    }
                    else if (ParentTowerCtrl.team == 2)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team2TargetMapPos.position = new Vector2(transform.position.x, transform.position.y);
                    }
                    else if (ParentTowerCtrl.team == 3)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team3TargetMapPos.position = new Vector2(transform.position.x, transform.position.y);
                    }
                    else if (ParentTowerCtrl.team == 4)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team4TargetMapPos.position = new Vector2(transform.position.x, transform.position.y);
                    }
                }
                else
                {
                    if (ParentTowerCtrl.team == 1)
                    {
                        // Resetting localPosition to (0, 0) puts the marker on its parent's
                        // origin, where it rests while no enemy is seen. This is rewritten every
                        // step.
                        ParentTowerCtrl.ParentMapCtrl.Team1TargetMapPos.localPosition = new Vector2(0, 0);
                    }
                    else if (ParentTowerCtrl.team == 2)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team2TargetMapPos.localPosition = new Vector2(0, 0);
                    }
                    else if (ParentTowerCtrl.team == 3)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team3TargetMapPos.localPosition = new Vector2(0, 0);
                    }
                    else if (ParentTowerCtrl.team == 4)
                    {
                        ParentTowerCtrl.ParentMapCtrl.Team4TargetMapPos.localPosition = new Vector2(0, 0);
                    }
                }
            }
        }
    }
}
