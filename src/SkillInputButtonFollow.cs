/*
 * Each physics step, copies the followed transform's x and y onto this object, and z becomes 0.
 */
using UnityEngine;

public class SkillInputButtonFollow: MonoBehaviour
{
    public Transform FollowedButtonTransform;
    void FixedUpdate()
    {
        this.transform.position = new Vector2(FollowedButtonTransform.position.x, FollowedButtonTransform.position.y);
    }
}
