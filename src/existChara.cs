/*
 * Links a collider to its CharaCtrl, whose team AISightTower reads.
 */
using UnityEngine;

public class existChara : MonoBehaviour
{
    public CharaCtrl ParentCharaCtrl;
}
