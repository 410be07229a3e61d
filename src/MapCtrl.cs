/*
 * Holds a map's selection icon, its world and camera bound transforms, and spawn and target points
 * for up to four teams. It has no behaviour of its own; SingleMapSelect hands it to GameCtrl as
 * the chosen map.
 */
using UnityEngine;

public class MapCtrl : MonoBehaviour
{
    public GameCtrl TheGameCtrl;

	public Sprite icon;

    public Transform MinPos,MaxPos;
    public Transform CamMinPos,CamMaxPos;

    public Transform CharaTeam1Pos;
    public Transform Team1TargetMapPos;
    public Transform CharaTeam2Pos;
    public Transform Team2TargetMapPos;
    public Transform CharaTeam3Pos;
    public Transform Team3TargetMapPos;
    public Transform CharaTeam4Pos;
    public Transform Team4TargetMapPos;

    // Start is called before the first frame update
    private void Start()
    {

    }

    private void FixedUpdate()
    {
        
	}
}
