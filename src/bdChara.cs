/*
 * Trigger sensor on a character's body that reports wall contact to the parent CharaCtrl. It sets
 * isBodyHitWall when a collider tagged "wall" enters and clears it when one leaves.
 */
using UnityEngine;

public class bdChara : MonoBehaviour
{
    public CharaCtrl ParentCharaCtrl;
    
    public float scopeUp;
    
    public float scopeDown;
    public BoxCollider2D bc2;

    // Start is called before the first frame update
    void Start()
    {
        // Caches the BoxCollider2D only if this object has one, leaving bc2 as assigned otherwise.
        if(transform.GetComponent<BoxCollider2D>() != null)
        {
            bc2 = transform.GetComponent<BoxCollider2D>();
        }
    }

    

    private void OnTriggerEnter2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("wall"))
        {
            ParentCharaCtrl.isBodyHitWall = true;
        }
    }
    
    /// <summary>
    /// The flag is a single bool, not a count, so leaving any wall clears it.
    /// </summary>
    private void OnTriggerExit2D(Collider2D other)
    {
        if(other.gameObject.CompareTag("wall"))
        {
            ParentCharaCtrl.isBodyHitWall = false;
        }
    }
}
